/*
 * Builds a JMX description of one Java class. The constructor registers the description with the
 * MBean server and then derives naming strings from the class's simple name and package. It then
 * calls init, which wraps each declared method carrying the JmxGenerate annotation in a
 * CJmxMethodDesc. Each CJmxMethodDesc calls back into addDepend with its parameter and return type
 * names, so pDepend must already exist before init runs. The result is a list of method
 * descriptions plus a deduplicated list of dependency names.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.util;
using com.lornetro.util.jmx;
using ikvm.@internal;
using ikvm.lang;
using java.lang;
using java.lang.reflect;
using java.util;

namespace com.lornetro.x3.comm.util.jmx
{
	public class CJmxClassDesc : CObject
	{
		/// <summary>
		/// Filled by init in the order reflection returns the methods.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/lornetro/x3/comm/util/jmx/CJmxMethodDesc;>;")]
		private List pMethod;

		private string pClassName;

		private string pClassMBEan;

		private string pInterfaceMBean;

		[Signature("Ljava/lang/Class<*>;")]
		private Class pClass;

		private string pPackageName;

		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List pDepend;

		/// <summary>
		/// getDeclaredMethods returns methods declared on this class at any access level, but not
		/// inherited ones, and in no guaranteed order. Each call appends to pMethod, so calling
		/// init a second time adds duplicate descriptions.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 114, 162, 127,
			0, 115, 102, 244,
			53, 231, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void init()
		{
			Method[] declaredMethods = this.pClass.getDeclaredMethods(CJmxClassDesc.getCallerId());
			int count = declaredMethods.Length;
			int idx = 0;
			while (true)
			{
				if (idx >= count)
				{
					break;
				}
				Method method = declaredMethods[idx];
				JmxGenerate jmxGenerate = (JmxGenerate)method.getAnnotation(ClassLiteral<JmxGenerate>.Value);
				if (jmxGenerate != null)
				{
					this.pMethod.add(new CJmxMethodDesc(this, method));
				}
				idx++;
			}
		}

		[Signature("()Ljava/util/List<Lcom/lornetro/x3/comm/util/jmx/CJmxMethodDesc;>;")]
		[LineNumberTable(23)]
		public virtual List getMethod()
		{
			return this.pMethod;
		}

		[Signature("(Ljava/util/List<Lcom/lornetro/x3/comm/util/jmx/CJmxMethodDesc;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 136, 194, 104
		})]
		public virtual void setMethod(List method)
		{
			this.pMethod = method;
		}

		/// <summary>
		/// Returns the same field as getClassName.
		/// </summary>
		[LineNumberTable(35)]
		public virtual string getObjectClassName()
		{
			return this.pClassName;
		}

		[LineNumberTable(39)]
		public virtual string getClassName()
		{
			return this.pClassName;
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 194, 104
		})]
		public virtual void setClassName(string className)
		{
			this.pClassName = className;
		}

		[LineNumberTable(47)]
		public virtual string getClassMBean()
		{
			return this.pClassMBEan;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 194, 104
		})]
		public virtual void setClassMBEan(string classMBEan)
		{
			this.pClassMBEan = classMBEan;
		}

		[LineNumberTable(55)]
		public virtual string getInterfaceMBean()
		{
			return this.pInterfaceMBean;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 194, 104
		})]
		public virtual void setInterfaceMBean(string interfaceMBean)
		{
			this.pInterfaceMBean = interfaceMBean;
		}

		[LineNumberTable(63)]
		public virtual string getPackageName()
		{
			return this.pPackageName;
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 194, 104
		})]
		public virtual void setPackageName(string packageName)
		{
			this.pPackageName = packageName;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(71)]
		public virtual List getDepend()
		{
			return this.pDepend;
		}

		/// <summary>
		/// Replaces the list that addDepend checks and appends to.
		/// </summary>
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 124, 194, 104
		})]
		public virtual void setDepPackages(List depPackages)
		{
			this.pDepend = depPackages;
		}

		/// <summary>
		/// The order of steps matters. pMethod and pDepend are created before init because building
		/// each CJmxMethodDesc appends to one list and calls addDepend on the other.
		/// </summary>
		[Signature("(Ljava/lang/Class<*>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 233,
			159, 179, 232, 123,
			168, 168, 136, 168,
			168, 232, 69, 108,
			108, 104, 114, 127,
			7, 127, 7, 119,
			108, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CJmxClassDesc(Class aClass)
		{
			this.pMethod = null;
			this.pClassName = null;
			this.pClassMBEan = null;
			this.pInterfaceMBean = null;
			this.pClass = null;
			this.pPackageName = null;
			this.pDepend = null;
			// Registration happens while every field is still null. Anything read from this object
			// during addMBean sees those nulls.
			CMBeanLoader.getMBeanServer().addMBean(this);
			this.pMethod = new ArrayList();
			this.pClass = aClass;
			this.pClassName = this.pClass.getSimpleName();
			// The MBean name is PREFIXNAME followed by the simple class name, and the interface
			// name adds SUFFIXENAME to that.
			this.pClassMBEan = new StringBuilder().append(CJmxConstante.PREFIXNAME).append(this.pClassName).toString();
			this.pInterfaceMBean = new StringBuilder().append(this.pClassMBEan).append(CJmxConstante.SUFFIXENAME).toString();
			this.pPackageName = this.pClass.getPackage().getName();
			this.pDepend = new ArrayList();
			this.init();
		}

		/// <summary>
		/// Keeps only names starting with an uppercase "C" that are not yet listed. The test is
		/// case-sensitive on the whole string: "CFoo" is added, but "com.x.CFoo" and
		/// "java.lang.String" are not.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 111, 98, 110,
			111, 174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addDepend(string aPackageName)
		{
			if (java.lang.String.instancehelper_startsWith(aPackageName, "C") && !this.pDepend.contains(aPackageName))
			{
				this.pDepend.add(aPackageName);
			}
		}

		/// <summary>
		/// Creates one CallerIdImpl on first use and caches it. It is passed to getDeclaredMethods
		/// as the caller identity.
		/// </summary>
		[HideFromJava]
		internal static CallerID getCallerId()
		{
			return (CJmxClassDesc.sCallerId == null) ? (CJmxClassDesc.sCallerId = new CJmxClassDesc.CallerIdImpl()) : CJmxClassDesc.sCallerId;
		}

		private static CallerID sCallerId;

		private sealed class CallerIdImpl : CallerID
		{
			[HideFromJava]
			internal CallerIdImpl()
			{
			}
		}
	}
}
