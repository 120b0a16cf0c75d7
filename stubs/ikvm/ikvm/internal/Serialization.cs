// Stand-in for ikvm.internal.Serialization (IKVM's bridge from .NET ISerializable to Java
// serialization): an object's instance fields, class by class up to java.lang.Object, are written
// to and read back from the SerializationInfo. Static and [NonSerialized] fields are left out, as
// Java leaves out static and transient ones; a field missing from the data keeps its default.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace ikvm.@internal
{
	public static class Serialization
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static IEnumerable<FieldInfo> SerialFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(java.lang.Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!f.IsNotSerialized)
					{
						yield return f;
					}
				}
			}
		}

		private static string KeyOf(FieldInfo f)
		{
			return f.DeclaringType.FullName + "::" + f.Name;
		}

		public static void writeObject(object obj, SerializationInfo info)
		{
			foreach (FieldInfo f in SerialFields(obj.GetType()))
			{
				info.AddValue(KeyOf(f), f.GetValue(obj), f.FieldType);
			}
		}

		public static void readObject(object obj, SerializationInfo info)
		{
			HashSet<string> names = new HashSet<string>();
			foreach (SerializationEntry e in info)
			{
				names.Add(e.Name);
			}
			foreach (FieldInfo f in SerialFields(obj.GetType()))
			{
				string key = KeyOf(f);
				if (names.Contains(key))
				{
					f.SetValue(obj, info.GetValue(key, f.FieldType));
				}
			}
		}
	}
}
