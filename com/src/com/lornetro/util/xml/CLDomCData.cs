/*
 * Models a CDATA section node: CLDomCharacters keeps its content, and this class adds the CDATA
 * node type, the CDATA markup on serialization and a check for the "]]>" terminator inside the
 * content. Most members here only call the base implementation, so reading the text, refusing
 * edits with DOMException code 9 and traversal all come unchanged from CLDomCharacters. The Text
 * members that would split or replace the whole text throw the same not-supported exception. The
 * constructor traces the new node when the tracer's filter passes.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using IKVM.Attributes;
using java.io;
using java.lang;
using org.w3c.dom;

namespace com.lornetro.util.xml
{
	[Implements(new string[] { "org.w3c.dom.CDATASection" })]
	public class CLDomCData : CLDomCharacters, org.w3c.dom.CDATASection, org.w3c.dom.Text, org.w3c.dom.CharacterData, org.w3c.dom.Node
	{
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer ctb)
		{
			// This and the other overrides whose body only calls base keep the CLDomCharacters
			// behaviour, so editing methods such as setData and appendData still throw.
			return base.addDescrInTB(ctb);
		}

		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getData()
		{
			return base.getData();
		}

		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getNodeValue()
		{
			return base.getNodeValue();
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 66, 172, 144, 109,
			104, 105, 112, 175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CLDomCData(CLDomDocument aLDomDocument, string aText) : base(aLDomDocument, org.w3c.dom.Node.CDATA_SECTION_NODE, aText)
		{
			// The base constructor has already stored the node type and text, so the traced
			// description includes the text.
			if (pTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				this.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(50)]
		public virtual string getWholeText()
		{
			// Returns an empty string whatever text this node holds; adjacent text nodes are not
			// consulted.
			return "";
		}

		[LineNumberTable(60)]
		public virtual bool isElementContentWhitespace()
		{
			// Always false; no whitespace check is made on the content.
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 130, 108, 109, 254,
			69, 227, 61, 130, 143
		})]
		[Throws(new string[] { "com.lornetro.util.xml.CDomException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void serializeStart(Writer aWriter, CLDomOutputFormat aOutputFormat)
		{
			try
			{
				// The content is written between the CDATA markers without escaping: the text
				// a<b&c is written as <![CDATA[a<b&c]]>.
				aWriter.write("<![CDATA[");
				aWriter.write(this.getNodeValue());
				aWriter.write("]]>");
			}
			catch (System.Exception ex)
			{
				// Any exception from the writer, including one from the middle write, is wrapped
				// in a CDomException with code 106 and the cause. Part of the section may already
				// have been written by then.
				throw new CDomException(106, ex);
			}
		}

		[LineNumberTable(70)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual org.w3c.dom.Text replaceWholeText(string content)
		{
			// Code 9 is the DOM NOT_SUPPORTED_ERR code; the content is left unchanged.
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(79)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool hasCDataEndTag()
		{
			// hasData is checked first, so IndexOf never runs on null or empty text; "x]]>y" gives
			// true and "x]]y" gives false.
			return this.hasData() && this.getData().IndexOf("]]>", StringComparison.Ordinal) > -1;
		}

		[LineNumberTable(107)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual org.w3c.dom.Text splitText(int offset)
		{
			// Splitting is refused with the same not-supported code, so this node is not divided.
			DOMException dOMException = new DOMException(9, "not supported in CLDom");
			Throwable exception = dOMException;
			throw exception;
		}

		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[Throws(new string[] { "com.lornetro.util.CException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool traverseNode(CTraverser ct, int i)
		{
			// Traversal is the CLDomCharacters one: START, then END, then siblings, moving on only
			// while each visit returns false.
			return base.traverseNode(ct, i);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public override string substringData(int i1, int i2)
		{
			return base.substringData(i1, i2);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public override void setData(string str)
		{
			base.setData(str);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		public override void replaceData(int i1, int i2, string str)
		{
			base.replaceData(i1, i2, str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public override void insertData(int i, string str)
		{
			base.insertData(i, str);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public override int getLength()
		{
			return base.getLength();
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		public override void deleteData(int i1, int i2)
		{
			base.deleteData(i1, i2);
		}

		[Throws(new string[] { "org.w3c.dom.DOMException" })]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void appendData(string str)
		{
			base.appendData(str);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder sb)
		{
			// The description adds the text under the label "text" after the base description.
			return base.addDescrInSB(sb);
		}

		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool hasPreviousSibling()
		{
			return base.hasPreviousSibling();
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public override bool hasParentNode()
		{
			return base.hasParentNode();
		}

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		public override bool hasNextSibling()
		{
			return base.hasNextSibling();
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public override CLDomNode getPreviousSibling()
		{
			return base.getPreviousSibling();
		}

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		public override CLDomNode getParentNode()
		{
			return base.getParentNode();
		}

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		public override CLDomNode getNextSibling()
		{
			return base.getNextSibling();
		}

		// These explicit org.w3c.dom.Node members forward to the class's own methods, so the CLDom
		// return types satisfy the DOM interface.
		org.w3c.dom.NodeList org.w3c.dom.Node.getChildNodes()
		{
			return this.getChildNodes();
		}

		org.w3c.dom.Node org.w3c.dom.Node.getFirstChild()
		{
			return this.getFirstChild();
		}

		org.w3c.dom.Node org.w3c.dom.Node.getLastChild()
		{
			return this.getLastChild();
		}

		org.w3c.dom.Document org.w3c.dom.Node.getOwnerDocument()
		{
			return this.getOwnerDocument();
		}

		org.w3c.dom.Node org.w3c.dom.Node.cloneNode(bool a)
		{
			return this.cloneNode(a);
		}
	}
}
