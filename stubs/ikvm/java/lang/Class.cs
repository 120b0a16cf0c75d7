// Stand-in for java.lang.Class: a Java view of a global::System.Type (Java names, reflection members,
// annotations as the .NET attributes that implement them, resources beside the assembly).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using ikvm.@internal;

namespace java.lang
{
	[Serializable]
	public sealed class Class : Object, java.lang.reflect.Type, java.lang.reflect.AnnotatedElement
	{
		private static readonly ConcurrentDictionary<Type, Class> classes = new ConcurrentDictionary<Type, Class>();
		private static readonly ConcurrentDictionary<string, Type> byName = new ConcurrentDictionary<string, Type>();

		private static readonly Dictionary<Type, string> primitiveNames = new Dictionary<Type, string>
		{
			{ typeof(bool), "boolean" }, { typeof(byte), "byte" }, { typeof(sbyte), "byte" }, { typeof(char), "char" },
			{ typeof(short), "short" }, { typeof(int), "int" }, { typeof(long), "long" }, { typeof(float), "float" },
			{ typeof(double), "double" }, { typeof(void), "void" }
		};

		private static readonly Dictionary<Type, string> remapped = new Dictionary<Type, string>
		{
			{ typeof(string), "java.lang.String" }, { typeof(object), "java.lang.Object" },
			{ typeof(global::System.Exception), "java.lang.Throwable" }, { typeof(IComparable), "java.lang.Comparable" }
		};

		private readonly Type type;

		private Class(Type type)
		{
			this.type = type;
		}

		public static Class forType(Type type)
		{
			return type == null ? null : classes.GetOrAdd(type, t => new Class(t));
		}

		public Type getType()
		{
			return type;
		}

		// ---- names ----

		internal static string JavaName(Type t)
		{
			if (primitiveNames.TryGetValue(t, out string p))
			{
				return p;
			}
			if (remapped.TryGetValue(t, out string r))
			{
				return r;
			}
			if (t.IsArray)
			{
				return "[" + Descriptor(t.GetElementType());
			}
			string name = t.FullName ?? t.Name;
			int tick = name.IndexOf('`');
			if (tick >= 0)
			{
				name = name.Substring(0, tick);
			}
			return name.Replace('+', '$');
		}

		private static string Descriptor(Type t)
		{
			if (t.IsArray)
			{
				return "[" + Descriptor(t.GetElementType());
			}
			if (t == typeof(bool)) return "Z";
			if (t == typeof(byte) || t == typeof(sbyte)) return "B";
			if (t == typeof(char)) return "C";
			if (t == typeof(short)) return "S";
			if (t == typeof(int)) return "I";
			if (t == typeof(long)) return "J";
			if (t == typeof(float)) return "F";
			if (t == typeof(double)) return "D";
			return "L" + JavaName(t) + ";";
		}

		public string getName()
		{
			return JavaName(type);
		}

		public string getSimpleName()
		{
			if (type.IsArray)
			{
				return forType(type.GetElementType()).getSimpleName() + "[]";
			}
			if (primitiveNames.TryGetValue(type, out string p))
			{
				return p;
			}
			string name = JavaName(type);
			int i = global::System.Math.Max(name.LastIndexOf('.'), name.LastIndexOf('$'));
			return name.Substring(i + 1);
		}

		/// <summary>
		/// For a type that is not an array this never gives null, while Java's getCanonicalName
		/// returns null for local and anonymous classes.
		/// </summary>
		public string getCanonicalName()
		{
			if (type.IsArray)
			{
				string c = forType(type.GetElementType()).getCanonicalName();
				return c == null ? null : c + "[]";
			}
			return getName().Replace('$', '.');
		}

		public string getTypeName()
		{
			return type.IsArray ? forType(type.GetElementType()).getTypeName() + "[]" : getName();
		}

		public override string toString()
		{
			return (isInterface() ? "interface " : isPrimitive() ? "" : "class ") + getName();
		}

		public override int hashCode()
		{
			return type.GetHashCode();
		}

		// ---- kinds ----

		public bool isArray() => type.IsArray;

		public bool isPrimitive() => type.IsPrimitive || type == typeof(void);

		public bool isInterface() => type.IsInterface;

		public bool isEnum() => type.BaseType == typeof(Enum) || type.IsEnum;

