/*
 * Declares an exception callback that returns a bool, and keeps its method name as a string
 * constant that matches the declared method.
 */
using System;
namespace com.lornetro.x3.comm.protocol {
	using com.lornetro.util;
	using IKVM.Attributes;

	public interface IExceptionListner {
		public const string LIB_METHOD_LISTENEX = "listenException";

		bool listenException(Exception t);

		[HideFromJava]
		public static class __Fields {
			public const string LIB_METHOD_LISTENEX = "listenException";
		}
	}

}
