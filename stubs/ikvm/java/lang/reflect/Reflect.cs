// Stand-in for java.lang.reflect: Java reflection objects over global::System.Reflection members, with
// generic types read from IKVM's [Signature] attributes.
using System;
using System.Collections.Generic;
using System.Reflection;
using ikvm.@internal;
using Class = java.lang.Class;

namespace java.lang.reflect
{
	public interface Type
	{
	}

	public interface ParameterizedType : Type
	{
		Type[] getActualTypeArguments();

		Type getRawType();

		Type getOwnerType();
	}

	public interface TypeVariable : Type
	{
		string getName();
	}

	public interface GenericArrayType : Type
	{
		Type getGenericComponentType();
	}

	public interface WildcardType : Type
	{
		Type[] getUpperBounds();

		Type[] getLowerBounds();
	}

	public interface AnnotatedElement
	{
		java.lang.annotation.Annotation getAnnotation(Class annotationClass);

		bool isAnnotationPresent(Class annotationClass);

		java.lang.annotation.Annotation[] getAnnotations();

		java.lang.annotation.Annotation[] getDeclaredAnnotations();
	}

	public interface Member
	{
		Class getDeclaringClass();

		string getName();

		int getModifiers();
	}

	public interface InvocationHandler
	{
		object invoke(object proxy, Method method, object[] args);
	}

	public class Modifier : java.lang.Object
	{
		public const int PUBLIC = 0x0001;
		public const int PRIVATE = 0x0002;
		public const int PROTECTED = 0x0004;
		public const int STATIC = 0x0008;
		public const int FINAL = 0x0010;
		public const int SYNCHRONIZED = 0x0020;
		public const int VOLATILE = 0x0040;
		public const int TRANSIENT = 0x0080;
		public const int NATIVE = 0x0100;
		public const int INTERFACE = 0x0200;
		public const int ABSTRACT = 0x0400;
		public const int STRICT = 0x0800;

		public static bool isPublic(int mod) => (mod & PUBLIC) != 0;

		public static bool isPrivate(int mod) => (mod & PRIVATE) != 0;

		public static bool isProtected(int mod) => (mod & PROTECTED) != 0;

		public static bool isStatic(int mod) => (mod & STATIC) != 0;

		public static bool isFinal(int mod) => (mod & FINAL) != 0;

		public static bool isSynchronized(int mod) => (mod & SYNCHRONIZED) != 0;

		public static bool isVolatile(int mod) => (mod & VOLATILE) != 0;

		public static bool isTransient(int mod) => (mod & TRANSIENT) != 0;

		public static bool isNative(int mod) => (mod & NATIVE) != 0;

		public static bool isInterface(int mod) => (mod & INTERFACE) != 0;

		public static bool isAbstract(int mod) => (mod & ABSTRACT) != 0;

		/// <summary>
		/// The STRICT bit is never written here. Java's Modifier.toString writes "strictfp" for
		/// that bit, between "native" and "interface".
		/// </summary>
		public static string toString(int mod)
		{
			List<string> parts = new List<string>();
			if (isPublic(mod)) parts.Add("public");
			if (isProtected(mod)) parts.Add("protected");
			if (isPrivate(mod)) parts.Add("private");
			if (isAbstract(mod)) parts.Add("abstract");
			if (isStatic(mod)) parts.Add("static");
			if (isFinal(mod)) parts.Add("final");
			if (isTransient(mod)) parts.Add("transient");
			if (isVolatile(mod)) parts.Add("volatile");
			if (isSynchronized(mod)) parts.Add("synchronized");
			if (isNative(mod)) parts.Add("native");
			if (isInterface(mod)) parts.Add("interface");
			return string.Join(" ", parts);
		}
	}

	[Serializable]
	public class InvocationTargetException : ReflectiveOperationException
	{
		private readonly global::System.Exception target;

		public InvocationTargetException()
		{
		}

		public InvocationTargetException(global::System.Exception target)
			: base(null, target)
		{
			this.target = target;
		}

		public InvocationTargetException(global::System.Exception target, string s)
			: base(s, target)
		{
			this.target = target;
		}

		public virtual Throwable getTargetException() => (Throwable)IKVM.Runtime.ByteCodeHelper.Map(target);

		public override Throwable getCause() => getTargetException();
	}

