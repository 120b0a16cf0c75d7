/*
 * Context-change request built from a user id, password and language, with NO_ID as the request id
 * and false as the last base argument. It differs from its base only in reporting itself as local.
 */
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.text;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolRequestGetEntry : CPoolRequestChangeCtxStd
	{
		[LineNumberTable(new byte[]

		{
			159, 135, 130, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestGetEntry(CPoolObjectBase aFather, string aUserId, string aUserPass, string aLang)
			: base(aFather, NO_ID, aUserId, aUserPass, aLang, false)
		{
		}

		[LineNumberTable(39)]
		internal override bool isLocalRequest()
		{
			return true;
		}
	}
}
