/*
 * Fills an existing result object from a list of CStructParam values by using reflection to match
 * each value's parameter number to an annotated method of the object's class. unSerialize reads
 * the class's X3Spgm annotation and sends each value to one of two resolvers. The version 2 path
 * builds, once per unSerialize call, a map from flat parameter numbers to methods, walking nested
 * X3ParamObject getters and counting their annotated getters. The other path searches the class
 * for each value and uses the annotation's own paramNum as an offset into nested objects. Both
 * paths pass the chosen target object, method and annotation to the CXSerialiserHandlerSpgm
 * handler.
 */
using evtarix.x3.xml.serializer.ann.spgm;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace evtarix.x3.xml.serializer
{
	[Signature("Lcom/lornetro/util/xml/serialiser/CXSerialiserXmlTo<Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;>;")]
	public class CXSerialiserSpgmDefault : com.lornetro.util.xml.serialiser.CXSerialiserXmlTo
	{
		/// <summary>
		/// One resolved match: the method to apply, the object it applies to and, for collection
		/// children, the element class used to pick or create a list element.
		/// </summary>
		internal class SerialiserMethod : java.lang.Object
		{
			/// <summary>
			/// Set only by getMethodSux2. When the caller object is a List whose own class differs
			/// from this class, unSerializedExec applies the method to a list element instead of
			/// the list.
			/// </summary>
			[Signature("Ljava/lang/Class<*>;")]
			internal java.lang.Class classToUnSerialised;

			internal java.lang.reflect.Method method;

			/// <summary>
			/// True only when getMethod matched through an X3ParamObject getter, which makes
			/// unSerializeOld target the nested caller object instead of the top-level result
			/// object.
			/// </summary>
			internal bool objectParam;

			/// <summary>
			/// The instance the handler writes into; it may be a nested child object or, for
			/// collection children, the List that holds them.
			/// </summary>
			internal object ObjectToUnSerialised;

			internal int pivotParamNum;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal CXSerialiserSpgmDefault owner;

			[LineNumberTable(new byte[]
			{
				159,
				125,
				161,
				67,
				104
			})]
			public virtual void setObjectParam(bool objectParam)
			{
				this.objectParam = objectParam;
			}

			[LineNumberTable(new byte[]
			{
				159,
				128,
				162,
				104
			})]
			public virtual void setCallerClass(object aCallerObject)
			{
				// Stores the instance itself, despite the method's name.
				this.ObjectToUnSerialised = aCallerObject;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				134,
				130,
				240,
				58,
				200,
				200
			})]
			public SerialiserMethod(CXSerialiserSpgmDefault owner)
			{
				// Entries start as plain, top-level matches, and getMethod changes this only for
				// nested objects.
				this.owner = owner;
				this.objectParam = false;
				this.pivotParamNum = 0;
			}

			[LineNumberTable(new byte[]
			{
				159,
				126,
				162,
				104
			})]
			public virtual void setMethod(java.lang.reflect.Method method)
			{
				this.method = method;
			}

			[Signature("(Ljava/lang/Class<*>;)V")]
			[LineNumberTable(new byte[]
			{
				159,
				127,
				162,
				104
			})]
			public virtual void setClassToUnSerialised(java.lang.Class classToUnSerialised)
			{
				this.classToUnSerialised = classToUnSerialised;
			}

			[LineNumberTable((ushort)39)]
			public virtual object getCallerObject()
			{
				return this.ObjectToUnSerialised;
			}

			[LineNumberTable((ushort)47)]
			public virtual java.lang.reflect.Method getMethod()
			{
				return this.method;
			}

			[Signature("()Ljava/lang/Class<*>;")]
			[LineNumberTable((ushort)43)]
			public virtual java.lang.Class getClassToUnSerialised()
			{
				return this.classToUnSerialised;
			}

			[LineNumberTable((ushort)55)]
			public virtual bool isObjectParam()
			{
				return this.objectParam;
			}

			[LineNumberTable((ushort)51)]
			public virtual int getPivotParamNum()
			{
				return this.pivotParamNum;
			}

			[LineNumberTable(new byte[]
			{
				159,
				124,
				162,
				104
			})]
			public virtual void setPivotParamNum(int pivotParamNum)
			{
				this.pivotParamNum = pivotParamNum;
			}
		}

		/// <summary>
		/// Returned by getHandler, whose callers cast it to CXSerialiserHandlerSpgm, so it must be
		/// of that type for unserialising to work.
		/// </summary>
		[Signature("Lcom/lornetro/util/xml/serialiser/IXSerialiserHandlerXml<Lcom/lornetro/x3/comm/protocol/CStructParam;>;")]
		internal com.lornetro.util.xml.serialiser.IXSerialiserHandlerXml pHandler;

		/// <summary>
		/// Name prefixes that pick methods: get or is prefixes mark getters that are counted and
		/// walked, and the set prefix marks setters that receive X3Param values.
		/// </summary>
		internal string prefMethodget;

		internal string prefMethodis;

		internal string prefMethodset;

		/// <summary>
		/// Cache for the version 2 path, keyed by flat parameter number in ascending order.
		/// unSerialize replaces it with an empty map and clears it again, so a cache never outlives
		/// one result object.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/Integer;Lcom/sage/x3/xml/serializer/CXSerialiserSpgmDefault$SerialiserMethod;>;")]
		private java.util.Map serialmethodMap;

		[SpecialName]
		private static ikvm.@internal.CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void qt()
		{
		}

		/// <summary>
		/// Factory that returns a CXSerialiserSpgmBasic, which the return type requires to derive
		/// from this class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			135
		})]
		public static CXSerialiserSpgmDefault newSerialize()
		{
			return new CXSerialiserSpgmBasic();
		}

		/// <summary>
		/// Mutates and returns the same aResultObj. When its class has no X3Spgm annotation, the
		/// list is ignored and the object comes back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;Ljava/lang/Object;)Ljava/lang/Object;")]
		[LineNumberTable(new byte[]
		{
			159,
			7,
			130,
			104,
			114,
			108,
			103,
			111,
			125,
			100,
			147,
			145,
			131,
			108
		})]
		public virtual object unSerialize(java.util.ArrayList aReadElt, object aResultObj)
		{
			java.lang.Class resultClass = java.lang.Object.instancehelper_getClass(aResultObj);
			X3Spgm x3Spgm = (X3Spgm)resultClass.getAnnotation(ikvm.@internal.ClassLiteral<X3Spgm>.Value);
			// A fresh empty map is needed because unSerializeSux2 treats size zero as "not built
			// yet" and would otherwise reuse methods resolved for another object.
			this.serialmethodMap = new java.util.TreeMap();
			if (x3Spgm != null)
			{
				// Version 2 selects the cached, flat-numbered resolver, and any other version uses
				// the per-value search in unSerializeOld.
				bool isVersion2 = x3Spgm.version() == 2;
				java.util.Iterator iterator = aReadElt.iterator();
				while (iterator.hasNext())
				{
					com.lornetro.x3.comm.protocol.CStructParam cStructParam = (com.lornetro.x3.comm.protocol.CStructParam)iterator.next();
					if (isVersion2)
					{
						this.unSerializeSux2(cStructParam, cStructParam.getParamNum(), aResultObj);
					}
					else
					{
						this.unSerializeOld(cStructParam, cStructParam.getParamNum(), aResultObj);
					}
				}
			}
			// Emptying the map makes the next unSerialize call rebuild it for its own object.
			this.serialmethodMap.clear();
			return aResultObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			248,
			130,
			99,
			163,
			100,
			45,
			167,
			103,
			143,
			108,
			104,
			103,
			110,
			117,
			110,
			117,
			110,
			147,
			241,
			69,
			105,
			104,
			103,
			110,
			117,
			110,
			117,
			110,
			147,
			207
		})]
		public virtual void unSerializeOld(com.lornetro.x3.comm.protocol.CStructParam aParamX3, int paramNum, object aResultObject)
		{
			int aParamNum = paramNum;
			java.lang.reflect.Method method = null;
			// Resolves the method with getMethod, which never returns null, so the checks below
			// only ask whether it wrapped a method; a value with no match is skipped.
			CXSerialiserSpgmDefault.SerialiserMethod serialiserMethod = this.getMethod(aParamNum, aParamX3.getParamPoste(), java.lang.Object.instancehelper_getClass(aResultObject), aResultObject);
			java.util.ArrayList annotations = new java.util.ArrayList();
			// The handler is cast to the concrete type, so a handler of another type fails here
			// with a cast exception.
			CXSerialiserHandlerSpgm handler = (CXSerialiserHandlerSpgm)this.getHandler(null);
			if (!serialiserMethod.isObjectParam())
			{
				method = serialiserMethod.getMethod();
				if (method != null)
				{
					// Only one annotation is passed on, chosen in the order X3Param, then
					// X3ParamCollection, then X3ParamObject.
					if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value) != null)
					{
						annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value));
					}
					else
					{
						if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value) != null)
						{
							annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value));
						}
						else
						{
							if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
							{
								annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value));
							}
						}
					}
					handler.unSerialize(aResultObject, method, aParamX3, annotations);
				}
			}
			else
			{
				// For a nested match the handler writes into the child object that getMethod found
				// or created, not into aResultObject.
				object callerObject = serialiserMethod.getCallerObject();
				method = serialiserMethod.getMethod();
				if (method != null)
				{
					if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value) != null)
					{
						annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value));
					}
					else
					{
						if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value) != null)
						{
							annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value));
						}
						else
						{
							if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
							{
								annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value));
							}
						}
					}
					handler.unSerialize(callerObject, method, aParamX3, annotations);
				}
			}
		}

		/// <summary>
		/// A Method qualifies as a setter by name alone in practice, because reflection reports
		/// void as a class and the return type is never null for a real method.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			21,
			66,
			105,
			104,
			106,
			55,
			162
		})]
		public virtual bool mustUnSerialised(object aObject)
		{
			bool result;
			if (aObject is java.lang.reflect.Method)
			{
				java.lang.reflect.Method method = (java.lang.reflect.Method)aObject;
				result = (method.getReturnType() != null && java.lang.String.instancehelper_startsWith(method.getName(), this.prefMethodset));
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// The same name test with the get prefix; getMethod uses it for both X3ParamCollection and
		/// X3ParamObject getters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			19,
			130,
			105,
			104,
			106,
			55,
			162
		})]
		public virtual bool mustUnSerialisedCollection(object aObject)
		{
			bool result;
			if (aObject is java.lang.reflect.Method)
			{
				java.lang.reflect.Method method = (java.lang.reflect.Method)aObject;
				result = (method.getReturnType() != null && java.lang.String.instancehelper_startsWith(method.getName(), this.prefMethodget));
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Counts how many flat parameter slots a class takes. Each get or is method with X3Param
		/// or X3ParamCollection counts once, and each X3ParamObject method adds the count of its
		/// return type or collection element type, recursively. Example: getA with X3Param plus
		/// getB with X3ParamObject returning a class with two annotated getters gives 1 + 2 = 3,
		/// while a setA with X3Param adds nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Class<*>;)I")]
		[LineNumberTable(new byte[]
		{
			159,
			15,
			130,
			109,
			99,
			119,
			118,
			107,
			104,
			106,
			114,
			116,
			100,
			106,
			106,
			106,
			104,
			104,
			103,
			106,
			170,
			99,
			138,
			236,
			43,
			236,
			88
		})]
		private int nbParamAnnotated(java.lang.Class aClass)
		{
			java.lang.reflect.Method[] methods = aClass.getMethods(CXSerialiserSpgmDefault.getCallerId());
			int count = 0;
			for (int i = 0; i < methods.Length; i++)
			{
				java.lang.reflect.Method method = methods[i];
				// The continue ensures a getter that also carries X3ParamObject is not counted a
				// second time.
				if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value) != null || method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value) != null)
				{
					if (this.mustSerialised(method))
					{
						count++;
						continue;
					}
				}
				if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
				{
					X3ParamObject x3ParamObject = (X3ParamObject)method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value);
					java.lang.Class paramClass = null;
					// For a collection the counted class is the first generic type argument, for
					// example the element type of a List of child objects.
					if (x3ParamObject.isCollection())
					{
						java.lang.reflect.Type genericReturnType = method.getGenericReturnType();
						if (genericReturnType is java.lang.reflect.ParameterizedType)
						{
							java.lang.reflect.Type[] actualTypeArguments = ((java.lang.reflect.ParameterizedType)genericReturnType).getActualTypeArguments();
							java.lang.reflect.Type type = actualTypeArguments[0];
							if (type is java.lang.Class)
							{
								paramClass = (java.lang.Class)type;
							}
						}
					}
					else
					{
						paramClass = method.getReturnType();
					}
					// Recursion ends at classes with no X3ParamObject getters.
					count += this.nbParamAnnotated(paramClass);
				}
			}
			return count;
		}

		/// <summary>
		/// Searches the class's public methods in array order for the first one tied to aParamNum.
		/// A setter with X3Param or a getter with X3ParamCollection must match paramNum exactly. A
		/// getter with X3ParamObject claims a range that starts at its paramNum and spans its
		/// class's count, and the search recurses into a child object with the number made relative
		/// to that start.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(IILjava/lang/Class<*>;Ljava/lang/Object;)Lcom/sage/x3/xml/serializer/CXSerialiserSpgmDefault$SerialiserMethod;")]
		[LineNumberTable(new byte[]
		{
			159,
			111,
			98,
			109,
			99,
			99,
			99,
			115,
			102,
			112,
			104,
			115,
			107,
			131,
			117,
			104,
			103,
			109,
			107,
			131,
			120,
			107,
			147,
			100,
			132,
			152,
			137,
			106,
			104,
			136,
			103,
			106,
			106,
			171,
			99,
			105,
			139,
			112,
			207,
			100,
			113,
			107,
			118,
			113,
			105,
			105,
			138,
			111,
			144,
			99,
			175,
			150,
			104,
			105,
			100,
			220,
			3,
			99,
			232,
			159,
			187,
			236,
			160,
			75,
			100,
			104,
			136
		})]
		private CXSerialiserSpgmDefault.SerialiserMethod getMethod(int aParamNum, int numPoste, java.lang.Class aClass, object resultObject)
		{
			java.lang.reflect.Method[] methods = aClass.getMethods(CXSerialiserSpgmDefault.getCallerId());
			bool found = false;
			CXSerialiserSpgmDefault.SerialiserMethod serialiserMethod = null;
			java.lang.reflect.Method method = null;
			int index = 0;
			// The loop stops at the first match, so when several methods claim the same number,
			// reflection's method order decides.
			while (!found && index < methods.Length)
			{
				method = methods[index];
				// A getter that carries X3Param is not a setter and fails this test, so it falls
				// through to the collection and object checks below.
				if (this.mustUnSerialised(method) && method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value) != null)
				{
					X3Param x3Param = (X3Param)method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value);
					if (x3Param.paramNum() == aParamNum)
					{
						found = true;
					}
				}
				else
				{
					if (this.mustUnSerialisedCollection(method) && method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value) != null)
					{
						X3ParamCollection x3ParamCollection = (X3ParamCollection)method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value);
						if (x3ParamCollection.paramNum() == aParamNum)
						{
							found = true;
						}
					}
					else
					{
						if (this.mustUnSerialisedCollection(method) && method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
						{
							X3ParamObject x3ParamObject = (X3ParamObject)method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value);
							int nbParam = 0;
							java.lang.Class paramClass = null;
							if (((X3ParamObject)method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value)).isCollection())
							{
								java.lang.reflect.Type genericReturnType = method.getGenericReturnType();
								if (genericReturnType is java.lang.reflect.ParameterizedType)
								{
									java.lang.reflect.Type[] actualTypeArguments = ((java.lang.reflect.ParameterizedType)genericReturnType).getActualTypeArguments();
									java.lang.reflect.Type type = actualTypeArguments[0];
									if (type is java.lang.Class)
									{
										paramClass = (java.lang.Class)type;
										nbParam = this.nbParamAnnotated(paramClass);
									}
								}
							}
							else
							{
								paramClass = method.getReturnType();
								nbParam = this.nbParamAnnotated(paramClass);
							}
							// Example: paramNum 5 with a child count of 3 covers 5, 6 and 7. A
							// request for 6 recurses with 6 - 5 = 1 into the child.
							if (x3ParamObject.paramNum() <= aParamNum && x3ParamObject.paramNum() + nbParam > aParamNum)
							{
								try
								{
									object paramObject = null;
									if (((X3ParamObject)method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value)).isCollection())
									{
										// numPoste selects the list element. An existing element
										// at that position is reused, and otherwise a new one is
										// created and appended, so values for the same position
										// land in the same element.
										object collection = method.invoke(resultObject, new object[0], CXSerialiserSpgmDefault.getCallerId());
										if (collection is java.util.List && ((java.util.List)collection).size() > numPoste)
										{
											paramObject = ((java.util.List)collection).get(numPoste);
										}
										else
										{
											paramObject = paramClass.newInstance(CXSerialiserSpgmDefault.getCallerId());
											((java.util.List)collection).add(paramObject);
										}
									}
									else
									{
										// A non-collection child is a new instance each time this
										// number is resolved.
										paramObject = paramClass.newInstance(CXSerialiserSpgmDefault.getCallerId());
									}
									// The recursive result is returned as is, marked as nested and
									// bound to paramObject so that unSerializeOld writes into it.
									serialiserMethod = this.getMethod(aParamNum - x3ParamObject.paramNum(), numPoste, paramClass, paramObject);
									serialiserMethod.setObjectParam(true);
									serialiserMethod.setCallerClass(paramObject);
									if (serialiserMethod != null)
									{
										found = true;
									}
								}
								catch (System.Exception ex)
								{
									// Reflection failures are printed and then rethrown to the
									// caller.
									java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
									if (mapped == null)
									{
										throw;
									}
									java.lang.Throwable.instancehelper_printStackTrace(mapped);
									throw;
								}
							}
						}
					}
				}
				index++;
			}
			// When nothing matched, the result wraps no method. Callers therefore never receive
			// null from this method and must check getMethod() instead.
			if (serialiserMethod == null)
			{
				// A plain entry carries the matched setter or collection getter, or null when the
				// loop ended without a match.
				serialiserMethod = new CXSerialiserSpgmDefault.SerialiserMethod(this);
				serialiserMethod.setMethod(found ? method : null);
			}
			return serialiserMethod;
		}

		/// <summary>
		/// Returns the first method in array order whose X3Param, X3ParamCollection or
		/// X3ParamObject paramNum equals indexMethodWant, or null. X3Param counts only on methods
		/// with the set prefix, while the other two annotations count on any method name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			89,
			130,
			99,
			113,
			133,
			116,
			117,
			110,
			110,
			121,
			110,
			115,
			227,
			54,
			234,
			77
		})]
		private java.lang.reflect.Method getMethodFromIndex(int indexMethodWant, java.lang.reflect.Method[] method, bool isSetter)
		{
			java.lang.reflect.Method found = null;
			int index = 0;
			while (index < method.Length && found == null)
			{
				java.lang.reflect.Method candidate = method[index];
				// Because X3Param requires a setter here while nbParamAnnotated counts getters, a
				// class needs both, with the same paramNum, for its flat numbering to line up.
				if ((candidate.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value) != null && ((X3Param)candidate.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value)).paramNum() == indexMethodWant && this.mustUnSerialised(candidate)) || (candidate.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value) != null && ((X3ParamCollection)candidate.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value)).paramNum() == indexMethodWant) || (candidate.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null && ((X3ParamObject)candidate.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value)).paramNum() == indexMethodWant))
				{
					found = candidate;
				}
				index++;
			}
			return found;
		}

		/// <summary>
		/// Resolves one flat parameter number on each call. It walks paramNum indices 0, 1, 2 and
		/// so on, keeps a running slot counter and descends into X3ParamObject children whose slot
		/// range contains the number. It returns null when nothing matches, and it never sets an
		/// element class, so unSerializedExec does no list lookup for its results.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(ILjava/lang/Class<*>;Ljava/lang/Object;)Lcom/sage/x3/xml/serializer/CXSerialiserSpgmDefault$SerialiserMethod;")]
		[LineNumberTable(new byte[]
		{
			159,
			83,
			66,
			109,
			99,
			103,
			107,
			110,
			104,
			104,
			109,
			142,
			104,
			104,
			141,
			142,
			148,
			100,
			39,
			255,
			1,
			69,
			227,
			61,
			131,
			168,
			163,
			100,
			100,
			100,
			118,
			141,
			101,
			100,
			198,
			111,
			101,
			104,
			168,
			104,
			100,
			106,
			145,
			143,
			134,
			104,
			104,
			169,
			191,
			62,
			135,
			151,
			104,
			109,
			100,
			100,
			106,
			106,
			106,
			104,
			136,
			103,
			106,
			170,
			99,
			138,
			107,
			115,
			63,
			45,
			198,
			244,
			69,
			106,
			106,
			141,
			144,
			99,
			111,
			255,
			10,
			69,
			3,
			99,
			168,
			238,
			159,
			177,
			236,
			160,
			82
		})]
		private CXSerialiserSpgmDefault.SerialiserMethod getMethodSux(int aParamNum, java.lang.Class aClass, object resultObject)
		{
			java.lang.reflect.Method[] methods = aClass.getMethods(CXSerialiserSpgmDefault.getCallerId());
			CXSerialiserSpgmDefault.SerialiserMethod serialiserMethod = null;
			// Number zero is handled apart: the method with paramNum 0 is used directly, or, if it
			// is an object getter, the search restarts at 0 inside the object that getter returns.
			if (aParamNum == 0)
			{
				java.lang.reflect.Method methodFromIndex = this.getMethodFromIndex(aParamNum, methods, true);
				if (methodFromIndex.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value) != null)
				{
					serialiserMethod = new CXSerialiserSpgmDefault.SerialiserMethod(this);
					serialiserMethod.setCallerClass(resultObject);
					serialiserMethod.setMethod(methodFromIndex);
				}
				else
				{
					if (methodFromIndex.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value) != null)
					{
						serialiserMethod = new CXSerialiserSpgmDefault.SerialiserMethod(this);
						serialiserMethod.setCallerClass(resultObject);
						serialiserMethod.setMethod(methodFromIndex);
					}
					else
					{
						if (methodFromIndex.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
						{
							try
							{
								object childObject = methodFromIndex.invoke(resultObject, new object[0], CXSerialiserSpgmDefault.getCallerId());
								serialiserMethod = this.getMethodSux(aParamNum, methodFromIndex.getReturnType(), childObject);
							}
							catch (System.Exception ex)
							{
								java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
								if (mapped == null)
								{
									throw;
								}
								// This failure is printed but not rethrown, so the method returns
								// null and the value is skipped.
								java.lang.Throwable.instancehelper_printStackTrace(mapped);
							}
						}
					}
				}
				return serialiserMethod;
			}
			// The walk stops at the first missing index, so parameter numbers declared after a gap
			// are never reached.
			bool searching = true;
			int current = 0;
			int index = 0;
			while (index <= aParamNum && serialiserMethod == null && searching)
			{
				java.lang.reflect.Method method = this.getMethodFromIndex(index, methods, true);
				if (method == null)
				{
					searching = false;
				}
				else
				{
					java.lang.annotation.Annotation annotation = method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value);
					if (annotation == null)
					{
						annotation = method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value);
					}
					if (annotation != null)
					{
						string paramId = null;
						if (annotation is X3Param)
						{
							paramId = ((X3Param)annotation).id();
						}
						else
						{
							paramId = ((X3ParamCollection)annotation).id();
						}
						// Each leaf takes exactly one slot, and a match happens only when the
						// running counter equals the requested number.
						if (current == aParamNum)
						{
							serialiserMethod = new CXSerialiserSpgmDefault.SerialiserMethod(this);
							serialiserMethod.setCallerClass(resultObject);
							serialiserMethod.setMethod(method);
						}
						this.trace(new java.lang.StringBuilder().append("unserialized param = ").append(paramId).append(" [nb Param = ").append(1).append(" search = ").append(aParamNum).append(" current = ").append(current).append("]").toString());
						current++;
					}
					else
					{
						if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
						{
							X3ParamObject x3ParamObject = (X3ParamObject)method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value);
							int nbParam = 0;
							java.lang.Class paramClass = null;
							if (x3ParamObject.isCollection())
							{
								java.lang.reflect.Type genericReturnType = method.getGenericReturnType();
								if (genericReturnType is java.lang.reflect.ParameterizedType)
								{
									java.lang.reflect.Type[] actualTypeArguments = ((java.lang.reflect.ParameterizedType)genericReturnType).getActualTypeArguments();
									java.lang.reflect.Type type = actualTypeArguments[0];
									if (type is java.lang.Class)
									{
										paramClass = (java.lang.Class)type;
									}
								}
							}
							else
							{
								paramClass = method.getReturnType();
							}
							nbParam = this.nbParamAnnotated(paramClass);
							this.trace(new java.lang.StringBuilder().append("unserialized object: ").append(paramClass.getSimpleName()).append(" [nb Param = ").append(nbParam).append(" search = ").append(aParamNum).append(" current = ").append(current).append("]").toString());
							// Example: slot 0 is a leaf and index 1 is an object with a count of
							// 3, covering slots 1 to 3. A request for 2 recurses with 2 - 1 = 1
							// into that object.
							if (aParamNum >= current && aParamNum < current + nbParam)
							{
								try
								{
									if (!x3ParamObject.isCollection())
									{
										object childObject = method.invoke(resultObject, new object[0], CXSerialiserSpgmDefault.getCallerId());
										serialiserMethod = this.getMethodSux(aParamNum - current, paramClass, childObject);
									}
									else
									{
										// For a collection a new element instance is resolved, not
										// attached to any list, because getMethodSux sets no
										// element class for unSerializedExec to use.
										object newObject = paramClass.newInstance(CXSerialiserSpgmDefault.getCallerId());
										serialiserMethod = this.getMethodSux(aParamNum - current, paramClass, newObject);
									}
								}
								catch (System.Exception ex)
								{
									java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
									if (mapped == null)
									{
										throw;
									}
									java.lang.Throwable.instancehelper_printStackTrace(mapped);
									throw;
								}
							}
							// The counter advances past the whole child range whether or not the
							// search descended into it.
							current += this.nbParamAnnotated(paramClass);
						}
					}
				}
				index++;
			}
			return serialiserMethod;
		}

		/// <summary>
		/// Builds the whole version 2 map in one pass, with entries keyed from first upward.
		/// Example: paramNum 0 a setter, paramNum 1 an object getter whose class counts 2, and
		/// paramNum 2 a setter give keys 0, then 1 and 2 from the child, then 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(ILjava/lang/Class<*>;Ljava/lang/Object;)Ljava/util/Map<Ljava/lang/Integer;Lcom/sage/x3/xml/serializer/CXSerialiserSpgmDefault$SerialiserMethod;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			52,
			66,
			109,
			99,
			103,
			99,
			100,
			147,
			173,
			101,
			99,
			198,
			111,
			101,
			104,
			168,
			136,
			100,
			106,
			145,
			175,
			104,
			104,
			105,
			104,
			112,
			159,
			46,
			135,
			151,
			104,
			109,
			100,
			100,
			106,
			106,
			106,
			104,
			136,
			103,
			106,
			170,
			99,
			138,
			107,
			255,
			52,
			72,
			118,
			255,
			13,
			75,
			3,
			99,
			136,
			238,
			159,
			179,
			236,
			160,
			81
		})]
		private java.util.Map getMethodSux2(int first, java.lang.Class aClass, object resultObject)
		{
			java.lang.reflect.Method[] methods = aClass.getMethods(CXSerialiserSpgmDefault.getCallerId());
			CXSerialiserSpgmDefault.SerialiserMethod serialiserMethod = null;
			java.util.TreeMap treeMap = new java.util.TreeMap();
			bool searching = true;
			int current = first;
			int index = 0;
			// The loop bound only caps how many indices are tried; the walk ends earlier at the
			// first index with no method.
			while (index < methods.Length && searching)
			{
				java.lang.reflect.Method methodFromIndex = this.getMethodFromIndex(index, methods, true);
				if (methodFromIndex == null)
				{
					searching = false;
				}
				else
				{
					java.lang.annotation.Annotation annotation = methodFromIndex.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value);
					if (annotation == null)
					{
						annotation = methodFromIndex.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value);
					}
					if (annotation != null)
					{
						string paramId = null;
						if (annotation is X3Param)
						{
							paramId = ((X3Param)annotation).id();
						}
						else
						{
							paramId = ((X3ParamCollection)annotation).id();
						}
						serialiserMethod = new CXSerialiserSpgmDefault.SerialiserMethod(this);
						serialiserMethod.setCallerClass(resultObject);
						serialiserMethod.setMethod(methodFromIndex);
						// Storing the class searched lets unSerializedExec tell when the caller
						// object is a collection of this class rather than an instance of it.
						serialiserMethod.setClassToUnSerialised(aClass);
						// Keys come from the running counter, not the annotation's paramNum, so
						// nested entries fit between their parents' leaves.
						treeMap.put(java.lang.Integer.valueOf(current), serialiserMethod);
						this.trace(new java.lang.StringBuilder().append("unserialized param = ").append(paramId).append(" [nb Param = ").append(1).append(" current = ").append(current).append("]").toString());
						current++;
					}
					else
					{
						if (methodFromIndex.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
						{
							X3ParamObject x3ParamObject = (X3ParamObject)methodFromIndex.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value);
							int nbParam = 0;
							java.lang.Class paramClass = null;
							if (x3ParamObject.isCollection())
							{
								java.lang.reflect.Type genericReturnType = methodFromIndex.getGenericReturnType();
								if (genericReturnType is java.lang.reflect.ParameterizedType)
								{
									java.lang.reflect.Type[] actualTypeArguments = ((java.lang.reflect.ParameterizedType)genericReturnType).getActualTypeArguments();
									java.lang.reflect.Type type = actualTypeArguments[0];
									if (type is java.lang.Class)
									{
										paramClass = (java.lang.Class)type;
									}
								}
							}
							else
							{
								paramClass = methodFromIndex.getReturnType();
							}
							nbParam = this.nbParamAnnotated(paramClass);
							this.trace(new java.lang.StringBuilder().append("unserialized object: ").append(paramClass.getSimpleName()).append(" [nb Param = ").append(nbParam).append(" current = ").append(current).append("]").toString());
							try
							{
								// For a collection the getter returns the List itself, which
								// becomes the caller object of the child entries and is indexed
								// later by position.
								object childObject = methodFromIndex.invoke(resultObject, new object[0], CXSerialiserSpgmDefault.getCallerId());
								treeMap.putAll(this.getMethodSux2(current, paramClass, childObject));
							}
							catch (System.Exception ex)
							{
								java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
								if (mapped == null)
								{
									throw;
								}
								// A failing getter is printed and skipped, and its child entries
								// are left out of the map.
								java.lang.Throwable.instancehelper_printStackTrace(mapped);
							}
							// The counter still advances by the child's count, so later keys keep
							// their places even when the child was skipped.
							current += this.nbParamAnnotated(paramClass);
						}
					}
				}
				index++;
			}
			return treeMap;
		}

		/// <summary>
		/// Qualifies getters by the get or is prefixes; nbParamAnnotated uses it to decide which
		/// annotated methods take a slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			24,
			98,
			105,
			104,
			106,
			116,
			23,
			194
		})]
		public override bool mustSerialised(object aObject)
		{
			bool result;
			if (aObject is java.lang.reflect.Method)
			{
				java.lang.reflect.Method method = (java.lang.reflect.Method)aObject;
				result = (method.getReturnType() != null && (java.lang.String.instancehelper_startsWith(method.getName(), this.prefMethodget) || java.lang.String.instancehelper_startsWith(method.getName(), this.prefMethodis)));
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Depends on unSerialize having created serialmethodMap, because the map is only assigned
		/// there and is built here on the first value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			234,
			162,
			110,
			213,
			152,
			100,
			139
		})]
		public virtual void unSerializeSux2(com.lornetro.x3.comm.protocol.CStructParam aParamX3, int paramNum, object aResultObject)
		{
			if (this.serialmethodMap.size() == 0)
			{
				this.serialmethodMap = this.getMethodSux2(0, java.lang.Object.instancehelper_getClass(aResultObject), aResultObject);
			}
			// Values whose number has no entry are skipped without error.
			CXSerialiserSpgmDefault.SerialiserMethod serialiserMethod = (CXSerialiserSpgmDefault.SerialiserMethod)this.serialmethodMap.get(java.lang.Integer.valueOf(paramNum));
			if (serialiserMethod != null)
			{
				this.unSerializedExec(aParamX3, serialiserMethod);
			}
		}

		/// <summary>
		/// The argument is ignored and the same handler is always returned.
		/// </summary>
		[LineNumberTable((ushort)113)]
		public override com.lornetro.util.xml.serialiser.ISerialiserHandler getHandler(object aDepend)
		{
			return this.pHandler;
		}

		/// <summary>
		/// Passes one value to the handler once its target object is known. The target is normally
		/// the stored caller object, but for collection children it becomes the list element at the
		/// value's position.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			2,
			98,
			131,
			103,
			174,
			104,
			100,
			104,
			103,
			110,
			117,
			110,
			117,
			110,
			179,
			105,
			104,
			158,
			105,
			112,
			146,
			116,
			111,
			11,
			233,
			72,
			103,
			136
		})]
		private void unSerializedExec(com.lornetro.x3.comm.protocol.CStructParam aParamX3, CXSerialiserSpgmDefault.SerialiserMethod wSerialMethod)
		{
			java.lang.reflect.Method method = null;
			java.util.ArrayList annotations = new java.util.ArrayList();
			CXSerialiserHandlerSpgm handler = (CXSerialiserHandlerSpgm)this.getHandler(null);
			object callerObject = wSerialMethod.getCallerObject();
			object target = callerObject;
			method = wSerialMethod.getMethod();
			if (method != null)
			{
				// The same single-annotation priority as unSerializeOld: X3Param, then
				// X3ParamCollection, then X3ParamObject.
				if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value) != null)
				{
					annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value));
				}
				else
				{
					if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value) != null)
					{
						annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value));
					}
					else
					{
						if (method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value) != null)
						{
							annotations.add(method.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value));
						}
					}
				}
				java.lang.Class classToUnSerialised = wSerialMethod.getClassToUnSerialised();
				// A List caller whose class differs from the stored element class marks a
				// collection child, and getParamPoste gives the index of the element to write
				// into.
				if (classToUnSerialised != null && !java.lang.Object.instancehelper_equals(java.lang.Object.instancehelper_getClass(callerObject), classToUnSerialised) && callerObject is java.util.List)
				{
					java.util.List list = (java.util.List)callerObject;
					if (list.size() > aParamX3.getParamPoste())
					{
						target = list.get(aParamX3.getParamPoste());
					}
					else
					{
						// Grows the list up to the requested position. Example: size 1 and
						// position 3 add three new instances at 1, 2 and 3, and the target is the
						// last one added.
						for (int i = list.size(); i <= aParamX3.getParamPoste(); i++)
						{
							target = classToUnSerialised.newInstance(CXSerialiserSpgmDefault.getCallerId());
							list.add(target);
						}
					}
				}
				// With no method the value is dropped, as a null method means no match.
				handler.unSerialize(target, method, aParamX3, annotations);
			}
		}

		/// <summary>
		/// The three prefixes decide which methods count as getters and setters. The cache map is
		/// created later by unSerialize, not here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/lornetro/util/xml/serialiser/CXSerialiserHandlerXmlTo<Lcom/lornetro/x3/comm/protocol/CStructParam;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			162,
			105,
			104,
			104,
			104,
			105
		})]
		public CXSerialiserSpgmDefault(string prefixMethodSerialisedGet, string prefixMethodSerialisedIs, string prefixMethodUnSerialSet, com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlTo aDefaultHandler)
		{
			this.prefMethodget = prefixMethodSerialisedGet;
			this.prefMethodis = prefixMethodSerialisedIs;
			this.prefMethodset = prefixMethodUnSerialSet;
			this.pHandler = aDefaultHandler;
		}

		/// <summary>
		/// Returns the paramNum of the first annotation found in the order X3Param,
		/// X3ParamCollection, X3ParamObject, or -1 when the method has none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			30,
			162,
			99,
			114,
			100,
			103,
			108,
			100,
			103,
			108,
			100,
			136,
			99,
			136,
			99,
			136
		})]
		public override int getPosition(java.lang.reflect.Method wMethod)
		{
			int result = -1;
			X3Param x3Param = (X3Param)wMethod.getAnnotation(ikvm.@internal.ClassLiteral<X3Param>.Value);
			if (x3Param == null)
			{
				X3ParamCollection x3ParamCollection = (X3ParamCollection)wMethod.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamCollection>.Value);
				if (x3ParamCollection == null)
				{
					X3ParamObject x3ParamObject = (X3ParamObject)wMethod.getAnnotation(ikvm.@internal.ClassLiteral<X3ParamObject>.Value);
					if (x3ParamObject != null)
					{
						result = x3ParamObject.paramNum();
					}
				}
				else
				{
					result = x3ParamCollection.paramNum();
				}
			}
			else
			{
				result = x3Param.paramNum();
			}
			return result;
		}

		/// <summary>
		/// Resolves each value from scratch with getMethodSux and uses no cache, so nothing must be
		/// set up first; unknown numbers are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			237,
			98,
			163,
			100,
			39,
			135,
			100,
			139
		})]
		public virtual void unSerializeSux(com.lornetro.x3.comm.protocol.CStructParam aParamX3, int paramNum, object aResultObject)
		{
			int aParamNum = paramNum;
			CXSerialiserSpgmDefault.SerialiserMethod methodSux = this.getMethodSux(aParamNum, java.lang.Object.instancehelper_getClass(aResultObject), aResultObject);
			if (methodSux != null)
			{
				this.unSerializedExec(aParamX3, methodSux);
			}
		}

		/// <summary>
		/// Untyped entry point required by the generic base class. It casts to ArrayList, so other
		/// list types fail with a cast exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable((ushort)22)]
		public override object unSerialize(object aReadElt, object aResultObj)
		{
			return this.unSerialize((java.util.ArrayList)aReadElt, aResultObj);
		}

		/// <summary>
		/// Created on first use and then reused for every reflective call in this class:
		/// getMethods, invoke and newInstance.
		/// </summary>
		internal static ikvm.@internal.CallerID getCallerId()
		{
			if (CXSerialiserSpgmDefault.callerId == null)
			{
				CXSerialiserSpgmDefault.callerId = new CXSerialiserSpgmDefault.CallerIdImpl();
			}
			return CXSerialiserSpgmDefault.callerId;
		}

		[HideFromJava]
		static CXSerialiserSpgmDefault()
		{
			com.lornetro.util.xml.serialiser.CXSerialiserXmlTo.__n3f1040d18b54b1c2cd1e4b5e();
		}

		/// <summary>
		/// Concrete caller identity handed to the reflection calls through getCallerId; it has no
		/// state of its own.
		/// </summary>
		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
