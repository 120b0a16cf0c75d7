/*
 * File entry that adds two flags, multiple and rolled, to the sized element, both false by
 * default. Each setter compares its text to a fixed word while ignoring case. ToString is
 * inherited, so neither flag appears in the printed form.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;

namespace com.lornetro.trace
{
	[Signature("Lcom/lornetro/trace/CTraceConfigElementSized;Lcom/lornetro/tracecli/ITraceConfigFile;")]
	[SourceFile("CTraceConfigFile.java")]
	public class CTraceConfigFile : CTraceConfigElementSized
	{
		/// <summary>
		/// The multiple flag matches "accepted", not the "yes" used for rolled and saved.
		/// </summary>
		private const string MULTIPLE_YES = "accepted";

		private bool pMultiple;

		private const string ROLLED_YES = "yes";

		private bool pRolled;

		[LineNumberTable(new byte[]
		{
			159, 135, 130, 235, 58, 136, 232, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceConfigFile(string aId, string aComment) : base(aId, aComment)
		{
			this.pMultiple = false;
			this.pRolled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 114
		})]
		public virtual void setMultiple(string aValue)
		{
			// "ACCEPTED" or "Accepted" gives true; "yes" gives false.
			this.pMultiple = String.instancehelper_equalsIgnoreCase(aValue, MULTIPLE_YES);
		}

		[LineNumberTable(40)]
		public virtual bool acceptMultiple()
		{
			return this.pMultiple;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 114
		})]
		public virtual void setRolled(string aValue)
		{
			// Case-blind, so "YES" gives true here even though setSaved would treat it as false.
			this.pRolled = String.instancehelper_equalsIgnoreCase(aValue, ROLLED_YES);
		}

		[LineNumberTable(50)]
		public virtual bool isRolled()
		{
			return this.pRolled;
		}
	}
}
