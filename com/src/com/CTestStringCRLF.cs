/*
 * Prints the string "test\n" and then each of its UTF-8 bytes as a signed decimal followed by a
 * colon, all on one output stream with no final newline. If the encoding name is rejected, it
 * prints the exception's stack trace instead.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.nio;
using java.nio.charset;

namespace com
{
	namespace lornetro
	{
		namespace testers
		{
			namespace util
			{
				public class CTestStringCRLF : java.lang.Object
				{
					[LineNumberTable(5)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public CTestStringCRLF()
					{
					}
					
					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[]
						{
							159, 140, 66, 103, 140, 123, 63, 7, 249, 70, 
							227, 61, 131, 136
						})]
					public static void main(string[] args)
					{
						string text = "test\n";
						global::java.lang.System.@out.print(text);
						try
						{
							// Every Java runtime must support UTF-8, so the catch below only
							// reports the exception.
							byte[] bytes = global::java.lang.String.instancehelper_getBytes(text, "UTF-8");
							int byteCount = bytes.Length;
							for (int j = 0; j < byteCount; j++)
							{
								byte b = bytes[j];
								// The sbyte cast gives Java's signed byte view, in which ASCII
								// stays in 0..127; "test\n" prints 116:101:115:116:10: on the line
								// after "test".
								int signedValue = (sbyte)b;
								global::java.lang.System.@out.print(new java.lang.StringBuilder().append(signedValue).append(":").toString());
							}
						}
						catch (UnsupportedEncodingException ex)
						{
							UnsupportedEncodingException e = global::IKVM.Runtime.ByteCodeHelper.MapException<UnsupportedEncodingException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
							global::java.lang.Throwable.instancehelper_printStackTrace(e);
						}
					}
				}
			}
		}
	}
}
