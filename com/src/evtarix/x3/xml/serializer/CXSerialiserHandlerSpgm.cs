/*
 * Converts objects with annotated getters and setters into XML that describes a sub-program call,
 * and fills such objects back from CStructParam values. serialize reads a member's annotation
 * list. X3Spgm yields an spgm element with a process:subprogram id, and X3Param and
 * X3ParamCollection yield param elements with dim and nb counts. X3ParamObject passes nested
 * objects to the owning serialiser's serializeSub. The getter's value then becomes resu children.
 * unSerialize walks the same annotations to turn one result into a setter argument, a list slot,
 * or a nested object that unSerializeOld fills, so both directions depend on the serialiser
 * supplied at construction.
 */
using ikvm.runtime;

using System;
using System.Runtime.CompilerServices;

using com.lornetro.util;
using com.lornetro.util.xml.serialiser;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using evtarix.x3.xml.serializer.ann.spgm;

namespace evtarix.x3.xml.serializer
{
	
	
	/// <summary>
	/// Each call works on one member and that member's annotations; the only state used is the
	/// serialiser and the DOM builder reached through the base class.
	/// </summary>
	public class CXSerialiserHandlerSpgm:CXSerialiserHandlerXmlTo
	{
		/// <summary>
		/// True when Java assertions are disabled for this class, set once in the static
		/// constructor; when false, unSerialize checks that an X3Param setter takes exactly one
		/// parameter and throws AssertionError otherwise.
		/// </summary>
		internal static bool assertionsDisabled;
		
