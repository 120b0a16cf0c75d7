// Stand-in for ikvm.internal (IKVM's ClassLiteral, CallerID and the base of annotation attributes).
using System;
using System.Collections.Generic;

namespace ikvm.@internal
{
	public static class ClassLiteral<T>
	{
		private static java.lang.Class value;

		public static java.lang.Class Value => value ?? (value = java.lang.Class.forType(typeof(T)));
	}

	// Identifies the calling class; the com classes derive their own from it.
	public abstract class CallerID
	{
		protected CallerID()
		{
		}

		public virtual java.lang.Class getCallerClass()
		{
			Type outer = GetType().DeclaringType;
			return outer == null ? null : java.lang.Class.forType(outer);
		}

		public virtual java.lang.ClassLoader getCallerClassLoader()
		{
			java.lang.Class c = getCallerClass();
			return c == null ? java.lang.ClassLoader.getSystemClassLoader() : c.getClassLoader();
		}
	}

	// Base of the .NET attributes that stand for Java annotations: the annotation's values by name.
	public abstract class AnnotationAttributeBase : Attribute, java.lang.annotation.Annotation
	{
		private readonly java.lang.Class type;
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		protected AnnotationAttributeBase(java.lang.Class annotationType)
		{
			type = annotationType;
		}

		// definition: { (byte)'@', "Ltype;", name1, value1, name2, value2, ... }
		protected void setDefinition(object[] definition)
		{
			if (definition == null)
			{
				return;
			}
			for (int i = 2; i + 1 < definition.Length; i += 2)
			{
				values[(string)definition[i]] = Decode(definition[i + 1]);
			}
		}

		private static object Decode(object value)
		{
			if (value is object[] arr && arr.Length > 0 && arr[0] is byte tag)
			{
				if (tag == (byte)'[')
				{
					object[] items = new object[arr.Length - 1];
					for (int i = 1; i < arr.Length; i++)
					{
						items[i - 1] = Decode(arr[i]);
					}
					return items;
				}
				// An enum member decodes to its constant's name string, taken from the definition,
				// not to an enum object. So getValue gives a string here, where a Java
				// annotation's enum member gives the enum constant.
				if (tag == (byte)'e' && arr.Length >= 3)
				{
					// enum constant: { 'e', "Ltype;", "NAME" }
					return arr[2];
				}
			}
			return value;
		}

		protected object getValue(string name)
		{
			if (values.TryGetValue(name, out object value))
			{
				return value;
			}
			return DefaultOf(name);
		}

		private object DefaultOf(string name)
		{
			if (type != null)
			{
				global::System.Reflection.MethodInfo m = type.getType().GetMethod(name, Type.EmptyTypes);
				if (m != null)
				{
					object[] attrs = m.GetCustomAttributes(typeof(IKVM.Attributes.AnnotationDefaultAttribute), false);
					if (attrs.Length > 0)
					{
						return ((IKVM.Attributes.AnnotationDefaultAttribute)attrs[0]).Value;
					}
				}
			}
			return null;
		}

		protected void setValue(string name, object value)
		{
			values[name] = value;
		}

		protected byte getByteValue(string name) => Convert.ToByte(getValue(name));

		protected short getShortValue(string name) => Convert.ToInt16(getValue(name));

		protected char getCharValue(string name) => Convert.ToChar(getValue(name));

		protected int getIntValue(string name) => Convert.ToInt32(getValue(name));

		protected long getLongValue(string name) => Convert.ToInt64(getValue(name));

		protected float getFloatValue(string name) => Convert.ToSingle(getValue(name));

		protected double getDoubleValue(string name) => Convert.ToDouble(getValue(name));

		protected bool getBooleanValue(string name) => Convert.ToBoolean(getValue(name));

		public java.lang.Class annotationType()
		{
			return type;
		}

		public bool equals(object o)
		{
			if (!(o is AnnotationAttributeBase other) || other.type != type || other.values.Count != values.Count)
			{
				return false;
			}
			foreach (KeyValuePair<string, object> kv in values)
			{
				if (!other.values.TryGetValue(kv.Key, out object v) || !java.lang.Object.instancehelper_equals(kv.Value, v))
				{
					return false;
				}
			}
			return true;
		}

		public int hashCode()
		{
			int h = 0;
			foreach (KeyValuePair<string, object> kv in values)
			{
				h += (127 * java.lang.String.instancehelper_hashCode(kv.Key)) ^ (kv.Value == null ? 0 : java.lang.Object.instancehelper_hashCode(kv.Value));
			}
			return h;
		}

		public string toString()
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder("@");
			sb.Append(type == null ? GetType().Name : type.getName()).Append('(');
			bool first = true;
			foreach (KeyValuePair<string, object> kv in values)
			{
				if (!first)
				{
					sb.Append(", ");
				}
				first = false;
				sb.Append(kv.Key).Append('=').Append(java.lang.String.valueOf(kv.Value));
			}
			return sb.Append(')').ToString();
		}
	}
}
