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
			if (tracer != null)
			{
				tracer.trace(obj, new global::java.lang.StringBuilder().append(aAction).append("Error").ToString(), e);
			}
			global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
			throw new CXJsExcepRhino(main, e, aAction);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 162, 112, 109, 109, 99, 120, 99, 104, 100, 100, 111, 103, 12, 201, 112, 101, 108, 127, 22, 143, 101, 144, 99, 134, 103, 110, 115, 115, 122, 127, 6, 159, 6, 127, 17, byte.MaxValue, 4, 71, 153, 101, 127, 0, 120, 223, 21, 35, 163 })]
		public override string getMessage()
		{
			bool flag = this.pCustomMessage != null;
			string result;
			if (flag)
			{
				result = this.pCustomMessage;
			}
			else
			{
				this.pCustomMessage = base.getMessage();
				string text = global::java.lang.String.instancehelper_toLowerCase(this.pCustomMessage);
				int num = -1;
				string[] array = new string[]
				{
					"exception:",
					"ecmaerror:"
				};
				int num2 = 0;
				while (num2 != -1)
				{
					int num3 = -1;
					string text2 = null;
					int i = 0;
					while (i < array.Length && num3 == -1)
					{
						text2 = array[i];
						num3 = global::java.lang.String.instancehelper_indexOf(text, text2, num2);
						i++;
					}
					bool flag2 = text2 != null && num3 != -1;
					if (flag2)
					{
						string text3 = global::java.lang.String.instancehelper_substring(text, num2, num3);
						flag2 = (global::java.lang.String.instancehelper_indexOf(text3, "javax.") != -1 || global::java.lang.String.instancehelper_indexOf(text3, "sun.") != -1 || global::java.lang.String.instancehelper_indexOf(text3, "error") != -1 || global::java.lang.String.instancehelper_indexOf(text3, "wrapped ") != -1);
					}
					bool flag3 = flag2;
					if (flag3)
					{
						num2 = (num = num3 + global::java.lang.String.instancehelper_length(text2));
					}
					else
					{
						num2 = -1;
					}
				}
				bool flag4 = num == -1;
				if (flag4)
				{
					num = 0;
				}
				int num4 = global::java.lang.String.instancehelper_indexOf(text, CXJsExcepRhino.MSG_RHINO_STOP);
				bool flag5 = num4 == -1;
				if (flag5)
				{
					num4 = global::java.lang.String.instancehelper_length(this.pCustomMessage);
				}
				bool flag6 = num4 != global::java.lang.String.instancehelper_length(this.pCustomMessage) || num != 0;
				if (flag6)
				{
					this.pCustomMessage = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(this.pCustomMessage, num, num4));
					bool flag7 = global::java.lang.String.instancehelper_startsWith(this.pCustomMessage, "[") && global::java.lang.String.instancehelper_endsWith(this.pCustomMessage, "]");
					if (flag7)
					{
						this.pCustomMessage = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(this.pCustomMessage, 1, global::java.lang.String.instancehelper_length(this.pCustomMessage) - 1));
					}
				}
				this.pCustomMessage = ((this.pCustomMessage != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(this.pCustomMessage)) >= 1) ? this.pCustomMessage : base.getMessage());
				bool flag8 = this.pCustomMessage == null || global::java.lang.String.instancehelper_equals("object error", global::java.lang.String.instancehelper_toLowerCase(this.pCustomMessage));
				if (flag8)
				{
					try
					{
						global::System.Exception ex;
						if (base.getCause() != null)
						{
							ex = global::java.lang.Throwable.instancehelper_getCause(base.getCause());
						}
						else
						{
							ex = null;
						}
						global::System.Exception exception = ex;
						bool flag9 = exception != null;
						if (flag9)
						{
							global::java.lang.reflect.Method method = global::java.lang.Object.instancehelper_getClass(exception).getMethod("getValue", new global::java.lang.Class[0], CXJsExcepRhino.getCallerID());
							flag9 = (method != null && global::java.lang.Object.instancehelper_equals(method.getReturnType(), ClassLiteral<global::java.lang.Object>.Value));
							if (flag9)
							{
								string text4 = global::java.lang.Object.instancehelper_toString(method.invoke(exception, new object[0], CXJsExcepRhino.getCallerID()));
								this.pCustomMessage = text4;
							}
						}
					}
					catch (global::System.Exception ex2)
					{
						global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex2, ByteCodeHelper.MapFlags.None);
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
					string text = global::java.lang.String.instancehelper_toLowerCase(aExcep.getMessage());
					int num = global::java.lang.String.instancehelper_lastIndexOf(text, "#");
					bool flag2 = num == -1;
					if (flag2)
					{
						result = aExcep.getLineNumber();
					}
					else
					{
						num += global::java.lang.String.instancehelper_length("#");
						int num2 = global::java.lang.String.instancehelper_indexOf(text, 41, num);
						bool flag3 = num2 == -1;
						if (flag3)
						{
							result = aExcep.getLineNumber();
						}
						else
						{
							text = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(text, num, num2));
							try
							{
								result = global::java.lang.Integer.parseInt(text);
							}
							catch (global::System.Exception ex2)
							{
								global::java.lang.Exception ex3 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex2, ByteCodeHelper.MapFlags.None);
								if (ex3 == null)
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

		internal static CallerID getCallerID()
		{
			bool flag = CXJsExcepRhino.callerID != null;
			CallerID result;
			if (flag)
			{
				result = CXJsExcepRhino.callerID;
			}
			else
			{
				result = (CXJsExcepRhino.callerID = new CXJsExcepRhino.CallerIDImpl());
			}
			return result;
		}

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
