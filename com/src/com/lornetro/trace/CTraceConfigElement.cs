/*
 * Base for configuration entries, holding an id, an optional comment and a saved flag. The flag
 * starts false and is set from text, where only the exact string "yes" gives true. ToString prints
 * the three fields as labelled, bracketed pairs.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;

namespace com.lornetro.trace
{
	[Signature("Ljava/lang/Object;")]
	[SourceFile("CTraceConfigElement.java")]
	public class CTraceConfigElement : Object
	{
		private string pId;

		/// <summary>
		/// False from construction until setSaved receives exactly "yes".
		/// </summary>
		private bool pSaved;

		private string pComment;

		[LineNumberTable(24)]
		public virtual string getId()
		{
			return this.pId;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 66, 103, 127, 3, 127, 3, 127, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Every field ends in "]," including the last, and subclasses append their own fields
			// after it.
			stringBuilder.append("Id=[").append(this.pId).append("],");
			stringBuilder.append("Saved=[").append(this.pSaved).append("],");
			stringBuilder.append("Comment=[").append(this.pComment).append("],");
			return stringBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 66, 105, 104, 104, 104
		})]
		public CTraceConfigElement(string aId, string aComment)
		{
			this.pId = aId;
			this.pSaved = false;
			this.pComment = aComment;
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 66, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceConfigElement(string aId) : this(aId, null)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 114
		})]
		public virtual void setSaved(string aSaved)
		{
			// Case-sensitive: "Yes" or "YES" gives false, unlike the case-blind flags in
			// CTraceConfigFile.
			this.pSaved = String.instancehelper_equals(aSaved, "yes");
		}

		[LineNumberTable(34)]
		public virtual bool getSaved()
		{
			return this.pSaved;
		}

		[LineNumberTable(39)]
		public virtual string getComment()
		{
			return this.pComment;
		}
	}
}
