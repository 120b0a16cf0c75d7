/*
 * Holds the channels of a CTraceCli in a Hashtable with string keys and CTraceCliChanel values,
 * and builds a text or HTML summary of them through addInfos. The constructor only records the
 * owner and its local tracer and logs the initial size.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.runtime;
using java.lang;
using java.util;

namespace com.lornetro.tracecli
{
	[Serializable]
	[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/lornetro/tracecli/CTraceCliChanel;>;")]
	public class CTraceCliChanels : java.util.Hashtable
	{
		private const long serialVersionUID = 3761124942426419506L;

		private ITracer pLocalTracer;

		private CTraceCli pTraceCli;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CTraceCliChanels(CTraceCli aTraceCli)
		{
			this.pTraceCli = aTraceCli;
			this.pLocalTracer = this.pTraceCli.getLocalTracer();
			// Logs only when the local tracer lets level 9 through; the table is still empty here,
			// so the logged size is 0.
			if (this.pLocalTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = new CTraceBuffer(128);
				cTraceBuffer.appendMethodName("<init>");
				cTraceBuffer.appendDescrRightAligned("size ", this.size(), 5);
				this.pLocalTracer.trace(this, 9, cTraceBuffer);
			}
		}

		/// <summary>
		/// Writes the channel count, then each channel numbered from 1 in Hashtable enumeration
		/// order, followed by that channel's own addInfos; kind 2 wraps the label in li and the
		/// details in ul.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual java.lang.StringBuilder addInfos(java.lang.StringBuilder aText, int aKind)
		{
			CTraceCli.addInfoInLine(aText, aKind, "NbChanels", java.lang.String.valueOf(this.size()));
			Enumeration enumeration = this.elements();
			int chanelNumber = 0;
			while (enumeration.hasMoreElements())
			{
				if (aKind == 2)
				{
					aText.append("<li>");
				}
				chanelNumber++;
				aText.append("Chanel [").append(chanelNumber).append(']');
				if (aKind == 2)
				{
					aText.append("</li>");
				}
				if (aKind == 2)
				{
					aText.append("<ul>");
				}
				((CTraceCliChanel)enumeration.nextElement()).addInfos(aText, aKind);
				if (aKind == 2)
				{
					aText.append("</ul>");
				}
			}
			return aText;
		}

		/// <summary>
		/// Used by .NET serialization to rebuild the table.
		/// </summary>
		[HideFromJava]
		protected CTraceCliChanels(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