		public bool isAnnotation() => type.IsInterface && typeof(java.lang.annotation.Annotation).IsAssignableFrom(type) && type != typeof(java.lang.annotation.Annotation);

		public bool isAnonymousClass() => type.IsNested && type.Name.StartsWith("_", StringComparison.Ordinal) || type.Name.Contains("<");

		public bool isMemberClass() => type.IsNested;

		/// <summary>
		/// This is fixed at false, while Java's desiredAssertionStatus reflects the -ea settings
		/// and the class loader's assertion status.
		/// </summary>
		public bool desiredAssertionStatus() => false;

		public int getModifiers()
		{
			object[] attrs = type.GetCustomAttributes(typeof(IKVM.Attributes.ModifiersAttribute), false);
			if (attrs.Length > 0)
			{
				return (int)((IKVM.Attributes.ModifiersAttribute)attrs[0]).Modifiers & 0x7FFF;
			}
			int m = 0;
			if (type.IsPublic || type.IsNestedPublic) m |= reflect.Modifier.PUBLIC;
			if (type.IsNestedPrivate) m |= reflect.Modifier.PRIVATE;
			if (type.IsNestedFamily) m |= reflect.Modifier.PROTECTED;
			if (type.IsSealed) m |= reflect.Modifier.FINAL;
			if (type.IsAbstract) m |= reflect.Modifier.ABSTRACT;
			if (type.IsInterface) m |= reflect.Modifier.INTERFACE;
			if (type.IsNested && type.IsAbstract && type.IsSealed) m |= reflect.Modifier.STATIC;
			return m;
		}

		public Class getComponentType() => type.IsArray ? forType(type.GetElementType()) : null;

		/// <summary>
		/// For an array type this gives the Class of System.Array, the array's BaseType, where
		/// Java's getSuperclass gives the Class of Object.
		/// </summary>
		public Class getSuperclass()
		{
			if (type.IsInterface || type.IsPrimitive || type == typeof(object) || type == typeof(Object))
			{
				return null;
			}
			Type b = type.BaseType;
			if (b == typeof(global::System.Exception))
			{
				return forType(typeof(object));
			}
			return forType(b);
		}

		/// <summary>
		/// Type.GetInterfaces lists every interface, including those extended by other interfaces,
		/// so the result can hold indirect super-interfaces and drops any the base class also
		/// implements. Java's getInterfaces lists only the directly declared ones, in declaration
		/// order.
		/// </summary>
		public Class[] getInterfaces()
		{
			List<Class> list = new List<Class>();
			foreach (Type i in type.GetInterfaces())
			{
				if (type.BaseType == null || !i.IsAssignableFrom(type.BaseType))
				{
					list.Add(forType(i));
				}
			}
			return list.ToArray();
		}

		public Class getDeclaringClass() => type.IsNested ? forType(type.DeclaringType) : null;

		/// <summary>
		/// This is the same as getDeclaringClass here, but in Java the two differ for local and
		/// anonymous classes: getDeclaringClass gives null and getEnclosingClass gives the
		/// enclosing class.
		/// </summary>
		public Class getEnclosingClass() => getDeclaringClass();

		public Package getPackage()
		{
			string name = getName();
			int dot = name.LastIndexOf('.');
			return dot < 0 ? null : Package.Of(name.Substring(0, dot));
		}

		/// <summary>
		/// For a primitive type, Box turns the check into one on the wrapper type, so the Class of
		/// int accepts an Integer, while Java's isInstance always returns false on a primitive
		/// Class.
		/// </summary>
		public bool isInstance(object obj) => obj != null && Box(type).IsInstanceOfType(obj);

		public bool isAssignableFrom(Class cls)
		{
			if (cls == null)
			{
				throw new NullPointerException();
			}
			return type.IsAssignableFrom(cls.type);
		}

		public object cast(object obj)
		{
			if (obj != null && !isInstance(obj))
			{
				throw new ClassCastException("Cannot cast " + Object.instancehelper_getClass(obj).getName() + " to " + getName());
			}
			return obj;
		}

		private static Type Box(Type t)
		{
			if (t == typeof(int)) return typeof(Integer);
			if (t == typeof(long)) return typeof(Long);
			if (t == typeof(bool)) return typeof(Boolean);
			if (t == typeof(short)) return typeof(Short);
			if (t == typeof(byte) || t == typeof(sbyte)) return typeof(Byte);
			if (t == typeof(char)) return typeof(Character);
			if (t == typeof(float)) return typeof(Float);
			if (t == typeof(double)) return typeof(Double);
			return t;
		}

