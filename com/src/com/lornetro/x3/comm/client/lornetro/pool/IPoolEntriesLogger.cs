/*
 * Request-logging contract with two level checks, plus info and error log methods; the error
 * method also takes an Exception.
 */
using System;

using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public interface IPoolEntriesLogger
	{
		bool isErrorLoggable();

		bool isInfoLoggable();

		void logRequestInfo(object obj, string str1, string str2);

		void logRequestError(object obj, string str1, string str2, Exception t);
	}
}