	[Serializable]
	public class UndeclaredThrowableException : RuntimeException
	{
		public UndeclaredThrowableException(global::System.Exception undeclaredThrowable)
			: base(null, undeclaredThrowable)
		{
		}

		public UndeclaredThrowableException(global::System.Exception undeclaredThrowable, string s)
			: base(s, undeclaredThrowable)
		{
		}

		public virtual Throwable getUndeclaredThrowable() => getCause();
	}

	public class AccessibleObject : java.lang.Object, AnnotatedElement
	{
		private readonly MemberInfo member;
		private bool accessible;

		internal AccessibleObject(MemberInfo member)
		{
			this.member = member;
		}

		public virtual bool isAccessible() => accessible;

		public virtual void setAccessible(bool flag)
		{
			accessible = flag;
		}

		public virtual java.lang.annotation.Annotation getAnnotation(Class annotationClass) => Class.FindAnnotation(member, annotationClass, false);

		public virtual bool isAnnotationPresent(Class annotationClass) => getAnnotation(annotationClass) != null;

		public virtual java.lang.annotation.Annotation[] getAnnotations() => Class.AllAnnotations(member, false);

		public virtual java.lang.annotation.Annotation[] getDeclaredAnnotations() => Class.AllAnnotations(member, false);

		// Java boxes of primitive results, the way reflection hands them to Java code.
		internal static object BoxResult(object value)
		{
			switch (value)
			{
				case int i: return Integer.valueOf(i);
				case long l: return Long.valueOf(l);
				case bool b: return java.lang.Boolean.valueOf(b);
				case short s: return Short.valueOf(s);
				case byte by: return java.lang.Byte.valueOf(by);
				case sbyte sb: return java.lang.Byte.valueOf(unchecked((byte)sb));
				case char c: return Character.valueOf(c);
				case float f: return Float.valueOf(f);
				case double d: return java.lang.Double.valueOf(d);
			}
			return value;
		}

		// The arguments for the .NET parameters: Java boxes are unboxed to the primitive asked for.
		internal static object[] UnboxArgs(ParameterInfo[] ps, object[] args)
		{
			args = args ?? new object[0];
			if (args.Length != ps.Length)
			{
				throw new IllegalArgumentException("wrong number of arguments");
			}
			object[] result = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				result[i] = Unbox(ps[i].ParameterType, args[i]);
			}
			return result;
		}

		internal static object Unbox(global::System.Type t, object value)
		{
			if (!t.IsPrimitive)
			{
				return value;
			}
			if (value == null)
			{
				throw new IllegalArgumentException();
			}
			object v = value;
			switch (value)
			{
				case Number n:
					// Any Number is converted to any numeric parameter type here, narrowing
					// included: a Double 2.7 given for an int parameter becomes 2 through
					// intValue. A Number given for a bool parameter goes through doubleValue and
					// Convert.ChangeType, so 2.0 gives true. Java reflection allows only widening
					// conversions and throws IllegalArgumentException otherwise.
					v = t == typeof(int) ? (object)n.intValue() : t == typeof(long) ? n.longValue() : t == typeof(short) ? n.shortValue() : t == typeof(byte) ? (object)n.byteValue() : t == typeof(sbyte) ? unchecked((sbyte)n.byteValue()) : t == typeof(float) ? n.floatValue() : (object)n.doubleValue();
					break;
				case java.lang.Boolean b:
					v = b.booleanValue();
					break;
				case Character c:
					v = c.charValue();
					break;
			}
			try
			{
				return Convert.ChangeType(v, t);
			}
			catch (InvalidCastException)
			{
				throw new IllegalArgumentException("argument type mismatch");
			}
		}

		internal static Throwable Unwrap(TargetInvocationException e)
		{
			return new InvocationTargetException(IKVM.Runtime.ByteCodeHelper.Map(e.InnerException));
		}

		internal static int ModifiersOf(MemberInfo m, bool isStatic, bool isPublic, bool isPrivate, bool isFamily, bool isAbstract, bool isFinal)
		{
			object[] attrs = m.GetCustomAttributes(typeof(IKVM.Attributes.ModifiersAttribute), false);
			if (attrs.Length > 0)
			{
				return (int)((IKVM.Attributes.ModifiersAttribute)attrs[0]).Modifiers & 0x0FFF;
			}
			int mod = 0;
			if (isPublic) mod |= Modifier.PUBLIC;
			if (isPrivate) mod |= Modifier.PRIVATE;
			if (isFamily) mod |= Modifier.PROTECTED;
			if (isStatic) mod |= Modifier.STATIC;
			if (isAbstract) mod |= Modifier.ABSTRACT;
			if (isFinal) mod |= Modifier.FINAL;
			return mod;
		}

