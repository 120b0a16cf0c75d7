// Stand-in for java.lang.Throwable as IKVM maps it: it derives from global::System.Exception, and the
// static instancehelper_* methods give the Java methods for any global::System.Exception.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace java.lang
{
	[Serializable]
	public class Throwable : global::System.Exception
	{
		private static readonly ConditionalWeakTable<global::System.Exception, List<global::System.Exception>> suppressedOf = new ConditionalWeakTable<global::System.Exception, List<global::System.Exception>>();
		private static readonly ConditionalWeakTable<global::System.Exception, StackTraceElement[]> traceOf = new ConditionalWeakTable<global::System.Exception, StackTraceElement[]>();

		private readonly string detailMessage;
		[NonSerialized]
		private global::System.Exception cause;
		private bool causeSet;
		[NonSerialized]
		private StackTrace creationTrace;
		[NonSerialized]
		private global::System.Exception origin;
		[ThreadStatic]
		private static bool suppressNextTrace;

		public Throwable()
		{
			creationTrace = TakeTrace();
		}

		public Throwable(string message)
			: base(message)
		{
			detailMessage = message;
			creationTrace = TakeTrace();
		}

		public Throwable(string message, global::System.Exception cause)
			: base(message, cause)
		{
			detailMessage = message;
			this.cause = cause;
			causeSet = true;
			creationTrace = TakeTrace();
		}

		public Throwable(global::System.Exception cause)
			: base(cause == null ? null : instancehelper_toString(cause), cause)
		{
			detailMessage = cause == null ? null : instancehelper_toString(cause);
			this.cause = cause;
			causeSet = true;
			creationTrace = TakeTrace();
		}

		// The stack at creation, unless the creator said the exception is thrown at once (then the
		// trace the throw records is used).
		private static StackTrace TakeTrace()
		{
			if (suppressNextTrace)
			{
				suppressNextTrace = false;
				return null;
			}
			return new StackTrace(2, true);
		}

		// Called just before a new exception that is thrown at once: skip taking its creation stack.
		public static void __n350b49d78442d68bfb57f494()
		{
			suppressNextTrace = true;
		}

		/// <summary>
		/// Both flags are ignored in this stub. In Java, false for enableSuppression makes
		/// addSuppressed drop its argument, and false for writableStackTrace leaves the trace empty
		/// and makes fillInStackTrace and setStackTrace do nothing.
		/// </summary>
		protected Throwable(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: this(message, cause)
		{
		}

		protected Throwable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			detailMessage = base.Message;
		}

		// The .NET exception this one was mapped from (see ByteCodeHelper.MapException).
		internal void SetOrigin(global::System.Exception x)
		{
			origin = x;
			if (x.StackTrace != null)
			{
				creationTrace = new StackTrace(x, true);
			}
		}

		public override string Message => getMessage() ?? "";

		private bool Thrown => base.StackTrace != null;

		public override string StackTrace => origin?.StackTrace ?? base.StackTrace ?? creationTrace?.ToString();

		public override string ToString()
		{
			return toString();
		}

		public virtual string getMessage()
		{
			return detailMessage;
		}

		public virtual string getLocalizedMessage()
		{
			return getMessage();
		}

		public virtual Throwable getCause()
		{
			return (Throwable)IKVM.Runtime.ByteCodeHelper.Map(cause);
		}

		internal global::System.Exception RawCause => cause;

		public virtual Throwable initCause(global::System.Exception cause)
		{
			// Unlike Java, initCause(null) does not count as setting the cause here, and calling
			// it with null after a cause is set returns quietly. Java throws IllegalStateException
			// on any second call, whether the argument is null or not.
			if (causeSet && cause != null)
			{
				throw new IllegalStateException("Can't overwrite cause");
			}
			if (cause == this)
			{
				throw new IllegalArgumentException("Self-causation not permitted");
			}
			if (cause != null || !causeSet)
			{
				this.cause = cause;
				causeSet = cause != null;
			}
			return this;
		}

		public virtual string toString()
		{
			string name = Class.forType(GetType()).getName();
			string message = getLocalizedMessage();
			return message != null ? name + ": " + message : name;
		}

		public virtual Throwable fillInStackTrace()
		{
			creationTrace = new StackTrace(1, true);
			traceOf.Remove(this);
			return this;
		}

		public virtual StackTraceElement[] getStackTrace()
		{
			return instancehelper_getStackTrace(this);
		}

		public virtual void setStackTrace(StackTraceElement[] stackTrace)
		{
			instancehelper_setStackTrace(this, stackTrace);
		}

		public virtual void printStackTrace()
		{
			instancehelper_printStackTrace(this);
		}

		public virtual void printStackTrace(java.io.PrintStream s)
		{
			instancehelper_printStackTrace(this, s);
		}

		public virtual void printStackTrace(java.io.PrintWriter s)
		{
			instancehelper_printStackTrace(this, s);
		}

		public void addSuppressed(global::System.Exception exception)
		{
			instancehelper_addSuppressed(this, exception);
		}

		public Throwable[] getSuppressed()
		{
			return instancehelper_getSuppressed(this);
		}

		// ---- the Java methods for any global::System.Exception ----

		public static string instancehelper_getMessage(global::System.Exception e)
		{
			if (e is Throwable t)
			{
				return t.getMessage();
			}
			return e.Message;
		}

		public static string instancehelper_getLocalizedMessage(global::System.Exception e)
		{
			if (e is Throwable t)
			{
				return t.getLocalizedMessage();
			}
			return e.Message;
		}

		public static Throwable instancehelper_getCause(global::System.Exception e)
		{
			if (e is Throwable t)
			{
				return t.getCause();
			}
			return (Throwable)IKVM.Runtime.ByteCodeHelper.Map(e.InnerException);
		}

		public static Throwable instancehelper_initCause(global::System.Exception e, global::System.Exception cause)
		{
			if (e is Throwable t)
			{
				return t.initCause(cause);
			}
			return ((Throwable)IKVM.Runtime.ByteCodeHelper.Map(e)).initCause(cause);
		}

		public static string instancehelper_toString(global::System.Exception e)
		{
			if (e is Throwable t)
			{
				return t.toString();
			}
			string name = e.GetType().FullName;
			return e.Message != null ? name + ": " + e.Message : name;
		}

		public static Throwable instancehelper_fillInStackTrace(global::System.Exception e)
		{
			Throwable t = (Throwable)IKVM.Runtime.ByteCodeHelper.Map(e);
			return t.fillInStackTrace();
		}

		public static StackTraceElement[] instancehelper_getStackTrace(global::System.Exception e)
		{
			if (traceOf.TryGetValue(e, out StackTraceElement[] set))
			{
				return (StackTraceElement[])set.Clone();
			}
			StackTrace st = e is Throwable t ? (t.origin != null ? new StackTrace(t.origin, true) : t.Thrown ? new StackTrace(e, true) : t.creationTrace) : new StackTrace(e, true);
			List<StackTraceElement> list = new List<StackTraceElement>();
			if (st != null)
			{
				foreach (StackFrame frame in st.GetFrames() ?? new StackFrame[0])
				{
					global::System.Reflection.MethodBase m = frame.GetMethod();
					if (m == null || (list.Count == 0 && m.IsConstructor && typeof(global::System.Exception).IsAssignableFrom(m.DeclaringType)))
					{
						continue;
					}
					string cls = m.DeclaringType == null ? "" : Class.JavaName(m.DeclaringType);
					string file = frame.GetFileName();
					if (file != null)
					{
						file = global::System.IO.Path.GetFileName(file);
					}
					int line = frame.GetFileLineNumber();
					list.Add(new StackTraceElement(cls, m.IsConstructor ? "<init>" : m.Name, file, line == 0 ? -1 : line));
				}
			}
			return list.ToArray();
		}

		public static void instancehelper_setStackTrace(global::System.Exception e, StackTraceElement[] stackTrace)
		{
			traceOf.Remove(e);
			// A null element is stored as given in this stub, while Java throws
			// NullPointerException for any null element of the array.
			traceOf.Add(e, (StackTraceElement[])stackTrace.Clone());
		}

		public static void instancehelper_printStackTrace(global::System.Exception e)
		{
			System.err.print(StackTraceText(e));
			System.err.flush();
		}

		public static void instancehelper_printStackTrace(global::System.Exception e, java.io.PrintStream s)
		{
			s.print(StackTraceText(e));
			s.flush();
		}

		public static void instancehelper_printStackTrace(global::System.Exception e, java.io.PrintWriter s)
		{
			s.print(StackTraceText(e));
			s.flush();
		}

		public static void instancehelper_addSuppressed(global::System.Exception e, global::System.Exception exception)
		{
			if (exception == e)
			{
				throw new IllegalArgumentException("Self-suppression not permitted", exception);
			}
			if (exception == null)
			{
				throw new NullPointerException("Cannot suppress a null exception.");
			}
			List<global::System.Exception> list = suppressedOf.GetOrCreateValue(e);
			lock (list)
			{
				list.Add(exception);
			}
		}

		public static Throwable[] instancehelper_getSuppressed(global::System.Exception e)
		{
			if (!suppressedOf.TryGetValue(e, out List<global::System.Exception> list))
			{
				return new Throwable[0];
			}
			lock (list)
			{
				return list.ConvertAll(x => (Throwable)IKVM.Runtime.ByteCodeHelper.Map(x)).ToArray();
			}
		}

		// The text Java's printStackTrace writes: the exception, its frames, then each cause.
		internal static string StackTraceText(global::System.Exception e)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			HashSet<global::System.Exception> seen = new HashSet<global::System.Exception>();
			string nl = global::System.Environment.NewLine;
			string prefix = "";
			// A cause that was already printed just ends the loop here, while Java prints a
			// [CIRCULAR REFERENCE: ...] line for it.
			while (e != null && seen.Add(e))
			{
				sb.Append(prefix).Append(instancehelper_toString(e)).Append(nl);
				// Every frame of each cause is printed in full here. Java shortens the frames a
				// cause shares with the trace above it to one "... n more" line.
				foreach (StackTraceElement element in instancehelper_getStackTrace(e))
				{
					sb.Append("\tat ").Append(element.toString()).Append(nl);
				}
				// Only the toString line of each suppressed exception is written here. Java also
				// prints each suppressed exception's frames and causes, indented under it.
				foreach (Throwable s in instancehelper_getSuppressed(e))
				{
					sb.Append("\tSuppressed: ").Append(s.toString()).Append(nl);
				}
				e = e is Throwable t ? t.RawCause : e.InnerException;
				prefix = "Caused by: ";
			}
			return sb.ToString();
		}
	}

	[Serializable]
	public sealed class StackTraceElement : Object
	{
		private readonly string declaringClass;
		private readonly string methodName;
		private readonly string fileName;
		private readonly int lineNumber;

		public StackTraceElement(string declaringClass, string methodName, string fileName, int lineNumber)
		{
			this.declaringClass = declaringClass;
			this.methodName = methodName;
			this.fileName = fileName;
			this.lineNumber = lineNumber;
		}

		public string getClassName() => declaringClass;

		public string getMethodName() => methodName;

		public string getFileName() => fileName;

		public int getLineNumber() => lineNumber;

		public bool isNativeMethod() => lineNumber == -2;

		public override string toString()
		{
			string where = isNativeMethod() ? "(Native Method)" : fileName != null && lineNumber >= 0 ? "(" + fileName + ":" + lineNumber + ")" : fileName != null ? "(" + fileName + ")" : "(Unknown Source)";
			return declaringClass + "." + methodName + where;
		}

		public override bool equals(object obj)
		{
			return obj is StackTraceElement e && e.declaringClass == declaringClass && e.methodName == methodName && e.fileName == fileName && e.lineNumber == lineNumber;
		}

		public override int hashCode()
		{
			return 31 * String.instancehelper_hashCode(declaringClass ?? "") + 31 * String.instancehelper_hashCode(methodName ?? "") + lineNumber;
		}
	}
}
