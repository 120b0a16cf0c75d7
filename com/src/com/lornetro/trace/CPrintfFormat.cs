using com.lornetro.util;

namespace com.lornetro.trace
{
	/// <summary>
	/// A printf format (Java syntax, for example "Name=[%s]") kept to be applied to several sets of
	/// values.
	/// </summary>
	public class CPrintfFormat : java.lang.Object
	{
		private readonly string pFormat;

		public CPrintfFormat(string aFormat)
		{
			this.pFormat = aFormat;
		}

		public virtual string sprintf(object[] aArgs)
		{
			return CStringFacilities.sprintf(this.pFormat, aArgs);
		}
	}
}
