/*
 * Provides the shared base for character-content nodes: it stores the text in pText, returns it
 * from getNodeValue and getData, and describes it for strings and trace buffers. During traversal
 * it visits the node and then its siblings. Every public DOM editing method here throws
 * DOMException with the not-supported code 9; within this class the text is assigned only in the
 * constructor and in the internal replaceNodeValue. The explicit org.w3c.dom.Node members forward
 * to the class's own methods.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using java.lang;
using org.w3c.dom;

namespace com.lornetro.util.xml
{
	[Implements(new string[] { "org.w3c.dom.CharacterData", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public abstract class CLDomCharacters : CLDomNodeChildable, org.w3c.dom.CharacterData, org.w3c.dom.Node, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void rb()
		{
		}

		/// <summary>
		/// A character node of the given type; its name is the DOM name of the type ("#text" ...)
		/// and aText its content.
		/// </summary>
		internal CLDomCharacters(CLDomDocument aLDomDocument, short aNodeType, string aText)
			: base(aLDomDocument, aNodeType, NO_NAME)
		{
			pText = aText;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 98, 104
		})]
		internal virtual void replaceNodeValue(string aText)
		{
			// Unlike setData, which throws, this internal path replaces the text directly. A null
			// is stored as given and later reads as length 0 and as no data.
			pText = aText;
		}

		[LineNumberTable(103)]
		public override string getNodeValue()
		{
			return pText;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 130, 105, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// The base description comes first, then the text under the label "text"; a null text
			// is passed on as is.
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "text", this.getNodeValue());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 66, 105, 124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Same order for the trace buffer: base fields first, then the text, with the same
			// buffer returned.
			base.addDescrInTB(aTB);
			aTB.appendDescr("text", new string[]
			{
				this.getNodeValue()
			});
			return aTB;
		}

		[LineNumberTable(67)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void appendData(string arg)
		{
			// Code 9 is the DOM NOT_SUPPORTED_ERR code, and the text stays as it was; the other
			// editing methods below throw the same way.
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(77)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void deleteData(int offset, int count)
		{
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(86)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public virtual string getData()
		{
			// Returns the same field as getNodeValue, so both give null for a null text.
			return pText;
		}

		[LineNumberTable(95)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLength()
		{
			// A null text gives 0, the same as empty text.
			return pText != null ? pText.Length : 0;
		}

		[LineNumberTable(114)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool hasData()
		{
			// Both null and "" count as no data, while "a" counts as data.
			return pText != null && pText.Length > 0;
		}

		[LineNumberTable(123)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insertData(int offset, string arg)
		{
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(133)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void replaceData(int offset, int count, string arg)
		{
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(151)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setData(string data)
		{
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(161)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string substringData(int offset, int count)
		{
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 98, 131, 111,
			137, 135, 132, 111, 137,
			135, 132, 170
		})]
		[Throws(new string[] { "com.lornetro.util.CException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool traverseNode(CTraverser aTraverser, int aLevel)
		{
			// A true result stops the walk at this node: true from START skips END and the
			// siblings, and true from END skips the siblings. Only when both visits return false
			// are the sibling nodes traversed, and their result is returned.
			bool result = aTraverser.doWhenTraverse(this, aLevel, ITraverser.When.START);
			if (aTraverser.hasException())
			{
				// An exception recorded by the traverser is rethrown before the result is used, so
				// siblings are not visited after a failed visit.
				aTraverser.throwException();
			}
			if (!result)
			{
				result = aTraverser.doWhenTraverse(this, aLevel, ITraverser.When.END);
				if (aTraverser.hasException())
				{
					aTraverser.throwException();
				}
				if (!result)
				{
					result = this.traverseSiblingNodes(aTraverser, aLevel);
				}
			}
			return result;
		}

		org.w3c.dom.NodeList org.w3c.dom.Node.getChildNodes()
		{
			// In an explicit interface member, getChildNodes() binds to the class method and not
			// back to this member, so it does not recurse.
			return getChildNodes();
		}

		org.w3c.dom.Node org.w3c.dom.Node.getFirstChild()
		{
			return getFirstChild();
		}

		org.w3c.dom.Node org.w3c.dom.Node.getLastChild()
		{
			return getLastChild();
		}

		org.w3c.dom.Document org.w3c.dom.Node.getOwnerDocument()
		{
			return getOwnerDocument();
		}

		org.w3c.dom.Node org.w3c.dom.Node.cloneNode(bool deep)
		{
			return cloneNode(deep);
		}

		internal const string LABEL_TEXT = "text";

		// Holds the node's text. It may be null, which getLength and hasData treat like an empty
		// string.
		internal string pText;
	}
}
