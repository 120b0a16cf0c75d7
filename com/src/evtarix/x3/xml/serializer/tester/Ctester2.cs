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
			string stringText = new java.lang.StringBuilder().append(ClassLiteral<CProtocolDefLoader>.Value.getPackage().getName()).append(".prop.").append(150067).append("_protocol_defNodes").toString();
			ResourceBundle resourceBundle = ResourceBundle.getBundle(stringText, getCallerID());
			string[] segNames = java.lang.String.instancehelper_split(resourceBundle.getString("name_node"), ";");
			try
			{
				CXDomUtils cXDomUtils = new CXDomUtils();
				Element element = cXDomUtils.createElement("segments");
				string[] array = segNames;
				int length = array.Length;
				for (int i = 0; i < length; i++)
				{
					string strSegName = array[i];
					Element element2 = cXDomUtils.createElement("segment");
					Element element3 = cXDomUtils.createElement("name");
					Element element4 = cXDomUtils.createElement("next");
					Element element5 = cXDomUtils.createElement("state");
					Element element6 = cXDomUtils.createElement("segKind");
					element3.setTextContent(strSegName);
					element6.setTextContent("SEGNODE");
					element4.setTextContent("SEGNODE");
					element2.appendChild(element3);
					element2.appendChild(element5);
					element2.appendChild(element6);
					element2.appendChild(element4);
					element.appendChild(element2);
				}
				java.lang.System.@out.print(CXDomUtils.toXml(element));
			}
			catch (System.Exception e)
			{
				java.lang.Exception exc = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
				if (exc == null)
					throw;
				exc.printStackTrace();
			}
		}
		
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
