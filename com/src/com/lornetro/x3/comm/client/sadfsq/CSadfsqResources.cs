/*
 * Binds the fixed resource id for this client to a caller-chosen language code and hands both to
 * the base resources class.
 */
using com.lornetro.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.sadfsq
{
	public class CSadfsqResources : CResources
	{
		internal const string LABEL_CLIENT_INFOS = "client.infos";

		internal const string RES_ID = "com.lornetro.x3.comm.client.sadfsq.CSadfsq";

		[LineNumberTable(new byte[] { 159, 135, 66, 111 })]
		internal CSadfsqResources(string aLang) : base("com.lornetro.x3.comm.client.sadfsq.CSadfsq", aLang)
		{
		}
	}
}
