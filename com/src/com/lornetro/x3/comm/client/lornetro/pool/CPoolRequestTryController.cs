/*
 * Decides whether a failed pool request should be tried again. updateState classifies each attempt
 * by matching the exception in its reply against the error patterns of the shared
 * CPoolRequestTryConfig rules. It marks the attempt FAILRETRY with the matched pattern, or
 * SUCCESSRETRY otherwise. isRetry then reads the list of attempts and returns false when the last
 * one is SUCCESSRETRY. Otherwise it looks up the limit for the most frequent error and checks the
 * retry count against that limit and against the pool size. The pool size defaults to 0, which
 * caps the count at 1.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolRequestTryController : java.lang.Object
	{
		private static string LIB_CONST;

		private com.lornetro.util.json.JSONObject pJSon;

		private CPoolRequestTries pListTry;

		private int pDefaultMaxRetry;

		private int pMaxPoolEntry;

		private com.lornetro.tracecli.ITracer pTracer;

		private CPoolRequestTryConfig pConfigTry;

		/// <summary>
		/// Limit for the most frequent error, as last found by isRetry; stays 0 until a lookup
		/// succeeds.
		/// </summary>
		private int pCurrentMaxRetry;

		[LineNumberTable(new byte[]
		{
			159,
			129,
			162,
			233,
			31,
			136,
			136,
			136,
			136,
			136,
			232,
			77,
			232,
			75,
			136,
			108,
			168,
			178,
			115,
			109,
			109,
			115,
			127,
			10,
			109,
			119,
			127,
			3,
			109,
			102,
			147,
			112,
			223,
			2,
			3,
			99,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestTryController(com.lornetro.tracecli.ITracer aTracer, com.lornetro.util.CConfigBase aConfig, CPoolRequestTries aListTry)
		{
			this.pJSon = null;
			this.pListTry = null;
			this.pDefaultMaxRetry = -1;
			this.pMaxPoolEntry = 0;
			this.pTracer = null;
			this.pConfigTry = null;
			this.pCurrentMaxRetry = 0;
			this.pListTry = aListTry;
			// Takes the instance last built by initPoolRequestConfigTry. If none was built,
			// getJSonObject below throws a NullReferenceException, which the JSONException handler
			// does not catch.
			this.pConfigTry = CPoolRequestTryConfig.getPoolRequestConfigTry();
			this.pTracer = aTracer;
			try
			{
				this.pJSon = this.pConfigTry.getJSonObject();
				// At trace level 9, each error pattern is listed with its limit. The trace buffer
				// is borrowed from the tracer and pushed back after tracing.
				if (this.pTracer.traceLevelFilter(9))
				{
					com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(CPoolRequestTryController.LIB_CONST);
					cTraceBuffer.appendDescr("max default retry", this.pDefaultMaxRetry);
					java.util.Iterator iterator = this.pJSon.keySet().iterator();
					while (iterator.hasNext())
					{
						string str = (string)iterator.next();
						cTraceBuffer.append("\n");
						cTraceBuffer.appendDescr(" retry_err", new string[]
						{
							str
						});
						cTraceBuffer.appendDescr(" max retry", new string[]
						{
							this.pJSon.getString(str)
						});
						cTraceBuffer.append("\n");
					}
					cTraceBuffer.appendDescr("max default retry", this.pDefaultMaxRetry);
					this.pTracer.trace(this, 9, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
			}
			catch (com.lornetro.util.json.JSONException)
			{
				// A JSONException while listing the rules drops them for this controller only; the
				// shared configuration keeps its object.
				this.pJSon = null;
			}
		}

		[LineNumberTable(120)]
		public virtual int getCurrentMaxRetry()
		{
			return this.pCurrentMaxRetry;
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			104
		})]
		public virtual void setMaxPoolEntry(int maxPoolEntry)
		{
			this.pMaxPoolEntry = maxPoolEntry;
		}

		[LineNumberTable(new byte[]
		{
			159,
			119,
			130,
			109,
			108,
			104,
			114,
			99,
			100,
			108,
			110,
			140,
			100,
			105,
			142,
			140,
			131,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool updateState(CPoolRequestTry aTry)
		{
			// The reply must be set before this call. Patterns are tried in the JSON object's key
			// order, and the first match wins. A cause that is null or not a CException counts as
			// SUCCESSRETRY and returns false.
			Exception cause = aTry.getReply().getThrowable();
			if (cause is com.lornetro.util.CException)
			{
				com.lornetro.util.CException cException = (com.lornetro.util.CException)cause;
				java.util.Iterator iterator = this.pJSon.keySet().iterator();
				bool matched = false;
				string pattern = null;
				while (iterator.hasNext() && !matched)
				{
					pattern = (string)iterator.next();
					matched = cException.match(pattern);
				}
				if (matched)
				{
					aTry.setWhy(pattern);
					aTry.setTryState(CPoolRequestTry.ETryState.FAILRETRY);
				}
				else
				{
					aTry.setTryState(CPoolRequestTry.ETryState.SUCCESSRETRY);
				}
				return matched;
			}
			aTry.setTryState(CPoolRequestTry.ETryState.SUCCESSRETRY);
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			99,
			120,
			168,
			109,
			100,
			168,
			110,
			104,
			109,
			112,
			133,
			215,
			3,
			99,
			195
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isRetry()
		{
			bool result;
			// A last attempt whose state is FAILRETRY, or still null, goes on to the limit check.
			if (this.pListTry.getLastTry().getTryState() == CPoolRequestTry.ETryState.SUCCESSRETRY)
			{
				result = false;
			}
			else
			{
				string mostPresentErr = this.pListTry.getMostPresentErr();
				if (mostPresentErr == null)
				{
					result = false;
				}
				else
				{
					try
					{
						int @int = this.pJSon.getInt(mostPresentErr);
						this.pCurrentMaxRetry = @int;
						int countRetry = this.pListTry.getCountRetry();
						// Example: with a limit of 3 and a pool size of 4, a count of 2 passes
						// both tests (2 < 3 and 2 <= 5) and allows a retry, while a count of 3
						// fails the first test. With a pool size of 0, the count must be at most
						// 1.
						result = (countRetry < @int && countRetry <= this.pMaxPoolEntry + 1);
					}
					catch (com.lornetro.util.json.JSONException)
					{
						// A JSONException from the limit lookup ends the retries instead of
						// propagating.
						result = false;
					}
				}
			}
			return result;
		}

		[LineNumberTable(35)]
		public virtual int getMaxPoolEntry()
		{
			return this.pMaxPoolEntry;
		}

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static CPoolRequestTryController()
		{
			// Method name written at the head of the constructor's trace.
			CPoolRequestTryController.LIB_CONST = "CPoolRequestTryController";
		}
	}
}
