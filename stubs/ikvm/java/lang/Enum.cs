// Stand-in for java.lang.Enum: base of the com enums (name, ordinal), with valueOf by name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace java.lang
{
	[Serializable]
	public abstract class Enum : Object, Comparable, java.io.Serializable.__Interface
	{
		private static readonly ConcurrentDictionary<Type, Enum[]> constants = new ConcurrentDictionary<Type, Enum[]>();

		private readonly string _name;
		private readonly int _ordinal;

		protected Enum(string name, int ordinal)
		{
			_name = name;
			_ordinal = ordinal;
		}

		public string name() => _name;

		public int ordinal() => _ordinal;

		public override string toString() => _name;

		public sealed override bool equals(object other) => this == other;

		public sealed override int hashCode() => base.hashCode();

		/// <summary>
		/// Public here, unlike Java, where Enum.clone is protected and final, though it too always
		/// throws CloneNotSupportedException.
		/// </summary>
		public sealed override object clone()
		{
			throw new CloneNotSupportedException();
		}

		public int compareTo(object o)
		{
			Enum other = (Enum)o;
			if (other.getDeclaringClass() != getDeclaringClass())
			{
				throw new ClassCastException();
			}
			return _ordinal - other._ordinal;
		}

		int IComparable.CompareTo(object o) => compareTo(o);

		public Class getDeclaringClass()
		{
			Type t = GetType();
			while (t.BaseType != typeof(Enum) && t.BaseType != null)
			{
				t = t.BaseType;
			}
			return Class.forType(t);
		}

		// The constants of an enum class in ordinal order: the values of its static fields of its own type.
		internal static Enum[] ConstantsOf(Type type)
		{
			return constants.GetOrAdd(type, t =>
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				SortedDictionary<int, Enum> found = new SortedDictionary<int, Enum>();
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (t.IsAssignableFrom(f.FieldType) && f.GetValue(null) is Enum e && t.IsInstanceOfType(e))
					{
						found[e._ordinal] = e;
					}
				}
				Enum[] result = new Enum[found.Count];
				found.Values.CopyTo(result, 0);
				return result;
			});
		}

		public static Enum valueOf(Class enumType, string name)
		{
			if (name == null)
			{
				throw new NullPointerException("Name is null");
			}
			foreach (Enum e in ConstantsOf(enumType.getType()))
			{
				if (e._name == name)
				{
					return e;
				}
			}
			throw new IllegalArgumentException("No enum constant " + enumType.getCanonicalName() + "." + name);
		}
	}
}
