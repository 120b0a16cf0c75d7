/*
 * Console tool that reads a ';'-separated list of node names from a resource bundle and prints an
 * XML segments document with one segment element per name.
 */
using System.Runtime.CompilerServices;

using IKVM.Runtime;

using ikvm.@internal;

using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs2;

using java.util;

using org.w3c.dom;

namespace evtarix.x3.xml.serializer.tester
{
	public class Ctester2
	{
		public Ctester2() : base()
		{
		}
		
		public static void main(string[] args)
		{
			// The bundle name is the CProtocolDefLoader package name followed by
			// ".prop.150067_protocol_defNodes"; with package p, it becomes
			// "p.prop.150067_protocol_defNodes".
			string stringText = new java.lang.StringBuilder().append(ClassLiteral<CProtocolDefLoader>.Value.getPackage().getName()).append(".prop.").append(150067).append("_protocol_defNodes").toString();
			// The bundle and key lookups sit outside the try, so a missing bundle or name_node key
			// escapes main instead of having its stack trace printed.
			ResourceBundle resourceBundle = ResourceBundle.getBundle(stringText, getCallerID());
			string[] segNames = java.lang.String.instancehelper_split(resourceBundle.getString("name_node"), ";");
			try
			{
				CXDomUtils cXDomUtils = new CXDomUtils();
				Element segments = cXDomUtils.createElement("segments");
				int length = segNames.Length;
				// For "A;B", two segments are built. Each holds name, an empty state, segKind and
				// next, in that order, with the last two set to SEGNODE.
				for (int i = 0; i < length; i++)
				{
					string strSegName = segNames[i];
					Element segment = cXDomUtils.createElement("segment");
					Element nameElt = cXDomUtils.createElement("name");
					Element nextElt = cXDomUtils.createElement("next");
					Element stateElt = cXDomUtils.createElement("state");
					Element segKindElt = cXDomUtils.createElement("segKind");
					nameElt.setTextContent(strSegName);
					segKindElt.setTextContent("SEGNODE");
					nextElt.setTextContent("SEGNODE");
					segment.appendChild(nameElt);
					segment.appendChild(stateElt);
					segment.appendChild(segKindElt);
					segment.appendChild(nextElt);
					segments.appendChild(segment);
				}
				java.lang.System.@out.print(CXDomUtils.toXml(segments));
			}
			catch (System.Exception e)
			{
				java.lang.Exception exc = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
				if (exc == null)
					throw;
				exc.printStackTrace();
			}
		}
		
		/// <summary>
		/// Creates the CallerID on first use and returns that same instance afterwards.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (callerID == null)
				callerID = new CallerIDImpl();
			return callerID;
		}
		
		[SpecialName]
		private static CallerID callerID;

		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
    }
	
}
