/*
 * Represents one attribute as a DOM node: it keeps a string value and an owner element, and
 * answers the org.w3c.dom.Attr queries from those two fields. When serialized it writes itself as
 * a name and value pair, and during traversal it reports itself to a traverser without visiting
 * siblings. The constructor stores the value first and then, when the tracer's filter passes,
 * builds a trace description through addDescrInTB, so the value already shows in the trace. The
 * explicit org.w3c.dom interface members forward to the class's own methods, which return the
 * CLDom types.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using java.io;
using java.lang;

namespace com.lornetro.util.xml
{
	[Implements(new string[] { "org.w3c.dom.Attr" })]
	public class CLDomAttribut : CLDomNode, org.w3c.dom.Attr, org.w3c.dom.Node
	{
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 105, 124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// The base description is written first and the value is appended after it; the same
			// buffer is returned so calls can chain.
			base.addDescrInTB(aTB);
			aTB.appendDescr("value", new string[]
			{
				this.getValue()
			});
			return aTB;
		}

		[Obsolete]
		[LineNumberTable(98)]
		public override string getNodeValue()
		{
			return this.pValue;
		}

		[LineNumberTable(106)]
		public virtual string getValue()
		{
			return this.pValue;
		}

		[LineNumberTable(138)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getName()
		{
			return this.getNodeName();
		}

		[LineNumberTable(122)]
		public virtual CLDomElement getOwnerElement()
		{
			return this.pOwnerElement;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 108, 168,
			144, 109, 104, 105, 112,
			175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomAttribut(CLDomDocument aLDomDocument, string aName, string aValue) : base(aLDomDocument, org.w3c.dom.Node.ATTRIBUTE_NODE, aName)
		{
			// The value is set before tracing because addDescrInTB reads it through getValue.
			this.pValue = aValue;
			if (pTracer.traceLevelFilter(10))
			{
				// The buffer is taken from the tracer, filled, traced and handed back with
				// pushTraceBuffer after the trace call.
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				this.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(70)]
		public virtual org.w3c.dom.TypeInfo getSchemaTypeInfo()
		{
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 162, 105, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "value", this.getNodeValue());
			return aSB;
		}

		[LineNumberTable(114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getSpecified()
		{
			// A value counts as specified only when it is non-null and non-empty: "a" gives true,
			// while "" and null give false.
			return this.pValue != null && this.pValue.Length > 0;
		}

		[LineNumberTable(130)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isId()
		{
			// The name is compared ordinally and case-insensitively, so "id" and "ID" give true
			// while "xml:id" gives false.
			return "id".Equals(this.getName(), StringComparison.OrdinalIgnoreCase);
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 130, 118
		})]
		[Throws(new string[] { "com.lornetro.util.CException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void serializeStart(Writer aWriter, CLDomOutputFormat aOutputFormat)
		{
			this.serializeAttribut(aWriter, this.getNodeName(), this.getNodeValue());
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 98, 104
		})]
		public virtual void setValue(string aValue)
		{
			this.pValue = aValue;
		}

		[LineNumberTable(new byte[]
		{
			159, 102, 66, 131, 106,
			137, 135, 132, 111, 137,
			167
		})]
		[Throws(new string[] { "com.lornetro.util.CException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool traverseNode(CTraverser aTraverser, int aLevel)
		{
			// A true result from the start visit is returned at once and skips the END visit; a
			// false one leads to the END visit, whose result is returned. Unlike CLDomCharacters,
			// no sibling nodes are visited afterwards.
			bool result = aTraverser.doWhenTraverse(this, aLevel);
			if (aTraverser.hasException())
			{
				// An exception recorded by the traverser during the visit is rethrown here before
				// the result is looked at.
				aTraverser.throwException();
			}
			if (!result)
			{
				result = aTraverser.doWhenTraverse(this, aLevel, ITraverser.When.END);
				if (aTraverser.hasException())
				{
					aTraverser.throwException();
				}
			}
			return result;
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual org.w3c.dom.Element __ncdb150ec071f3cb9701cf5a3()
		{
			return this.getOwnerElement();
		}

		// Returns the CLDomElement from getOwnerElement, reached through
		// __ncdb150ec071f3cb9701cf5a3, as the Element the Attr interface requires.
		org.w3c.dom.Element org.w3c.dom.Attr.getOwnerElement()
		{
			return this.__ncdb150ec071f3cb9701cf5a3();
		}

		// Inside an explicit interface member, this.getX() binds to the class's public method and
		// not back to the interface member, so these forwarders do not recurse.
		org.w3c.dom.Node org.w3c.dom.Node.getParentNode()
		{
			return this.getParentNode();
		}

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

		org.w3c.dom.Node org.w3c.dom.Node.getPreviousSibling()
		{
			return this.getPreviousSibling();
		}

		org.w3c.dom.Node org.w3c.dom.Node.getNextSibling()
		{
			return this.getNextSibling();
		}

		org.w3c.dom.Document org.w3c.dom.Node.getOwnerDocument()
		{
			return this.getOwnerDocument();
		}

		org.w3c.dom.Node org.w3c.dom.Node.cloneNode(bool deep)
		{
			return this.cloneNode(deep);
		}

		internal const string ATTR_ID = "id";

		internal const string LABEL_VALUE = "value";

		internal CLDomElement pOwnerElement;

		internal string pValue;
	}
}