		public object[] getEnumConstants()
		{
			if (!isEnum())
			{
				return null;
			}
			MethodInfo values = type.GetMethod("values", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
			if (values != null)
			{
				return (object[])values.Invoke(null, null);
			}
			return (object[])Enum.ConstantsOf(type).Clone();
		}

		// ---- instances ----

		public object newInstance()
		{
			if (type.IsAbstract || type.IsInterface || type.IsArray || type.IsPrimitive)
			{
				throw new InstantiationException(getName());
			}
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor == null)
			{
				throw new InstantiationException(getName());
			}
			// Only a private constructor is refused here, while Java's newInstance checks the
			// constructor's access against the calling class, so package-private or protected
			// constructors can also fail there.
			if (ctor.IsPrivate)
			{
				throw new IllegalAccessException("Class can not access a member of class " + getName() + " with modifiers \"private\"");
			}
			try
			{
				return ctor.Invoke(null);
			}
			catch (TargetInvocationException e)
			{
				throw IKVM.Runtime.ByteCodeHelper.Map(e.InnerException);
			}
		}

		public object newInstance(CallerID callerID)
		{
			return newInstance();
		}

		// ---- members ----

		private const BindingFlags AllDeclared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

		internal static bool Visible(MemberInfo m)
		{
			if (m.IsDefined(typeof(IKVM.Attributes.HideFromJavaAttribute), false))
			{
				return false;
			}
			if (m is MethodBase mb && mb.IsSpecialName && !mb.IsConstructor)
			{
				return false;
			}
			Type d = m.DeclaringType;
			return d != typeof(object) && d != typeof(global::System.Exception) && d != typeof(Attribute) && d != typeof(MarshalByRefObject);
		}

		public reflect.Method[] getMethods()
		{
			List<reflect.Method> list = new List<reflect.Method>();
			HashSet<string> seen = new HashSet<string>();
			for (Type t = type; t != null; t = t.BaseType)
			{
				AddMethods(t, list, seen, true);
			}
			if (type.IsInterface)
			{
				foreach (Type i in type.GetInterfaces())
				{
					AddMethods(i, list, seen, true);
				}
			}
			return list.ToArray();
		}

		public reflect.Method[] getMethods(CallerID callerID) => getMethods();

		private static void AddMethods(Type t, List<reflect.Method> list, HashSet<string> seen, bool publicOnly)
		{
			foreach (MethodInfo m in t.GetMethods(AllDeclared))
			{
				if ((publicOnly && !m.IsPublic) || !Visible(m))
				{
					continue;
				}
				string key = m.Name + "(" + string.Join(",", Array.ConvertAll(m.GetParameters(), p => p.ParameterType.FullName)) + ")";
				if (seen.Add(key))
				{
					list.Add(new reflect.Method(m));
				}
			}
		}

		public reflect.Method[] getDeclaredMethods()
		{
			List<reflect.Method> list = new List<reflect.Method>();
			AddMethods(type, list, new HashSet<string>(), false);
			return list.ToArray();
		}

		public reflect.Method[] getDeclaredMethods(CallerID callerID) => getDeclaredMethods();