		internal static Class[] ClassesOf(ParameterInfo[] ps)
		{
			return global::System.Array.ConvertAll(ps, p => Class.forType(p.ParameterType));
		}
	}

	public sealed class Method : AccessibleObject, Member
	{
		internal readonly MethodInfo Info;

		internal Method(MethodInfo info)
			: base(info)
		{
			Info = info;
		}

		public Class getDeclaringClass() => Class.forType(Info.DeclaringType);

		public string getName() => Info.Name;

		public int getModifiers() => ModifiersOf(Info, Info.IsStatic, Info.IsPublic, Info.IsPrivate, Info.IsFamily || Info.IsFamilyOrAssembly, Info.IsAbstract, Info.IsFinal && !Info.IsVirtual);

		public Class getReturnType() => Class.forType(Info.ReturnType);

		public Class[] getParameterTypes() => ClassesOf(Info.GetParameters());

		public int getParameterCount() => Info.GetParameters().Length;

		public Class[] getExceptionTypes()
		{
			object[] attrs = Info.GetCustomAttributes(typeof(IKVM.Attributes.ThrowsAttribute), false);
			if (attrs.Length == 0)
			{
				return new Class[0];
			}
			List<Class> list = new List<Class>();
			foreach (string name in ((IKVM.Attributes.ThrowsAttribute)attrs[0]).classes ?? new string[0])
			{
				global::System.Type t = Class.Find(name);
				if (t != null)
				{
					list.Add(Class.forType(t));
				}
			}
			return list.ToArray();
		}

		public Type[] getGenericExceptionTypes() => getExceptionTypes();

		public Type getGenericReturnType()
		{
			string sig = Signatures.Of(Info);
			if (sig != null)
			{
				int close = sig.IndexOf(')');
				if (close >= 0)
				{
					Type t = Signatures.Parse(sig, close + 1, Info.DeclaringType, out int _);
					if (t != null)
					{
						return t;
					}
				}
			}
			return getReturnType();
		}

		public Type[] getGenericParameterTypes()
		{
			string sig = Signatures.Of(Info);
			Class[] raw = getParameterTypes();
			if (sig == null || !sig.StartsWith("(", StringComparison.Ordinal) && !sig.StartsWith("<", StringComparison.Ordinal))
			{
				return raw;
			}
			List<Type> list = new List<Type>();
			int pos = sig.IndexOf('(') + 1;
			while (pos < sig.Length && sig[pos] != ')')
			{
				list.Add(Signatures.Parse(sig, pos, Info.DeclaringType, out pos));
			}
			return list.Count == raw.Length ? list.ToArray() : raw;
		}

		public object invoke(object obj, object[] args)
		{
			// This stub makes no access check, so a private method runs even if
			// setAccessible(true) was never called. Java throws IllegalAccessException in that
			// case.
			if (!Info.IsStatic)
			{
				if (obj == null)
				{
					throw new NullPointerException();
				}
				if (!Info.DeclaringType.IsInstanceOfType(obj))
				{
					throw new IllegalArgumentException("object is not an instance of declaring class");
				}
			}
			try
			{
				return BoxResult(Info.Invoke(obj, UnboxArgs(Info.GetParameters(), args)));
			}
			catch (TargetInvocationException e)
			{
				throw Unwrap(e);
			}
		}

		public object invoke(object obj, object[] args, CallerID callerID) => invoke(obj, args);

		public bool isVarArgs() => Info.GetParameters().Length > 0 && Info.GetParameters()[Info.GetParameters().Length - 1].IsDefined(typeof(ParamArrayAttribute), false);

		public bool isBridge() => (getModifiers() & 0x0040) != 0 && Info.IsDefined(typeof(IKVM.Attributes.ModifiersAttribute), false);

		public java.lang.annotation.Annotation[][] getParameterAnnotations()
		{
			return global::System.Array.ConvertAll(Info.GetParameters(), AnnotationsOf);
		}

		private static java.lang.annotation.Annotation[] AnnotationsOf(ParameterInfo p)
		{
			List<java.lang.annotation.Annotation> list = new List<java.lang.annotation.Annotation>();
			foreach (object a in p.GetCustomAttributes(false))
			{
				if (a is java.lang.annotation.Annotation ann)
				{
					list.Add(ann);
				}
			}
			return list.ToArray();
		}

		public override bool equals(object o) => o is Method m && m.Info.Equals(Info);

		public override int hashCode() => Info.GetHashCode();

		public override string toString()
		{
			// No throws clause is added here. Java's Method.toString appends " throws " and the
			// exception types when there are any. When the modifiers are 0, the text here starts
			// with a space, which Java leaves out.
			return Modifier.toString(getModifiers()) + " " + getReturnType().getTypeName() + " " + getDeclaringClass().getTypeName() + "." + getName() + "(" + string.Join(",", global::System.Array.ConvertAll(getParameterTypes(), c => c.getTypeName())) + ")";
		}
	}

	public sealed class Constructor : AccessibleObject, Member
	{
		internal readonly ConstructorInfo Info;

		internal Constructor(ConstructorInfo info)
			: base(info)
		{
			Info = info;
		}

		public Class getDeclaringClass() => Class.forType(Info.DeclaringType);

		public string getName() => Class.forType(Info.DeclaringType).getName();

		public int getModifiers() => ModifiersOf(Info, false, Info.IsPublic, Info.IsPrivate, Info.IsFamily || Info.IsFamilyOrAssembly, false, false);

		public Class[] getParameterTypes() => ClassesOf(Info.GetParameters());

		public int getParameterCount() => Info.GetParameters().Length;

		public object newInstance(params object[] initargs)
		{
			if (Info.DeclaringType.IsAbstract)
			{
				throw new InstantiationException(getName());
			}
			try
			{
				return Info.Invoke(UnboxArgs(Info.GetParameters(), initargs));
			}
			catch (TargetInvocationException e)
			{
				throw Unwrap(e);
			}
		}

		public object newInstance(object[] initargs, CallerID callerID) => newInstance(initargs);

		public override bool equals(object o) => o is Constructor c && c.Info.Equals(Info);

		public override int hashCode() => Info.GetHashCode();

		public override string toString()
		{
			return Modifier.toString(getModifiers()) + " " + getName() + "(" + string.Join(",", global::System.Array.ConvertAll(getParameterTypes(), c => c.getTypeName())) + ")";
		}
	}

	public sealed class Field : AccessibleObject, Member
	{
		internal readonly FieldInfo Info;

		internal Field(FieldInfo info)
			: base(info)
		{
			Info = info;
		}

		public Class getDeclaringClass() => Class.forType(Info.DeclaringType);

		public string getName() => Info.Name;

		public int getModifiers() => ModifiersOf(Info, Info.IsStatic, Info.IsPublic, Info.IsPrivate, Info.IsFamily || Info.IsFamilyOrAssembly, false, Info.IsInitOnly || Info.IsLiteral);

		public Class getType() => Class.forType(Info.FieldType);

		public Type getGenericType()
		{
			string sig = Signatures.Of(Info);
			return sig != null ? Signatures.Parse(sig, 0, Info.DeclaringType, out int _) ?? getType() : getType();
		}

		public bool isEnumConstant() => Info.IsStatic && Info.FieldType == Info.DeclaringType && Info.DeclaringType.BaseType == typeof(java.lang.Enum);

		private void Check(object obj)
		{
			if (!Info.IsStatic && obj == null)
			{
				throw new NullPointerException();
			}
		}

		public object get(object obj)
		{
			Check(obj);
			return BoxResult(Info.GetValue(obj));
		}

		public bool getBoolean(object obj) => (bool)Unbox(typeof(bool), get(obj));

		public byte getByte(object obj) => (byte)Unbox(typeof(byte), get(obj));

		public char getChar(object obj) => (char)Unbox(typeof(char), get(obj));

		public short getShort(object obj) => (short)Unbox(typeof(short), get(obj));

		public int getInt(object obj) => (int)Unbox(typeof(int), get(obj));

		public long getLong(object obj) => (long)Unbox(typeof(long), get(obj));

		public float getFloat(object obj) => (float)Unbox(typeof(float), get(obj));

		public double getDouble(object obj) => (double)Unbox(typeof(double), get(obj));

		public void set(object obj, object value)
		{
			Check(obj);
			// A readonly field can be set here once setAccessible(true) was called, even if it is
			// static. In Java, a static final field stays unsettable and throws
			// IllegalAccessException even when it is accessible.
			if (Info.IsLiteral || (Info.IsInitOnly && !isAccessible()))
			{
				throw new IllegalAccessException("Can not set final field " + getName());
			}
			Info.SetValue(obj, Unbox(Info.FieldType, value));
		}

		public void setBoolean(object obj, bool value) => set(obj, value);

		public void setInt(object obj, int value) => set(obj, value);

		public void setLong(object obj, long value) => set(obj, value);

		public void setDouble(object obj, double value) => set(obj, value);

		public override bool equals(object o) => o is Field f && f.Info.Equals(Info);

		public override int hashCode() => Info.GetHashCode();

		public override string toString() => Modifier.toString(getModifiers()) + " " + getType().getTypeName() + " " + getDeclaringClass().getTypeName() + "." + getName();
	}

	public sealed class Array : java.lang.Object
	{
		private Array()
		{
		}

		private static global::System.Array Of(object array)
		{
			if (array == null)
			{
				throw new NullPointerException();
			}
			if (!(array is global::System.Array a))
			{
				throw new IllegalArgumentException("Argument is not an array");
			}
			return a;
		}

		public static object newInstance(Class componentType, int length)
		{
			if (length < 0)
			{
				throw new NegativeArraySizeException();
			}
			return global::System.Array.CreateInstance(componentType.getType(), length);
		}

		public static object newInstance(Class componentType, params int[] dimensions)
		{
			// Java throws IllegalArgumentException for an empty dimensions array and
			// NegativeArraySizeException for any negative size. Here an empty array fails when
			// dimensions[0] is read. A negative first size in a multi-dimensional call fails
			// inside CreateInstance. A negative later size is not checked at all when
			// dimensions[0] is 0.
			if (dimensions.Length == 1)
			{
				return newInstance(componentType, dimensions[0]);
			}
			global::System.Type t = componentType.getType();
			for (int i = 1; i < dimensions.Length; i++)
			{
				t = t.MakeArrayType();
			}
			global::System.Array outer = global::System.Array.CreateInstance(t, dimensions[0]);
			int[] rest = new int[dimensions.Length - 1];
			global::System.Array.Copy(dimensions, 1, rest, 0, rest.Length);
			for (int i = 0; i < dimensions[0]; i++)
			{
				outer.SetValue(newInstance(componentType, rest), i);
			}
			return outer;
		}

		public static int getLength(object array) => Of(array).Length;

		public static object get(object array, int index)
		{
			global::System.Array a = Of(array);
			if (index < 0 || index >= a.Length)
			{
				throw new ArrayIndexOutOfBoundsException(index);
			}
			return AccessibleObject.BoxResult(a.GetValue(index));
		}

		public static void set(object array, int index, object value)
		{
			global::System.Array a = Of(array);
			if (index < 0 || index >= a.Length)
			{
				throw new ArrayIndexOutOfBoundsException(index);
			}
			a.SetValue(AccessibleObject.Unbox(a.GetType().GetElementType(), value), index);
		}

		public static int getInt(object array, int index) => (int)AccessibleObject.Unbox(typeof(int), get(array, index));

		public static void setInt(object array, int index, int value) => set(array, index, value);
	}

	// Generic types as written in IKVM's [Signature] attributes.
	internal static class Signatures
	{
		internal static string Of(MemberInfo m)
		{
			object[] attrs = m.GetCustomAttributes(typeof(IKVM.Attributes.SignatureAttribute), false);
			return attrs.Length > 0 ? ((IKVM.Attributes.SignatureAttribute)attrs[0]).Signature : null;
		}

		internal static Type Parse(string sig, int pos, global::System.Type context, out int end)
		{
			char c = sig[pos];
			switch (c)
			{
				case 'L':
				{
					int i = pos + 1;
					int start = i;
					while (sig[i] != ';' && sig[i] != '<')
					{
						i++;
					}
					string name = sig.Substring(start, i - start).Replace('/', '.');
					Class raw = Resolve(name, context);
					if (sig[i] == '<')
					{
						List<Type> args = new List<Type>();
						i++;
						while (sig[i] != '>')
						{
							args.Add(Parse(sig, i, context, out i));
						}
						i++;
						end = i + 1;
						return new ParameterizedTypeImpl(raw, args.ToArray());
					}
					end = i + 1;
					return raw;
				}
				case 'T':
				{
					int semi = sig.IndexOf(';', pos);
					end = semi + 1;
					return new TypeVariableImpl(sig.Substring(pos + 1, semi - pos - 1));
				}
				case '[':
				{
					Type component = Parse(sig, pos + 1, context, out end);
					if (component is Class cc)
					{
						return Class.forType(cc.getType().MakeArrayType());
					}
					return new GenericArrayTypeImpl(component);
				}
				case '*':
					end = pos + 1;
					return new WildcardTypeImpl(new Type[] { Class.forType(typeof(object)) }, new Type[0]);
				case '+':
				{
					Type bound = Parse(sig, pos + 1, context, out end);
					return new WildcardTypeImpl(new Type[] { bound }, new Type[0]);
				}
				case '-':
				{
					Type bound = Parse(sig, pos + 1, context, out end);
					return new WildcardTypeImpl(new Type[] { Class.forType(typeof(object)) }, new Type[] { bound });
				}
				default:
					end = pos + 1;
					global::System.Type p = Class.FromDescriptor(c.ToString());
					return p == null ? null : Class.forType(p);
			}
		}

		// The class of a Java name; the com classes may live under another package name than the one
		// their signatures were written with, so the simple name is looked up in the using assembly too.
		private static Class Resolve(string javaName, global::System.Type context)
		{
			global::System.Type t = Class.Find(javaName);
			if (t == null && context != null)
			{
				string simple = javaName.Substring(javaName.LastIndexOf('.') + 1).Replace('$', '+');
				foreach (global::System.Type candidate in context.Assembly.GetTypes())
				{
					string full = candidate.FullName ?? "";
					if (full == simple || full.EndsWith("." + simple, StringComparison.Ordinal))
					{
						t = candidate;
						break;
					}
				}
			}
			// A name that cannot be found becomes java.lang.Object here. Java's generic-type
			// getters throw TypeNotPresentException when a signature names a type that does not
			// exist.
			return Class.forType(t ?? typeof(object));
		}
	}

	internal sealed class ParameterizedTypeImpl : java.lang.Object, ParameterizedType
	{
		private readonly Class raw;
		private readonly Type[] args;

		internal ParameterizedTypeImpl(Class raw, Type[] args)
		{
			this.raw = raw;
			this.args = args;
		}

		public Type[] getActualTypeArguments() => (Type[])args.Clone();

		public Type getRawType() => raw;

		public Type getOwnerType() => raw.getDeclaringClass();

		public override string toString() => raw.getName() + "<" + string.Join(", ", global::System.Array.ConvertAll(args, a => java.lang.Object.instancehelper_toString(a))) + ">";
	}

	internal sealed class TypeVariableImpl : java.lang.Object, TypeVariable
	{
		private readonly string name;

		internal TypeVariableImpl(string name)
		{
			this.name = name;
		}

		public string getName() => name;

		public override string toString() => name;
	}

	internal sealed class GenericArrayTypeImpl : java.lang.Object, GenericArrayType
	{
		private readonly Type component;

		internal GenericArrayTypeImpl(Type component)
		{
			this.component = component;
		}

		public Type getGenericComponentType() => component;

		public override string toString() => java.lang.Object.instancehelper_toString(component) + "[]";
	}

	internal sealed class WildcardTypeImpl : java.lang.Object, WildcardType
	{
		private readonly Type[] upper;
		private readonly Type[] lower;

		internal WildcardTypeImpl(Type[] upper, Type[] lower)
		{
			this.upper = upper;
			this.lower = lower;
		}

		public Type[] getUpperBounds() => upper;

		public Type[] getLowerBounds() => lower;

		/// <summary>
		/// An upper bound is never shown here: a '+' wildcard prints just "?". Java prints "?
		/// extends " followed by the bound.
		/// </summary>
		public override string toString() => lower.Length > 0 ? "? super " + java.lang.Object.instancehelper_toString(lower[0]) : "?";
	}
}
