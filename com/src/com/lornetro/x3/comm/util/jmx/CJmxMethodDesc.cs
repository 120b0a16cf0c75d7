/*
 * Describes one reflected method for JMX code generation. The Method constructor records the name
 * and modifiers. It lists the parameter types, derives the return type and a default error value,
 * and notes whether a throws clause exists. Parameter and return type names are reported to the
 * owning CJmxClassDesc through addDepend. getListParam and getSignature then turn the recorded
 * parameters into argument lists named aParam0, aParam1 and so on.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.lang;
using java.lang;
using java.lang.reflect;
using java.util;

namespace com.lornetro.x3.comm.util.jmx
{
	public class CJmxMethodDesc : java.lang.Object
	{
		internal bool pConstructor;

		internal string pMethodName;

		internal int pModifier;

		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		internal List pListParam;

		internal string pReturnType;

		internal bool pIsThrowable;

		internal bool pIsReturn;

		internal CJmxClassDesc pClassDesc;

		/// <summary>
		/// Holds the default value as source text, or null for a void method.
		/// </summary>
		internal string pErrorValue;

		/// <summary>
		/// All fields are first reset to their empty values, then filled from aMethod.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 134, 131, 235,
			13, 136, 136, 136,
			136, 136, 136, 136,
			136, 104, 104, 111,
			99, 108, 111, 104,
			109, 109, 116, 110,
			11, 100, 108, 108,
			107, 127, 9, 159,
			116, 100, 168, 172,
			106, 109, 109, 172,
			16, 109, 150, 117,
			161, 233, 30, 107,
			97, 127, 7, 227,
			59, 109, 117, 193,
			109, 125, 97, 127,
			2, 125, 121, 159,
			17, 115, 127, 2,
			100, 132, 127, 6,
			117, 119, 173, 132
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CJmxMethodDesc(CJmxClassDesc aClassDesc, Method aMethod)
		{
			this.pConstructor = false;
			this.pMethodName = null;
			this.pModifier = -1;
			this.pListParam = null;
			this.pReturnType = null;
			this.pIsThrowable = false;
			this.pIsReturn = false;
			this.pClassDesc = null;
			this.pErrorValue = null;
			this.pClassDesc = aClassDesc;
			this.pConstructor = false;
			this.pMethodName = aMethod.getName();
			this.pModifier = aMethod.getModifiers();
			this.pListParam = new ArrayList();
			Class[] parameterTypes = aMethod.getParameterTypes();
			int count = parameterTypes.Length;
			int idx = 0;
			for (;;)
			{
				if (idx >= count)
				{
					break;
				}
				Class paramClass = parameterTypes[idx];
				// Arrays use the canonical name, so an int array becomes "int[]" rather than "[I".
				// Other types use getName, such as "java.lang.String".
				this.pListParam.add(paramClass.isArray() ? paramClass.getCanonicalName() : paramClass.getName());
				// This passes getName, so an array parameter reports a name like
				// "[Ljava.lang.String;", which addDepend skips because it does not start with "C".
				this.pClassDesc.addDepend(paramClass.getName());
				idx++;
			}
			// For a void method getReturnType is void.class, not null, so it is excluded here
			// and pReturnType stays null.
			if (aMethod.getReturnType() != null && !java.lang.String.instancehelper_equals(aMethod.getReturnType().getName(), "void"))
			{
				this.pReturnType = aMethod.getReturnType().getSimpleName();
				this.pClassDesc.addDepend(aMethod.getReturnType().getCanonicalName());
				this.pIsReturn = true;
				// Reference types get "null" and boolean gets "false". Every other primitive,
				// including int and char, gets "1".
				if (!aMethod.getReturnType().isPrimitive())
				{
					this.pErrorValue = "null";
				}
				else if (java.lang.String.instancehelper_equalsIgnoreCase(aMethod.getReturnType().getSimpleName(), "int"))
				{
					this.pErrorValue = "1";
				}
				else if (java.lang.String.instancehelper_equalsIgnoreCase(aMethod.getReturnType().getSimpleName(), "boolean"))
				{
					this.pErrorValue = "false";
				}
				else if (java.lang.String.instancehelper_equalsIgnoreCase(aMethod.getReturnType().getSimpleName(), "char"))
				{
					this.pErrorValue = "1";
				}
				else
				{
					this.pErrorValue = "1";
				}
			}
			java.lang.reflect.Type[] genericExceptionTypes = aMethod.getGenericExceptionTypes();
			// Any declared throws clause, checked or unchecked, sets the flag.
			if (genericExceptionTypes.Length != 0)
			{
				this.pIsThrowable = true;
			}
		}

		[LineNumberTable(74)]
		public virtual string getErrorValue()
		{
			return this.pErrorValue;
		}

		/// <summary>
		/// Only pConstructor becomes true. The argument is not read, so the name, return type and
		/// pListParam stay null.
		/// </summary>
		[Signature("(Ljava/lang/reflect/Constructor<*>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 123, 98, 233,
			4, 136, 136, 136,
			136, 136, 136, 136,
			136, 232, 109, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CJmxMethodDesc(Constructor aMethod)
		{
			this.pConstructor = false;
			this.pMethodName = null;
			this.pModifier = -1;
			this.pListParam = null;
			this.pReturnType = null;
			this.pIsThrowable = false;
			this.pIsReturn = false;
			this.pClassDesc = null;
			this.pErrorValue = null;
			this.pConstructor = true;
		}

		[LineNumberTable(83)]
		public virtual bool isThrowable()
		{
			return this.pIsThrowable;
		}

		[LineNumberTable(87)]
		public virtual string getName()
		{
			return this.pMethodName;
		}

		[LineNumberTable(91)]
		public virtual bool isReturn()
		{
			return this.pIsReturn;
		}

		/// <summary>
		/// Example: three parameters produce "aParam0,aParam1,aParam2", and no parameters produce
		/// an empty string.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 119, 194, 108,
			145, 100, 141, 255,
			3, 59, 231, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getListParam()
		{
			StringBuffer stringBuffer = new StringBuffer("");
			int paramIdx = 0;
			while (paramIdx < this.pListParam.size())
			{
				if (paramIdx != 0)
				{
					stringBuffer.append(",");
				}
				stringBuffer.append(new StringBuilder().append("aParam").append(paramIdx).toString());
				paramIdx++;
			}
			return stringBuffer.toString();
		}

		/// <summary>
		/// Always begins with "public", whatever pModifier holds. The return type is the simple
		/// name, or "void" when none was recorded. Example: "public String find (java.lang.String
		/// aParam0,int aParam1)".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 194, 204,
			173, 109, 105, 144,
			237, 69, 109, 174,
			109, 99, 127, 2,
			100, 138, 127, 9,
			101, 99, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSignature()
		{
			StringBuffer stringBuffer = new StringBuffer("");
			stringBuffer.append("public");
			stringBuffer.append(" ");
			if (this.pReturnType != null)
			{
				stringBuffer.append(this.pReturnType);
			}
			else
			{
				stringBuffer.append("void");
			}
			stringBuffer.append(" ");
			stringBuffer.append(this.pMethodName);
			stringBuffer.append(" (");
			int paramIdx = 0;
			Iterator iterator = this.pListParam.iterator();
			while (iterator.hasNext())
			{
				string paramType = (string)iterator.next();
				if (paramIdx != 0)
				{
					stringBuffer.append(',');
				}
				// Types appear as full binary names (canonical names for arrays), for example
				// "java.lang.String aParam0,int aParam1".
				stringBuffer.append(new StringBuilder().append(paramType).append(" aParam").append(paramIdx).toString());
				paramIdx++;
			}
			stringBuffer.append(")");
			return stringBuffer.toString();
		}
	}
}