		private static bool SameParameters(MethodBase m, Class[] parameterTypes)
		{
			ParameterInfo[] ps = m.GetParameters();
			int n = parameterTypes == null ? 0 : parameterTypes.Length;
			if (ps.Length != n)
			{
				return false;
			}
			for (int i = 0; i < n; i++)
			{
				if (ps[i].ParameterType != parameterTypes[i].type)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null name matches nothing and ends in NoSuchMethodException, where Java's getMethod
		/// throws NullPointerException.
		/// </summary>
		public reflect.Method getMethod(string name, params Class[] parameterTypes)
		{
			foreach (reflect.Method m in getMethods())
			{
				if (m.getName() == name && SameParameters(m.Info, parameterTypes))
				{
					return m;
				}
			}
			throw new NoSuchMethodException(getName() + "." + name);
		}

		public reflect.Method getMethod(string name, Class[] parameterTypes, CallerID callerID) => getMethod(name, parameterTypes);

		public reflect.Method getDeclaredMethod(string name, params Class[] parameterTypes)
		{
			foreach (reflect.Method m in getDeclaredMethods())
			{
				if (m.getName() == name && SameParameters(m.Info, parameterTypes))
				{
					return m;
				}
			}
			throw new NoSuchMethodException(getName() + "." + name);
		}

		public reflect.Method getDeclaredMethod(string name, Class[] parameterTypes, CallerID callerID) => getDeclaredMethod(name, parameterTypes);

		public reflect.Constructor[] getConstructors()
		{
			List<reflect.Constructor> list = new List<reflect.Constructor>();
			foreach (ConstructorInfo c in type.GetConstructors(BindingFlags.Public | BindingFlags.Instance))
			{
				if (Visible(c))
				{
					list.Add(new reflect.Constructor(c));
				}
			}
			return list.ToArray();
		}

		public reflect.Constructor[] getDeclaredConstructors()
		{
			List<reflect.Constructor> list = new List<reflect.Constructor>();
			foreach (ConstructorInfo c in type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (Visible(c))
				{
					list.Add(new reflect.Constructor(c));
				}
			}
			return list.ToArray();
		}

		public reflect.Constructor getConstructor(params Class[] parameterTypes)
		{
			foreach (reflect.Constructor c in getConstructors())
			{
				if (SameParameters(c.Info, parameterTypes))
				{
					return c;
				}
			}
			throw new NoSuchMethodException(getName() + ".<init>");
		}

		public reflect.Constructor getConstructor(Class[] parameterTypes, CallerID callerID) => getConstructor(parameterTypes);

		public reflect.Constructor getDeclaredConstructor(params Class[] parameterTypes)
		{
			foreach (reflect.Constructor c in getDeclaredConstructors())
			{
				if (SameParameters(c.Info, parameterTypes))
				{
					return c;
				}
			}
			throw new NoSuchMethodException(getName() + ".<init>");
		}

		public reflect.Constructor getDeclaredConstructor(Class[] parameterTypes, CallerID callerID) => getDeclaredConstructor(parameterTypes);

		public reflect.Field[] getFields()
		{
			List<reflect.Field> list = new List<reflect.Field>();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				if (Visible(f))
				{
					list.Add(new reflect.Field(f));
				}
			}
			return list.ToArray();
		}

		public reflect.Field[] getDeclaredFields()
		{
			List<reflect.Field> list = new List<reflect.Field>();
			foreach (FieldInfo f in type.GetFields(AllDeclared))
			{
				if (Visible(f))
				{
					list.Add(new reflect.Field(f));
				}
			}
			return list.ToArray();
		}

		public reflect.Field[] getDeclaredFields(CallerID callerID) => getDeclaredFields();

		public reflect.Field getField(string name)
		{
			foreach (reflect.Field f in getFields())
			{
				if (f.getName() == name)
				{
					return f;
				}
			}
			throw new NoSuchFieldException(name);
		}

		public reflect.Field getField(string name, CallerID callerID) => getField(name);

		public reflect.Field getDeclaredField(string name)
		{
			foreach (reflect.Field f in getDeclaredFields())
			{
				if (f.getName() == name)
				{
					return f;
				}
			}
			throw new NoSuchFieldException(name);
		}

		public reflect.Field getDeclaredField(string name, CallerID callerID) => getDeclaredField(name);

		// ---- annotations ----

		internal static annotation.Annotation FindAnnotation(MemberInfo member, Class annotationClass, bool inherit)
		{
			foreach (object a in member.GetCustomAttributes(inherit))
			{
				if (a is annotation.Annotation ann && annotationClass.type.IsInstanceOfType(a))
				{
					return ann;
				}
			}
			return null;
		}

		internal static annotation.Annotation[] AllAnnotations(MemberInfo member, bool inherit)
		{
			List<annotation.Annotation> list = new List<annotation.Annotation>();
			foreach (object a in member.GetCustomAttributes(inherit))
			{
				if (a is annotation.Annotation ann)
				{
					list.Add(ann);
				}
			}
			return list.ToArray();
		}

		public annotation.Annotation getAnnotation(Class annotationClass) => FindAnnotation(type, annotationClass, true);

		public bool isAnnotationPresent(Class annotationClass) => getAnnotation(annotationClass) != null;

		public annotation.Annotation[] getAnnotations() => AllAnnotations(type, true);

		public annotation.Annotation[] getDeclaredAnnotations() => AllAnnotations(type, false);

		// ---- loading ----

		public ClassLoader getClassLoader() => ClassLoader.ForAssembly(type.Assembly);

		public ClassLoader getClassLoader(CallerID callerID) => getClassLoader();

		public static Class forName(string className)
		{
			return forName(className, true, null);
		}

		public static Class forName(string className, CallerID callerID)
		{
			return forName(className);
		}

		/// <summary>
		/// The loader argument is ignored because Find searches every assembly already loaded into
		/// the current AppDomain, while Java asks the given loader, which can also load classes not
		/// yet loaded.
		/// </summary>
		public static Class forName(string className, bool initialize, ClassLoader loader)
		{
			if (className == null)
			{
				throw new NullPointerException();
			}
			Type t = Find(className);
			if (t == null)
			{
				throw new ClassNotFoundException(className);
			}
			if (initialize)
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			}
			return forType(t);
		}

