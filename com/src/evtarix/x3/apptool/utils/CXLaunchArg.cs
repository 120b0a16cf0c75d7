/*
 * Holds one parsed launch argument as a key and value pair, and logs each new pair through logInfo
 * when it is built.
 */
namespace evtarix.x3.apptool.utils
{
	using global::IKVM.Attributes;
	using global::System.Runtime.CompilerServices;

	public class CXLaunchArg : CXObject
	{
		/// <summary>
		/// Keeps the key in its original case without the dash, while the table in CXLaunchArgs is
		/// keyed by the lowercased form.
		/// </summary>
		internal string pKey;

		internal string pValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 139, 66, 105, 104,
			104, 127, 7
		})]
		internal CXLaunchArg(string aKey, string aValue)
		{
			pKey = aKey;
			pValue = aValue;
			logInfo("new Arg [%s]=[%s]", new object[]
			{
				pKey,
				pValue
			});
		}

		[LineNumberTable(19)]
		public virtual string getKey()
		{
			return pKey;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 162, 104
		})]
		public virtual void setKey(string key)
		{
			// The setters change the fields without logging again.
			pKey = key;
		}

		[LineNumberTable(27)]
		public virtual string getValue()
		{
			return pValue;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 104
		})]
		public virtual void setValue(string value)
		{
			pValue = value;
		}
	}
}
