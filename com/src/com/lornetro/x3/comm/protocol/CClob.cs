/*
 * Holds a string and exposes it as a Java CharSequence. charAt, length, subSequence, chars and
 * codePoints all delegate to the held string, and ToString returns it unchanged.
 */
namespace com.lornetro.x3.comm.protocol
{
	using CharSequence = java.lang.CharSequence;
	using String = java.lang.String;
	using IntStream = java.util.stream.IntStream;
	
	public class CClob : CharSequence.__Interface
	{
		private string pValue;
		
		public CClob(string aValue)
		{
			pValue = aValue;
		}
		
		/// <summary>
		/// The no-argument form holds the empty string rather than null.
		/// </summary>
		public CClob() : this("")
		{
		}
		
		public virtual string getValue()
		{
			return pValue;
		}
		
		public virtual char charAt(int index)
		{
			return String.instancehelper_charAt(pValue, index);
		}
		
		public virtual int length()
		{
			return String.instancehelper_length(pValue);
		}
		
		public virtual CharSequence subSequence(int start, int end)
		{
			return String.instancehelper_subSequence(pValue, start, end);
		}
		
		public override string ToString()
		{
			return getValue();
		}
		
		public virtual IntStream chars()
		{
			return CharSequence.Cast(pValue).chars();
		}
		
		public virtual IntStream codePoints()
		{
			return CharSequence.Cast(pValue).codePoints();
		}
		
		/// <summary>
		/// Lets a CClob be passed wherever a CharSequence is expected.
		/// </summary>
		public static implicit operator CharSequence(CClob arg0)
		{
			return CharSequence.Cast(arg0);
		}
	}
}
