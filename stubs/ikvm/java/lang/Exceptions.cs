// Stand-in for the java.lang exception and error classes of the Java class library.
using System;
using System.Runtime.Serialization;

namespace java.lang
{
	[Serializable]
	public class Exception : Throwable
	{
		public Exception()
			: base()
		{
		}

		public Exception(string message)
			: base(message)
		{
		}

		public Exception(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public Exception(global::System.Exception cause)
			: base(cause)
		{
		}

		protected Exception(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected Exception(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class Error : Throwable
	{
		public Error()
			: base()
		{
		}

		public Error(string message)
			: base(message)
		{
		}

		public Error(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public Error(global::System.Exception cause)
			: base(cause)
		{
		}

		protected Error(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected Error(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class RuntimeException : Exception
	{
		public RuntimeException()
			: base()
		{
		}

		public RuntimeException(string message)
			: base(message)
		{
		}

		public RuntimeException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public RuntimeException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected RuntimeException(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected RuntimeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class InterruptedException : Exception
	{
		public InterruptedException()
			: base()
		{
		}

		public InterruptedException(string message)
			: base(message)
		{
		}

		protected InterruptedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class CloneNotSupportedException : Exception
	{
		public CloneNotSupportedException()
			: base()
		{
		}

		public CloneNotSupportedException(string message)
			: base(message)
		{
		}

		protected CloneNotSupportedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ReflectiveOperationException : Exception
	{
		public ReflectiveOperationException()
			: base()
		{
		}

		public ReflectiveOperationException(string message)
			: base(message)
		{
		}

		public ReflectiveOperationException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public ReflectiveOperationException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected ReflectiveOperationException(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected ReflectiveOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ClassNotFoundException : ReflectiveOperationException
	{
		public ClassNotFoundException()
			: base()
		{
		}

		public ClassNotFoundException(string message)
			: base(message)
		{
		}

		public ClassNotFoundException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public virtual Throwable getException()
		{
			return getCause();
		}

		protected ClassNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class InstantiationException : ReflectiveOperationException
	{
		public InstantiationException()
			: base()
		{
		}

		public InstantiationException(string message)
			: base(message)
		{
		}

		protected InstantiationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IllegalAccessException : ReflectiveOperationException
	{
		public IllegalAccessException()
			: base()
		{
		}

		public IllegalAccessException(string message)
			: base(message)
		{
		}

		protected IllegalAccessException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NoSuchMethodException : ReflectiveOperationException
	{
		public NoSuchMethodException()
			: base()
		{
		}

		public NoSuchMethodException(string message)
			: base(message)
		{
		}

		protected NoSuchMethodException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NoSuchFieldException : ReflectiveOperationException
	{
		public NoSuchFieldException()
			: base()
		{
		}

		public NoSuchFieldException(string message)
			: base(message)
		{
		}

		protected NoSuchFieldException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException()
			: base()
		{
		}

		public IllegalArgumentException(string message)
			: base(message)
		{
		}

		public IllegalArgumentException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public IllegalArgumentException(global::System.Exception cause)
			: base(cause)
		{
		}

		/// <summary>
		/// Java's IllegalArgumentException has no constructor taking the suppression and
		/// stack-trace flags; this one passes them on to RuntimeException.
		/// </summary>
		protected IllegalArgumentException(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected IllegalArgumentException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException()
			: base()
		{
		}

		public IllegalStateException(string message)
			: base(message)
		{
		}

		public IllegalStateException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public IllegalStateException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected IllegalStateException(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected IllegalStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException()
			: base()
		{
		}

		public NumberFormatException(string message)
			: base(message)
		{
		}

		protected NumberFormatException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IllegalThreadStateException : IllegalArgumentException
	{
		public IllegalThreadStateException()
			: base()
		{
		}

		public IllegalThreadStateException(string message)
			: base(message)
		{
		}

		protected IllegalThreadStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NullPointerException : RuntimeException
	{
		public NullPointerException()
			: base()
		{
		}

		public NullPointerException(string message)
			: base(message)
		{
		}

		protected NullPointerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ClassCastException : RuntimeException
	{
		public ClassCastException()
			: base()
		{
		}

		public ClassCastException(string message)
			: base(message)
		{
		}

		protected ClassCastException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ArithmeticException : RuntimeException
	{
		public ArithmeticException()
			: base()
		{
		}

		public ArithmeticException(string message)
			: base(message)
		{
		}

		protected ArithmeticException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ArrayStoreException : RuntimeException
	{
		public ArrayStoreException()
			: base()
		{
		}

		public ArrayStoreException(string message)
			: base(message)
		{
		}

		protected ArrayStoreException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NegativeArraySizeException : RuntimeException
	{
		public NegativeArraySizeException()
			: base()
		{
		}

		public NegativeArraySizeException(string message)
			: base(message)
		{
		}

		protected NegativeArraySizeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException()
			: base()
		{
		}

		public IndexOutOfBoundsException(string message)
			: base(message)
		{
		}

		public IndexOutOfBoundsException(int index)
			: base("Index out of range: " + index)
		{
		}

		protected IndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public ArrayIndexOutOfBoundsException()
			: base()
		{
		}

		public ArrayIndexOutOfBoundsException(string message)
			: base(message)
		{
		}

		public ArrayIndexOutOfBoundsException(int index)
			: base("Array index out of range: " + index)
		{
		}

		protected ArrayIndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public StringIndexOutOfBoundsException()
			: base()
		{
		}

		public StringIndexOutOfBoundsException(string message)
			: base(message)
		{
		}

		public StringIndexOutOfBoundsException(int index)
			: base("String index out of range: " + index)
		{
		}

		protected StringIndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class UnsupportedOperationException : RuntimeException
	{
		public UnsupportedOperationException()
			: base()
		{
		}

		public UnsupportedOperationException(string message)
			: base(message)
		{
		}

		public UnsupportedOperationException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public UnsupportedOperationException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected UnsupportedOperationException(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected UnsupportedOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class SecurityException : RuntimeException
	{
		public SecurityException()
			: base()
		{
		}

		public SecurityException(string message)
			: base(message)
		{
		}

		public SecurityException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public SecurityException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected SecurityException(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected SecurityException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IllegalMonitorStateException : RuntimeException
	{
		public IllegalMonitorStateException()
			: base()
		{
		}

		public IllegalMonitorStateException(string message)
			: base(message)
		{
		}

		protected IllegalMonitorStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class EnumConstantNotPresentException : RuntimeException
	{
		public EnumConstantNotPresentException()
			: base()
		{
		}

		/// <summary>
		/// Only the message is kept, unlike Java, which also records the type and the name for
		/// enumType() and constantName(); Java also has no public no-argument constructor.
		/// </summary>
		public EnumConstantNotPresentException(Class enumType, string constantName)
			: base(enumType.getName() + "." + constantName)
		{
		}

		protected EnumConstantNotPresentException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class TypeNotPresentException : RuntimeException
	{
		public TypeNotPresentException()
			: base()
		{
		}

		/// <summary>
		/// Java also keeps typeName for a typeName() accessor, which this stub leaves out, and has
		/// no public no-argument constructor.
		/// </summary>
		public TypeNotPresentException(string typeName, global::System.Exception cause)
			: base("Type " + typeName + " not present", cause)
		{
		}

		protected TypeNotPresentException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class LinkageError : Error
	{
		public LinkageError()
			: base()
		{
		}

		public LinkageError(string message)
			: base(message)
		{
		}

		public LinkageError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		/// <summary>
		/// Java's LinkageError has no cause-only constructor and no constructor taking the
		/// suppression and stack-trace flags, unlike this one and the one below.
		/// </summary>
		public LinkageError(global::System.Exception cause)
			: base(cause)
		{
		}

		protected LinkageError(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected LinkageError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IncompatibleClassChangeError : LinkageError
	{
		public IncompatibleClassChangeError()
			: base()
		{
		}

		public IncompatibleClassChangeError(string message)
			: base(message)
		{
		}

		protected IncompatibleClassChangeError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class AbstractMethodError : IncompatibleClassChangeError
	{
		public AbstractMethodError()
			: base()
		{
		}

		public AbstractMethodError(string message)
			: base(message)
		{
		}

		protected AbstractMethodError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NoSuchFieldError : IncompatibleClassChangeError
	{
		public NoSuchFieldError()
			: base()
		{
		}

		public NoSuchFieldError(string message)
			: base(message)
		{
		}

		protected NoSuchFieldError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NoSuchMethodError : IncompatibleClassChangeError
	{
		public NoSuchMethodError()
			: base()
		{
		}

		public NoSuchMethodError(string message)
			: base(message)
		{
		}

		protected NoSuchMethodError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class IllegalAccessError : IncompatibleClassChangeError
	{
		public IllegalAccessError()
			: base()
		{
		}

		public IllegalAccessError(string message)
			: base(message)
		{
		}

		protected IllegalAccessError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class InstantiationError : IncompatibleClassChangeError
	{
		public InstantiationError()
			: base()
		{
		}

		public InstantiationError(string message)
			: base(message)
		{
		}

		protected InstantiationError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class NoClassDefFoundError : LinkageError
	{
		public NoClassDefFoundError()
			: base()
		{
		}

		public NoClassDefFoundError(string message)
			: base(message)
		{
		}

		protected NoClassDefFoundError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ClassFormatError : LinkageError
	{
		public ClassFormatError()
			: base()
		{
		}

		public ClassFormatError(string message)
			: base(message)
		{
		}

		protected ClassFormatError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class UnsatisfiedLinkError : LinkageError
	{
		public UnsatisfiedLinkError()
			: base()
		{
		}

		public UnsatisfiedLinkError(string message)
			: base(message)
		{
		}

		protected UnsatisfiedLinkError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ExceptionInInitializerError : LinkageError
	{
		public ExceptionInInitializerError()
			: base()
		{
		}

		public ExceptionInInitializerError(string message)
			: base(message)
		{
		}

		public ExceptionInInitializerError(global::System.Exception thrown)
			: base(null, thrown)
		{
		}

		public virtual Throwable getException()
		{
			return getCause();
		}

		protected ExceptionInInitializerError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class VirtualMachineError : Error
	{
		public VirtualMachineError()
			: base()
		{
		}

		public VirtualMachineError(string message)
			: base(message)
		{
		}

		public VirtualMachineError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public VirtualMachineError(global::System.Exception cause)
			: base(cause)
		{
		}

		protected VirtualMachineError(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected VirtualMachineError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class OutOfMemoryError : VirtualMachineError
	{
		public OutOfMemoryError()
			: base()
		{
		}

		public OutOfMemoryError(string message)
			: base(message)
		{
		}

		protected OutOfMemoryError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class StackOverflowError : VirtualMachineError
	{
		public StackOverflowError()
			: base()
		{
		}

		public StackOverflowError(string message)
			: base(message)
		{
		}

		protected StackOverflowError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class InternalError : VirtualMachineError
	{
		public InternalError()
			: base()
		{
		}

		public InternalError(string message)
			: base(message)
		{
		}

		public InternalError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public InternalError(global::System.Exception cause)
			: base(cause)
		{
		}

		protected InternalError(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected InternalError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class UnknownError : VirtualMachineError
	{
		public UnknownError()
			: base()
		{
		}

		public UnknownError(string message)
			: base(message)
		{
		}

		protected UnknownError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class ThreadDeath : Error
	{
		public ThreadDeath()
			: base()
		{
		}

		protected ThreadDeath(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class AssertionError : Error
	{
		public AssertionError()
			: base()
		{
		}

		public AssertionError(object detailMessage)
			: base(detailMessage == null ? "null" : String.valueOf(detailMessage), detailMessage as global::System.Exception)
		{
		}

		public AssertionError(bool detailMessage)
			: base(String.valueOf(detailMessage))
		{
		}

		public AssertionError(char detailMessage)
			: base(String.valueOf(detailMessage))
		{
		}

		public AssertionError(int detailMessage)
			: base(String.valueOf(detailMessage))
		{
		}

		public AssertionError(long detailMessage)
			: base(String.valueOf(detailMessage))
		{
		}

		public AssertionError(float detailMessage)
			: base(String.valueOf(detailMessage))
		{
		}

		public AssertionError(double detailMessage)
			: base(String.valueOf(detailMessage))
		{
		}

		public AssertionError(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected AssertionError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
