/*
 * Builds structure nodes from XML supplied as text or as a DOM element, with every constructor
 * passing its arguments straight to the CX3Structure base. The object overload of init parses text
 * into a document through CDomFacilities and hands the root element to the element overload, which
 * only calls the base. The sheet, node-element and node-table factory hooks yield null and
 * initCurrent is empty, so callers of those hooks get nothing from this type.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object
{
	/// <summary>
	/// Concrete structure used when parsing. The newSheet, newNodeElem and newNodeTab factories
	/// return null, and initCurrent does nothing.
	/// </summary>
	public class CX3StructureImpl : CX3Structure
	{
		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3StructureImpl(CX3ElementNodeStructure aFather, string aId, CListOfStructure aListOf)
		: base(aFather, aId, aListOf)
		{
		}

		/// <summary>
		/// Supplies the fixed id "0" to the base, together with the element and list.
		/// </summary>
		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3StructureImpl(org.w3c.dom.Element aElt, CListOfStructure aListOf)
		: base("0", aElt, aListOf)
		{
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 123, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void init(org.w3c.dom.Element xmlFlow)
		{
			// Only delegates; the object overload sends DOM elements and parsed roots here.
			base.init(xmlFlow);
		}

		/// <summary>
		/// All state is left as the base's parameterless constructor sets it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3StructureImpl()
		{
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 136, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3StructureImpl(CX3ElementNodeStructure aFather, string aId, org.w3c.dom.Element aElement, CListOfStructure aListOf)
		: base(aFather, aId, aElement, aListOf)
		{
		}

		[Throws(new string[] {
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3StructureImpl(CX3ElementNodeStructure aFather, string aId, string aXmlFlow, CListOfStructure aListOf)
		: base(aFather, aId, aXmlFlow, aListOf)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 98, 105, 109, 141, 107, 223,
			5, 3, 162
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void init(object aXml)
		{
			try
			{
				// Accepts either XML text or a DOM element; any other type is ignored. Java
				// exceptions during parsing are swallowed, so a node with bad XML stays empty and
				// no error is raised.
				if (aXml is string)
				{
					// Text must be a complete XML document, since the whole string is parsed
					// before its root is used.
					org.w3c.dom.Document document = com.lornetro.util.xml.CDomFacilities.getDocument((string)aXml);
					// The element overload expects an element, so the root is passed rather than
					// the document.
					init(document.getDocumentElement());
				}
				else if (aXml is org.w3c.dom.Element)
				{
					init((org.w3c.dom.Element)aXml);
				}
			}
			catch (System.Exception x)
			{
				// Only exceptions that map to java.lang.Exception are swallowed; anything else,
				// such as a Java Error, is rethrown unchanged.
				if (ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// The given structure is ignored and nothing is kept from it.
		/// </summary>
		[LineNumberTable(83)]
		protected internal override void initCurrent(CX3ElementNodeStructure aStruct)
		{
		}

		[LineNumberTable(88)]
		protected internal override IX3Element newSheet(IX3Element aStruct)
		{
			return null;
		}

		[LineNumberTable(94)]
		protected internal override IX3Element newNodeElem(IX3Element aStruct)
		{
			return null;
		}

		[LineNumberTable(100)]
		protected internal override IX3Element newNodeTab(IX3Element aStruct)
		{
			return null;
		}
	}
}