		public static Class forName(string className, bool initialize, ClassLoader loader, CallerID callerID)
		{
			return forName(className, initialize, loader);
		}

		// The type of a Java binary name ("a.b.C$D", "[Ljava.lang.String;"), or null.
		internal static Type Find(string javaName)
		{
			if (byName.TryGetValue(javaName, out Type cached))
			{
				return cached;
			}
			Type t = Lookup(javaName);
			if (t != null)
			{
				byName[javaName] = t;
			}
			return t;
		}

		private static Type Lookup(string javaName)
		{
			if (javaName.StartsWith("[", StringComparison.Ordinal))
			{
				Type e = FromDescriptor(javaName.Substring(1));
				return e?.MakeArrayType();
			}
			switch (javaName)
			{
				case "java.lang.String":
					return typeof(string);
				case "java.lang.Object":
					return typeof(object);
				case "java.lang.Throwable":
					return typeof(Throwable);
			}
			string clr = javaName.Replace('$', '+');
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try
				{
					t = a.GetType(clr, false);
				}
				catch (global::System.Exception)
				{
					continue;
				}
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		internal static Type FromDescriptor(string d)
		{
			switch (d[0])
			{
				case 'Z': return typeof(bool);
				case 'B': return typeof(byte);
				case 'C': return typeof(char);
				case 'S': return typeof(short);
				case 'I': return typeof(int);
				case 'J': return typeof(long);
				case 'F': return typeof(float);
				case 'D': return typeof(double);
				case 'V': return typeof(void);
				case '[': return FromDescriptor(d.Substring(1))?.MakeArrayType();
				case 'L': return Find(d.Substring(1, d.IndexOf(';') - 1).Replace('/', '.'));
			}
			return null;
		}

		// ---- resources, looked up as Java does relative to the class's package ----

		internal string ResolveName(string name)
		{
			if (name.StartsWith("/", StringComparison.Ordinal))
			{
				return name.Substring(1);
			}
			Type t = type;
			while (t.IsArray)
			{
				t = t.GetElementType();
			}
			string n = JavaName(t);
			int dot = n.LastIndexOf('.');
			return dot < 0 ? name : n.Substring(0, dot).Replace('.', '/') + "/" + name;
		}

		public java.net.URL getResource(string name)
		{
			return ClassLoader.ForAssembly(type.Assembly).getResource(ResolveName(name));
		}

		public java.io.InputStream getResourceAsStream(string name)
		{
			return ClassLoader.ForAssembly(type.Assembly).getResourceAsStream(ResolveName(name));
		}
	}

	public sealed class Package : Object
	{
		private static readonly ConcurrentDictionary<string, Package> packages = new ConcurrentDictionary<string, Package>();
		private readonly string name;

		private Package(string name)
		{
			this.name = name;
		}

		internal static Package Of(string name) => packages.GetOrAdd(name, n => new Package(n));

		/// <summary>
		/// This creates a Package on demand for any name, so it never returns null, while Java's
		/// getPackage gives null when no class loader has defined that package.
		/// </summary>
		public static Package getPackage(string name) => Of(name);

		public string getName() => name;

		/// <summary>
		/// These getters are fixed at null, while Java's Package reads these values from the JAR
		/// manifest when it has one.
		/// </summary>
		public string getImplementationVersion() => null;

		public string getImplementationTitle() => null;

		public string getImplementationVendor() => null;

		public string getSpecificationVersion() => null;

		public override string toString() => "package " + name;
	}
}