		/// <summary>
		/// Leaves the serialiser unset; the X3ParamObject branches of serialize and unSerialize
		/// call getSerialiser(), so one must be supplied through setSerialiser before they run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXSerialiserHandlerSpgm()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXSerialiserHandlerSpgm(CXSerialiserSpgmDefault wSerialiser)
		{
			// Stores the serialiser used for nested objects; unSerialize also casts it to
			// CXSerialiserSpgmDefault to reach unSerializeOld.
			setSerialiser(wSerialiser);
		}
		
		
		/// <summary>
		/// Decides whether a value is written as a single resu text by comparing the simple name
		/// only, against twelve names: String, the wrappers Long, Integer, Short, Double, Boolean,
		/// Character, Byte and Float, plus BigDecimal, Date and byte[]. A class from any package
		/// with a matching simple name is accepted, while primitive classes such as int are not,
		/// because their simple names are lowercase.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool isSerialisedType(java.lang.Class aClass)
		{
			return (("String".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Long".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Integer".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Short".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Double".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Boolean".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Character".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Byte".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Float".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("BigDecimal".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("Date".Equals(aClass.getSimpleName(), StringComparison.Ordinal)) || ("byte[]".Equals(aClass.getSimpleName(), StringComparison.Ordinal)));
		}
		
		
		
		/// <summary>
		/// Converts in two steps: CStructResu.convertOut first produces a value for wantClass, then
		/// the class's public one-String constructor is called with that value's text, e.g. "42"
		/// for Integer ends in new Integer("42"). Java's getConstructor throws rather than
		/// returning null when no such constructor exists, so that case also reaches the catch
		/// block, which traces the class name and converted value and rethrows unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object convertType(java.lang.Class wantClass, string value)
		{
			object objValue = com.lornetro.x3.comm.protocol.CStructResu.convertOut(wantClass, value);
			try
			{
				java.lang.reflect.Constructor constr = wantClass.getConstructor(new java.lang.Class[]{Util.getClassFromTypeHandle(typeof(string).TypeHandle)});
				if (constr != null)
				{
					return constr.newInstance(new object[]{objValue.ToString()});
				}
				throw new com.lornetro.x3.comm.util.CCommException(- 1, new java.lang.StringBuilder().append("can't unSerialized type String to ").append(wantClass.getSimpleName()).toString());
			}
			catch (System.Exception)
			{
				
				trace(new java.lang.StringBuilder().append("Exception wantClass ").append(wantClass.getSimpleName()).append(" value ").append(objValue).toString());
				throw;
			}
		}
		
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  unSerialize(object aObjectToUnDump, object alangReflec, com.lornetro.x3.comm.protocol.CStructParam aObject, java.util.List aAnn)
		{
			// Each annotation is handled independently, so a member carrying several recognised
			// annotations is processed once per annotation.
			java.util.Iterator i = aAnn.iterator();
			
			while (i.hasNext())
			{
				java.lang.annotation.Annotation ann = (java.lang.annotation.Annotation) i.next();
				
				
				// X3Spgm marks the sub-program header and carries no value to restore.
				if (ann is X3Spgm)
				{
					continue;
				}
				else if (ann is X3Param)
				{
					try
					{
						// alangReflec must be a one-argument setter here; any other member kind is
						// skipped without error.
						if (alangReflec is java.lang.reflect.Method)
						{
							System.String value = aObject.getResu().getValue();
							
							java.lang.reflect.Method method = (java.lang.reflect.Method) alangReflec;
							java.lang.Class[] pType = method.getParameterTypes();
							if (! assertionsDisabled && pType.Length != 1)
								throw new java.lang.AssertionError();
							java.lang.Class wantClass = pType[0];
							trace(new java.lang.StringBuilder().append("method used : ").append(method.getName()).toString());
							
							// objValue stays null when the parameter type is neither primitive nor
							// one of isSerialisedType's names, so the setter is then invoked with
							// null.
							object objValue = null;
							if (wantClass.isPrimitive())
							{
								objValue = com.lornetro.x3.comm.protocol.CStructResu.convertOut(wantClass, value);
							}
							else if (isSerialisedType(wantClass))
							{
								if ("Date".Equals(wantClass.getSimpleName(), StringComparison.Ordinal))
								{
									objValue = com.lornetro.x3.comm.protocol.CStructResu.convertOut(wantClass, value);
								}
								else if ("byte[]".Equals(wantClass.getSimpleName(), StringComparison.Ordinal))
								{
									// byte[] is rebuilt from the raw bytes held in the result
									// rather than from its string form.
									objValue = com.lornetro.x3.comm.protocol.CStructResu.convertOut(wantClass, aObject.getResu().getBytesValue());
								}
								else
								{
									objValue = convertType(wantClass, value);
								}
							}
							trace(new java.lang.StringBuilder().append("Set type : ").append(wantClass.getSimpleName()).append(" with value : ").append(objValue).toString());
							
							method.invoke(aObjectToUnDump, new object[]{objValue});
						}
					}
					catch (System.Exception)
					{
						throw;
					}
				}
				else if (ann is X3ParamCollection)
				{
					try
					{
						if (alangReflec is java.lang.reflect.Method)
						{
							System.String value = aObject.getResu().getValue();
							// getParamPoste is used as the list index this returned value is
							// stored at.
							int pos = aObject.getParamPoste();
							
							java.lang.reflect.Method method = (java.lang.reflect.Method) alangReflec;
							// The element type comes from the getter's generic return type, e.g.
							// List<Integer> gives Integer; a raw List or a non-class type argument
							// leaves typeParam null and the value is not stored.
							java.lang.reflect.Type returnType = method.getGenericReturnType();
							
							
							java.lang.Class typeParam = null;
							
							trace(new java.lang.StringBuilder().append("method used : ").append(method.getName()).toString());
							if (returnType is java.lang.reflect.ParameterizedType)
							{
								java.lang.reflect.Type[] types = ((java.lang.reflect.ParameterizedType) returnType).getActualTypeArguments();
								java.lang.reflect.Type typeArg = types[0];
								if (typeArg is java.lang.Class)
								{
									typeParam = (java.lang.Class) typeArg;
								}
							}
							// The value is stored by mutating the list the getter returns, so the
							// getter must return the object's own list; a null list also means
							// nothing is stored.
							java.util.List zeType = (java.util.List) method.invoke(aObjectToUnDump, new object[]{});
							if (zeType != null && typeParam != null)
							{
								
								// Filler for skipped slots, obtained by converting a null string
								// for the element type.
								object ifNull = com.lornetro.x3.comm.protocol.CStructResu.convertOut(typeParam, (string) null);
								
								object zeObj = com.lornetro.x3.comm.protocol.CStructResu.convertOut(typeParam, value);
								
								// Pads until pos is a valid index: size 1 and pos 3 append three
								// fillers at indexes 1 to 3, giving size 4, and set(3, value) then
								// replaces the last filler.
								if (zeType.size() <= pos)
								{
									while (zeType.size() <= pos)
									{
										zeType.add(ifNull);
									}
								}
								if (zeType.size() == 0)
									zeType.add(pos, zeObj);
								else
									zeType.set(pos, zeObj);
							}
						}
					}
					catch (System.Exception e)
					{
						
						
						// The failure is printed, then wrapped in a CException whose message names
						// the getter.
						System.Exception exep = e;
						
						java.lang.Throwable.instancehelper_printStackTrace(exep);
						
						throw new com.lornetro.util.CException(- 1, new java.lang.StringBuilder().append("Probleme d'invocation de la methode pour la deserialisation d'une collection\n method  ").append(((java.lang.reflect.Method) alangReflec).getName()).toString(), new object[]{exep});
					}
				}
				else if (ann is X3ParamObject && alangReflec is java.lang.reflect.Method)
				{
					// objInvoke is the nested object to fill; if it stays null, nothing further
					// happens for this annotation.
					object objInvoke = null;
					
					object resObj = ((java.lang.reflect.Method) alangReflec).invoke(aObjectToUnDump, new object[]{});
					
					// For a collection, an existing element at getParamPoste is reused; otherwise
					// a new instance of the element type is built with its no-argument constructor
					// and appended at the end of the list, not at pos.
					if (((X3ParamObject) ann).isCollection() && (resObj is java.util.List))
					{
						int pos = aObject.getParamPoste();
						
						if (((java.util.List) resObj).size() > pos)
						{
							objInvoke = ((java.util.List) resObj).get(pos);
						}
						else
						{
							java.lang.reflect.Type returnType = ((java.lang.reflect.Method) alangReflec).getGenericReturnType();
							if (returnType is java.lang.reflect.ParameterizedType)
							{
								java.lang.reflect.Type[] types = ((java.lang.reflect.ParameterizedType) returnType).getActualTypeArguments();
								java.lang.reflect.Type typeArg = types[0];
								if (typeArg is java.lang.Class)
								{
									java.lang.Class typeParam = (java.lang.Class) typeArg;
									objInvoke = typeParam.newInstance();
									((java.util.List) resObj).add(objInvoke);
								}
							}
						}
					}
					else
					{
						// A single nested object is reused when the getter returns one; otherwise
						// a fresh instance of the getter's return type is created with its
						// no-argument constructor.
						if (resObj != null)
						{
							objInvoke = resObj;
						}
						else
						{
							objInvoke = ((java.lang.reflect.Method) alangReflec).getReturnType().newInstance();
						}
					}
					
					if (objInvoke != null)
					{
						// Rebases the parameter number onto the nested object's own numbering,
						// e.g. getParamNum 7 with paramNum 5 gives 2.
						int nextPos = aObject.getParamNum() - ((X3ParamObject) ann).paramNum();
						
						
						// Only objects whose class carries X3ParamClass are filled, and that step
						// requires the serialiser to be a CXSerialiserSpgmDefault or the cast
						// throws.
						X3ParamClass modeleObject = (X3ParamClass) (object) Util.getClassFromObject(objInvoke).getAnnotation(Util.getClassFromTypeHandle(typeof(X3ParamClass).TypeHandle));
						if (modeleObject != null)
						{
							((CXSerialiserSpgmDefault) getSerialiser()).unSerializeOld(aObject, nextPos, objInvoke);
						}
					}
				}
			}
		}
		
		
		
		
		
		/// <summary>
		/// Builds or updates the element for one annotated member and returns it. Without a DOM
		/// builder, a member or a non-empty annotation list, nothing is built and null is returned.
		/// A given aChildElement is reused instead of a new element, so several calls can
		/// accumulate into one element. Any exception inside is printed and the result becomes null
		/// rather than propagating.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override org.w3c.dom.Element serialize(object aObjectToDump, java.util.Map mapFatherObject, object aLangReflect, java.util.List aAnn, org.w3c.dom.Element aRootElt, org.w3c.dom.Element aChildElement)
		{
			if (getDomBuilder() != null && aLangReflect != null && aAnn != null && aAnn.size() != 0)
			{
				try
				{
					org.w3c.dom.Element rChildElement = null;
					
					object objToDump = null;
					
					if (aLangReflect is java.lang.reflect.Method)
					{
						// The member is read once as a no-argument getter, and that value serves
						// every annotation below and the resu step after the loop.
						objToDump = ((java.lang.reflect.Method) aLangReflect).invoke(aObjectToDump, new object[]{});
					}
					
					java.util.Iterator i = aAnn.iterator();
					
					while (i.hasNext())
					{
						java.lang.annotation.Annotation ann = (java.lang.annotation.Annotation) i.next();
						
						
						if (ann is X3Spgm)
						{
							trace(new java.lang.StringBuilder().append("X3SPGM : Subprog=").append(((X3Spgm) ann).subProg()).append(" Process=").append(((X3Spgm) ann).traitement()).toString());
							if (aChildElement != null)
							{
								rChildElement = aChildElement;
							}
							else
							{
								rChildElement = getDomBuilder().createElement("spgm");
							}
							// The id joins process and sub-program with a colon, e.g. traitement
							// "P" and subProg "SUB" give "P:SUB".
							rChildElement.setAttribute("id", new java.lang.StringBuilder().append(((X3Spgm) ann).traitement()).append(":").append(((X3Spgm) ann).subProg()).toString());
							continue;
						}
						else if (ann is X3Param)
						{
							trace(new java.lang.StringBuilder().append("X3PARAM : ").append(((X3Param) ann).id()).append(" dim=").append(((X3Param) ann).dim()).toString());
							int lastCount = 0;
							if (aChildElement != null)
							{
								rChildElement = aChildElement;
								// A reused element keeps its nb, so the resu step after the loop
								// increments it instead of restarting; a missing or unparsable nb
								// counts as 0.
								lastCount = com.lornetro.util.CXStringUtils.strToInt(rChildElement.getAttribute("nb"), 0);
							}
							else
							{
								rChildElement = getDomBuilder().createElement("param");
							}
							rChildElement.setAttribute("id", ((X3Param) ann).id());
							rChildElement.setAttribute("typ", ((X3Param) ann).type());
							rChildElement.setAttribute("size", System.Convert.ToString(((X3Param) ann).size()));
							rChildElement.setAttribute("dim", System.Convert.ToString(((X3Param) ann).dim()));
							rChildElement.setAttribute("nb", System.Convert.ToString(lastCount));
						}
						else if (ann is X3ParamCollection)
						{
							trace(new java.lang.StringBuilder().append("X3PARAMCOLLECTION : ").append(((X3ParamCollection) ann).id()).append(" dim=").append(((X3ParamCollection) ann).dim()).toString());
							
							
							if (aChildElement != null)
							{
								rChildElement = aChildElement;
							}
							else
							{
								rChildElement = getDomBuilder().createElement("param");
							}
							rChildElement.setAttribute("id", ((X3ParamCollection) ann).id());
							
							// A collection getter must return a List; any other value, including
							// null, throws, and the outer catch turns that into a null result.
							if (objToDump is java.util.List)
							{
								System.String forDim = ((X3ParamCollection) ann).dim();
								if (forDim != null)
								{
									// dim is read as a number, as empty, or as the name of another
									// getter. A numeric dim acts as a minimum: dim "10" with 3
									// items writes 10, with 12 items writes 12. A null dim writes
									// no dim attribute.
									int naturalSize = com.lornetro.util.CXStringUtils.strToInt(forDim, - 1);
									if (naturalSize != - 1)
									{
										if (naturalSize > ((java.util.List) objToDump).size())
										{
											
											rChildElement.setAttribute("dim", System.Convert.ToString(naturalSize));
										}
										else
										{
											rChildElement.setAttribute("dim", System.Convert.ToString(((java.util.List) objToDump).size()));
										}
									}
									else if (forDim.Length == 0)
										if (((java.util.List) objToDump).size() != 0)
										{
											
											// An empty dim uses the list size, and an empty list
											// still declares dimension 1.
											rChildElement.setAttribute("dim", System.Convert.ToString(((java.util.List) objToDump).size()));
										}
										else
										{
											rChildElement.setAttribute("dim", "1");
										}
									else
									{
										// A non-numeric dim names a public no-argument method of
										// the parent object, whose list size is written. If that
										// method carries an X3ParamCollection with a numeric dim
										// at least that size, the sibling's dim is written
										// instead: a count of 4 against "6" writes 6. A result
										// that is not a List writes no dim.
										System.String mName = forDim;
										
										
										java.lang.Class clazz = Util.getClassFromObject(aObjectToDump);
										java.lang.reflect.Method method = clazz.getMethod(mName, new java.lang.Class[0]);
										object methodeRes = method.invoke(aObjectToDump, new object[]{});
										if (methodeRes is java.util.List)
										{
											int count = ((java.util.List) methodeRes).size();
											X3ParamCollection sAnnot = (X3ParamCollection) (object) method.getAnnotation(Util.getClassFromTypeHandle(typeof(X3ParamCollection).TypeHandle));
											
											if (sAnnot == null || count > com.lornetro.util.CXStringUtils.strToInt(sAnnot.dim(), - 1))
											{
												
												rChildElement.setAttribute("dim", System.Convert.ToString(count));
											}
											else
											{
												rChildElement.setAttribute("dim", sAnnot.dim());
											}
										}
									}
								}
							}
							else
							{
								throw new com.lornetro.util.CException(- 1, new java.lang.StringBuilder().append("method ").append(((java.lang.reflect.Method) aLangReflect).getName()).append(" result must be not null ").toString());
							}
							rChildElement.setAttribute("typ", ((X3ParamCollection) ann).type());
							rChildElement.setAttribute("size", System.Convert.ToString(((X3ParamCollection) ann).size()));
							// nb starts at 0 and is replaced by the count of non-null items when
							// the list is written after the loop.
							rChildElement.setAttribute("nb", "0");
						}
						else if (ann is X3ParamObject)
						{
							// X3ParamObject never sets rChildElement, so a member with only this
							// annotation returns null; its content goes through serializeSub under
							// aRootElt instead.
							if (! ((X3ParamObject) ann).isCollection() && aLangReflect is java.lang.reflect.Method)
							{
								object resInvoke = ((java.lang.reflect.Method) aLangReflect).getReturnType();
								
								object nested = ((java.lang.reflect.Method) aLangReflect).invoke(aObjectToDump, new object[]{});
								
								// A null single nested object raises an exception, which the catch
								// below turns into a null result.
								if (nested == null)
									throw new java.lang.Exception(new java.lang.StringBuilder().append("Can't serialize a 'null' object [").append(((java.lang.reflect.Method) aLangReflect).getName()).append("]").toString());
								
								getSerialiser().serializeSub(nested, mapFatherObject, ((X3ParamObject) ann).paramNum(), aRootElt, - 1, - 1);
								
								
							}
							else
							{
								// Collections need a concrete element class from the generic
								// return type; otherwise nothing is serialized for them.
								java.lang.reflect.Type returnType = ((java.lang.reflect.Method) aLangReflect).getGenericReturnType();
								
								object objParam = objToDump;
								if (returnType is java.lang.reflect.ParameterizedType)
								{
									java.lang.reflect.Type[] types = ((java.lang.reflect.ParameterizedType) returnType).getActualTypeArguments();
									java.lang.reflect.Type typeArg = types[0];
									if (typeArg is java.lang.Class)
									{
										java.lang.Class typeParam = (java.lang.Class) typeArg;
										if (objParam != null && objParam is java.util.List && ((java.util.List) objParam).size() != 0)
										{
											for (java.util.Iterator it = ((java.util.List) objParam).iterator();it.hasNext(); )
											{
												object item = it.next();
												// Each item gets nbElem, the larger of the numeric
												// dim and the list size (the list size if dim is not
												// numeric), plus the real count: dim "5" with 2
												// items passes 5 and 2, and dim "1" with 3 items
												// passes 3 and 3.
												int nbElem = com.lornetro.util.CXStringUtils.strToInt(((X3ParamObject) ann).dim(), ((java.util.List) objParam).size());
												if (((java.util.List) objParam).size() > nbElem)
													nbElem = ((java.util.List) objParam).size();
												
												getSerialiser().serializeSub(item, mapFatherObject, ((X3ParamObject) ann).paramNum(), aRootElt, nbElem, ((java.util.List) objParam).size());
												
												
											}
										}
										else
										{
											// An empty or null list still emits one blank element,
											// with the annotation's numeric dim (0 if not numeric)
											// and a real count of 0; the element class needs a
											// public no-argument constructor.
											object blank = typeParam.newInstance();
											
											getSerialiser().serializeSub(blank, mapFatherObject, ((X3ParamObject) ann).paramNum(), aRootElt, com.lornetro.util.CXStringUtils.strToInt(((X3ParamObject) ann).dim(), 0), 0);
										}
									}
								}
							}
						}
					}
					// After the annotations, the getter's value becomes resu text children, but
					// only when some annotation produced an element.
					if (objToDump != null && rChildElement != null)
						if (objToDump is System.Object && isSerialisedType(Util.getClassFromObject(objToDump)))
						{
							org.w3c.dom.Element parVal = getDomBuilder().createElement("resu");
							
							
							object serializedObject = null;
							if (!"byte[]".Equals(Util.getClassFromObject(objToDump).getSimpleName(), StringComparison.Ordinal))
							{
								serializedObject = com.lornetro.x3.comm.protocol.CStructResu.convertIn(objToDump);
							}
							else
							{
								serializedObject = com.lornetro.x3.comm.protocol.CStructResu.convertIn(objToDump);
							}
							parVal.setTextContent(serializedObject.ToString());
							
							// nb grows from its current value: a fresh X3Param element ends with
							// nb 1, and a reused one holding 2 ends with 3.
							int lastCount = com.lornetro.util.CXStringUtils.strToInt(rChildElement.getAttribute("nb"), 0);
							
							lastCount++;
							
							rChildElement.setAttribute("nb", System.Convert.ToString(lastCount));
							rChildElement.appendChild(parVal);
						}
						else if (objToDump != null && objToDump is java.util.List)
						{
							// For lists, nb is recounted from zero and null items are skipped, so
							// nb can be smaller than the dim written above.
							int lastCount = 0;
							
							for (java.util.Iterator it = ((java.util.List) objToDump).iterator();it.hasNext(); )
							{
								object valueObject = it.next();
								
								if (valueObject != null)
								{
									org.w3c.dom.Element parVal = getDomBuilder().createElement("resu");
									object serializedObject = com.lornetro.x3.comm.protocol.CStructResu.convertIn(valueObject);
									parVal.setTextContent(serializedObject.ToString());
									
									rChildElement.appendChild(parVal);
									lastCount++;
								}
							}
							rChildElement.setAttribute("nb", System.Convert.ToString(lastCount));
						}
					return rChildElement;
				}
				catch (System.Exception e)
				{
					java.lang.Throwable.instancehelper_printStackTrace(e);
					return null;
				}
			}
			return null;
		}
		/// <summary>
		/// Reads the class's desired assertion status once, when the type is first used.
		/// </summary>
		static CXSerialiserHandlerSpgm()
		{
			assertionsDisabled = !Util.getClassFromTypeHandle(typeof(CXSerialiserHandlerSpgm).TypeHandle).desiredAssertionStatus();
		}
		
		/// <summary>
		/// Untyped override that narrows aObject to CStructParam. Any other type fails with a cast
		/// exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  unSerialize(object aObjectToUnDump, object alangReflec, object aObject, java.util.List aAnn)
		{
			unSerialize(aObjectToUnDump, alangReflec, (com.lornetro.x3.comm.protocol.CStructParam) aObject, aAnn);
		}
		
		
		/// <summary>
		/// Untyped override that casts both element arguments to org.w3c.dom.Element; another type
		/// fails with a cast exception, while null passes through as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object serialize(object aObjectToDump, java.util.Map mapFatherObject, object aLangReflect, java.util.List aAnn, object aRootElt, object aChildElement)
		{
			return serialize(aObjectToDump, mapFatherObject, aLangReflect, aAnn, (org.w3c.dom.Element) aRootElt, (org.w3c.dom.Element) aChildElement);
		}
	}
}
