/*
 * Wraps a javax.script ScriptException and recovers usable detail from it. The constructor gets a
 * line number through checkLineNum, which tries the exception's own number, then a reflective
 * lineNumber() on its cause, then a number parsed from the message. getMessage strips engine
 * wrapper prefixes and the source-location suffix from the message. For the bare text object error
 * it reads a value reflectively from the nested cause, and it caches the result. The static
 * throwMyScriptExcep is what the engine wrapper calls to trace and throw.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.scripting;
using com.lornetro.tracecli;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.scripting
{
	[Serializable]
	public class CXJsExcepRhino : CXJsException
	{
		[Throws(new string[] { "com.lornetro.scripting.CXJsException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 109, 98, 127, 8 })]
		protected internal static void throwMyScriptExcep(object obj, CXJsSourceMain main, ITracer tracer, global::javax.script.ScriptException e, string aAction)
		{
			// The trace entry is tagged with the action plus Error, e.g.
			// invokeFunction(init)Error.
			if (tracer != null)
			{
				tracer.trace(obj, new global::java.lang.StringBuilder().append(aAction).append("Error").ToString(), e);
			}
			global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
			// Always ends in this throw; callers never get control back.
			throw new CXJsExcepRhino(main, e, aAction);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 162, 112, 109, 109, 99, 120, 99, 104, 100, 100, 111, 103, 12, 201, 112, 101, 108, 127, 22, 143, 101, 144, 99, 134, 103, 110, 115, 115, 122, 127, 6, 159, 6, 127, 17, byte.MaxValue, 4, 71, 153, 101, 127, 0, 120, 223, 21, 35, 163 })]
		public override string getMessage()
		{
			string result;
			// pCustomMessage caches the cleaned text, so the parsing below runs only on the first
			// call.
			if (this.pCustomMessage != null)
			{
				result = this.pCustomMessage;
			}
			else
			{
				// base.getMessage() is CXJsException's, which turns a null message into No error
				// message, so there is always a string to lowercase.
				this.pCustomMessage = base.getMessage();
				// Searches run on a lowercase copy so prefixes match in any case, while the final
				// text is cut from the original message.
				string lowerMessage = global::java.lang.String.instancehelper_toLowerCase(this.pCustomMessage);
				int messageStart = -1;
				string[] prefixes = new string[]
				{
					"exception:",
					"ecmaerror:"
				};
				// Each pass tries the prefixes in array order from searchFrom; the first one
				// present wins, even if the other occurs nearer.
				int searchFrom = 0;
				while (searchFrom != -1)
				{
					int prefixPos = -1;
					string prefix = null;
					int i = 0;
					while (i < prefixes.Length && prefixPos == -1)
					{
						prefix = prefixes[i];
						prefixPos = global::java.lang.String.instancehelper_indexOf(lowerMessage, prefix, searchFrom);
						i++;
					}
					bool wrapperPrefix = prefix != null && prefixPos != -1;
					// A prefix counts as an engine wrapper only if the text between searchFrom and
					// it contains javax., sun., error or wrapped; otherwise scanning stops.
					if (wrapperPrefix)
					{
						string beforePrefix = global::java.lang.String.instancehelper_substring(lowerMessage, searchFrom, prefixPos);
						wrapperPrefix = (global::java.lang.String.instancehelper_indexOf(beforePrefix, MSG_RHINO_START_1) != -1 || global::java.lang.String.instancehelper_indexOf(beforePrefix, MSG_RHINO_START_2) != -1 || global::java.lang.String.instancehelper_indexOf(beforePrefix, MSG_RHINO_START_3) != -1 || global::java.lang.String.instancehelper_indexOf(beforePrefix, MSG_RHINO_START_4) != -1);
					}
					if (wrapperPrefix)
					{
						// messageStart moves past each accepted prefix, peeling nested wrappers.
						// Example: in javax.script.ScriptException: Error: boom (<unknown
						// source>#3), exception: is accepted because javax. precedes it, the next
						// pass finds no prefix, and the cut trims to Error: boom.
						searchFrom = (messageStart = prefixPos + global::java.lang.String.instancehelper_length(prefix));
					}
					else
					{
						searchFrom = -1;
					}
				}
				if (messageStart == -1)
				{
					messageStart = 0;
				}
				// The end marker is searched from the start of the message, not from messageStart;
				// without it the text runs to the end.
				int messageEnd = global::java.lang.String.instancehelper_indexOf(lowerMessage, CXJsExcepRhino.MSG_RHINO_STOP);
				if (messageEnd == -1)
				{
					messageEnd = global::java.lang.String.instancehelper_length(this.pCustomMessage);
				}
				// Rewrites only when something was cut, and also removes a [ ] pair that surrounds
				// what remains.
				if (messageEnd != global::java.lang.String.instancehelper_length(this.pCustomMessage) || messageStart != 0)
				{
					this.pCustomMessage = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(this.pCustomMessage, messageStart, messageEnd));
					if (global::java.lang.String.instancehelper_startsWith(this.pCustomMessage, "[") && global::java.lang.String.instancehelper_endsWith(this.pCustomMessage, "]"))
					{
						this.pCustomMessage = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(this.pCustomMessage, 1, global::java.lang.String.instancehelper_length(this.pCustomMessage) - 1));
					}
				}
				// A cut that leaves only blanks falls back to the full base message.
				this.pCustomMessage = ((this.pCustomMessage != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(this.pCustomMessage)) >= 1) ? this.pCustomMessage : base.getMessage());
				// For the bare object error, a public no-arg getValue returning Object on the
				// exception inside the ScriptException cause supplies the text through toString;
				// any failure in this lookup leaves the message as it is.
				if (this.pCustomMessage == null || global::java.lang.String.instancehelper_equals("object error", global::java.lang.String.instancehelper_toLowerCase(this.pCustomMessage)))
				{
					try
					{
						global::System.Exception cause;
						if (base.getCause() != null)
						{
							cause = global::java.lang.Throwable.instancehelper_getCause(base.getCause());
						}
						else
						{
							cause = null;
						}
						bool found = cause != null;
						if (found)
						{
							global::java.lang.reflect.Method method = global::java.lang.Object.instancehelper_getClass(cause).getMethod("getValue", new global::java.lang.Class[0], CXJsExcepRhino.getCallerID());
							found = (method != null && global::java.lang.Object.instancehelper_equals(method.getReturnType(), ClassLiteral<global::java.lang.Object>.Value));
							if (found)
							{
								this.pCustomMessage = global::java.lang.Object.instancehelper_toString(method.invoke(cause, new object[0], CXJsExcepRhino.getCallerID()));
							}
						}
					}
					catch (global::System.Exception ex)
					{
						global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					}
				}
				result = this.pCustomMessage;
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 135, 98, 242, 58, 232, 71 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsExcepRhino(CXJsSourceMain aSrcMain, global::javax.script.ScriptException aExcep, string aAction) : base(aSrcMain, aExcep, aAction, CXJsExcepRhino.checkLineNum(aExcep))
		{
			
			
			this.pCustomMessage = null;
		}

		[HideFromJava]
		protected CXJsExcepRhino(SerializationInfo info, StreamingContext context) : base(info, context)
		
		{
			
		}

		[LineNumberTable(new byte[] { 159, 118, 98, 134, 241, 72, 104, 100, 125, 191, 50, 35, 195, 110, 111, 109, 112, 110, 109, 147, 127, 9, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int checkLineNum(global::javax.script.ScriptException aExcep)
		{
			// Returns -1 for a null exception; otherwise the exception's own line number when it
			// is 0 or more.
			bool flag = aExcep != null;
			int result;
			if (flag)
			{
				flag = (aExcep.getLineNumber() >= 0);
				if (flag)
				{
					result = aExcep.getLineNumber();
				}
				else
				{
					// A negative number leads to a reflective call of a public no-arg lineNumber()
					// returning int on the cause, whose value is returned as is.
					try
					{
						global::System.Exception exception = global::java.lang.Throwable.instancehelper_getCause(aExcep);
						flag = (exception != null);
						if (flag)
						{
							global::java.lang.reflect.Method method = global::java.lang.Object.instancehelper_getClass(exception).getMethod("lineNumber", new global::java.lang.Class[0], CXJsExcepRhino.getCallerID());
							flag = (method != null && global::java.lang.Object.instancehelper_equals(method.getReturnType(), global::java.lang.Integer.TYPE));
							if (flag)
							{
								return ((global::java.lang.Integer)(object)method.invoke(global::java.lang.Throwable.instancehelper_getCause(aExcep), new object[0], CXJsExcepRhino.getCallerID())).intValue();
							}
						}
					}
					catch (global::System.Exception ex)
					{
						global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					}
					// Last fallback reads the text between the last # and the next ')' (character
					// 41). Example: ...(<unknown source>#12) gives 12; with no # or no ')' the
					// original negative number is returned, and unparseable text gives -1.
					string text = global::java.lang.String.instancehelper_toLowerCase(aExcep.getMessage());
					int numStart = global::java.lang.String.instancehelper_lastIndexOf(text, MSG_RHINO_START_NUM);
					if (numStart == -1)
					{
						result = aExcep.getLineNumber();
					}
					else
					{
						numStart += global::java.lang.String.instancehelper_length(MSG_RHINO_START_NUM);
						int numEnd = global::java.lang.String.instancehelper_indexOf(text, 41, numStart);
						if (numEnd == -1)
						{
							result = aExcep.getLineNumber();
						}
						else
						{
							text = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(text, numStart, numEnd));
							try
							{
								result = global::java.lang.Integer.parseInt(text);
							}
							catch (global::System.Exception ex)
							{
								global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
								// A null mapping means the caught exception is not a
								// java.lang.Exception, so it propagates unchanged.
								if (e == null)
								{
									throw;
								}
								result = -1;
							}
						}
					}
				}
			}
			else
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Lazily creates and caches one CallerID for the reflective getMethod and invoke calls
		/// above.
		/// </summary>
		internal static CallerID getCallerID()
		{
			CallerID result;
			if (CXJsExcepRhino.callerID != null)
			{
				result = CXJsExcepRhino.callerID;
			}
			else
			{
				result = (CXJsExcepRhino.callerID = new CXJsExcepRhino.CallerIDImpl());
			}
			return result;
		}

		/// <summary>
		/// Start of the engine's source-location suffix in a message; getMessage drops the text
		/// from here on.
		/// </summary>
		private const string MSG_RHINO_STOP = "(<unknown source>";

		private const string MSG_RHINO_START_NUM = "#";

		private const string MSG_RHINO_START_1 = "javax.";

		private const string MSG_RHINO_START_2 = "sun.";

		private const string MSG_RHINO_START_3 = "error";

		private const string MSG_RHINO_START_4 = "wrapped ";

		private const long serialVersionUID = 1L;

		private string pCustomMessage;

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
