/*
 * Configuration entry that adds a size and an optional unit to the base id, comment and saved
 * flag. The size starts at 500 with no unit; setSize parses the size from text, and getSize scales
 * it by 1024 when the unit is "KO". ToString appends both raw fields after the base text.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.trace
{
	[SourceFile("CTraceConfigElementSized.java")]
	public class CTraceConfigElementSized : CTraceConfigElement
	{
		/// <summary>
		/// Stored exactly as parsed; any unit conversion happens only in getSize.
		/// </summary>
		private int pSize;

		private string pUnite;

		[LineNumberTable(new byte[]
		{
			159, 134, 162, 103, 110, 127, 3, 127, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(base.ToString());
			// Prints the unscaled size and unit, not getSize's result.
			stringBuilder.append("Size=[").append(this.pSize).append("],");
			stringBuilder.append("Unite=[").append(this.pUnite).append("],");
			return stringBuilder.ToString();
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 66, 235, 59, 108, 232, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceConfigElementSized(string aId, string aComment) : base(aId, aComment)
		{
			this.pSize = 500;
			this.pUnite = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 130, 109, 191, 0, 35, 130
		})]
		public virtual void setSize(string aSize, string aUnite)
		{
			try
			{
				// If parseInt throws, the unit assignment is skipped too, so a bad size such as
				// "abc" keeps both previous values, for example 500 and null.
				this.pSize = Integer.parseInt(aSize);
				this.pUnite = aUnite;
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 162, 115, 142
		})]
		public virtual int getSize()
		{
			int result;
			// Case-sensitive: size 4 with unit "KO" gives 4096, while "ko" or any other unit
			// returns 4 unchanged. Int multiplication wraps for sizes above 2097151.
			if (String.instancehelper_equals(this.pUnite, "KO"))
			{
				result = this.pSize * 1024;
			}
			else
			{
				result = this.pSize;
			}
			return result;
		}
	}
}
