/*
 * Base class for objects that write DOM elements as XML text to a java.io.Writer. flushElement
 * turns the element into a string with CXDomUtils.toXml, passing on the indent flag, and appends
 * that string to the stream. A Java exception raised by either step is rethrown as a
 * RuntimeException whose message names the element's tag.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object
{
	public abstract class CXMLDumpObject : java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			162,
			105
		})]
		public CXMLDumpObject()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			97,
			67,
			137,
			137,
			255,
			19,
			69,
			227,
			61,
			99,
			115,
			159,
			4
		})]
		public virtual void flushElement(org.w3c.dom.Element elt, java.io.Writer stream, bool indent)
		{
			try
			{
				string xml = com.lornetro.util.CXDomUtils.toXml(elt, indent);
				stream.append(java.lang.CharSequence.Cast(xml));
			}
			catch (System.Exception x)
			{
				// Only exceptions that map to java.lang.Exception are wrapped; anything else is
				// rethrown unchanged.
				java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				// A null element puts the placeholder into the message, for example "Unable to
				// stream the element [elmt null]".
				string tagName = elt != null ? elt.getTagName() : "elmt null";
				string message = java.lang.String.format("Unable to stream the element [%s]", new object[]
				{
					tagName
				});
				throw new java.lang.RuntimeException(message, cause);
			}
		}
	}
}
