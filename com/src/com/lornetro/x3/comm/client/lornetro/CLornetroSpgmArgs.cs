/*
 * Builds the argument list for a remote call of a named SPGM; the object is itself an ArrayList
 * whose entries are chosen by the protocol's action definition. Construction either takes an id
 * directly or reads an XML element. The tag sets the action id, the attributes set the name and
 * the debug bits, and each child parameter element adds one definition group to pSpgmParamsDefs
 * and its values, converted by type code, to pSpgmParamsVals. setDatas then appends the structure,
 * the name, the debug flag and the two lists, so it must run after reading. CCommConfig, keyed by
 * the remote protocol number, decides whether definitions carry a type and whether empty
 * parameters get default values.
 */
namespace com.lornetro.x3.comm.client.lornetro
{
	using System;
	using CResources = com.lornetro.util.CResources;
	using com.lornetro.util;
	using IDescriber = com.lornetro.util.IDescriber;
	using CXStringUtils = com.lornetro.util.CXStringUtils;
	using CXmlParser = com.lornetro.util.xml.CXmlParser;
	using CDomFacilities = com.lornetro.util.xml.CDomFacilities;
	using CXmlSaxHandler = com.lornetro.util.xml.CXmlSaxHandler;
	using CStructResu = com.lornetro.x3.comm.protocol.CStructResu;
	using CStructIst = com.lornetro.x3.comm.protocol.CStructIst;
	using CBlob = com.lornetro.x3.comm.protocol.CBlob;
	using CClob = com.lornetro.x3.comm.protocol.CClob;
	using CDefAction = com.lornetro.x3.comm.protocol.defs.CDefAction;
	using CDefNodeArgs = com.lornetro.x3.comm.protocol.defs.CDefNodeArgs;
	using CDefNodeExtends = com.lornetro.x3.comm.protocol.defs.CDefNodeExtends;
	using CDefXmlTags = com.lornetro.x3.comm.protocol.defs.CDefXmlTags;
	using CProtocolDefs = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs;
	using CCommConfig = com.lornetro.x3.comm.util.CCommConfig;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITracer = com.lornetro.tracecli.ITracer;
	using BigDecimal = java.math.BigDecimal;
	using Integer = java.lang.Integer;
	using StringBuilder = java.lang.StringBuilder;
	using ArrayList = java.util.ArrayList;
	using Date = java.util.Date;
	using GregorianCalendar = java.util.GregorianCalendar;
	using NodeList = org.w3c.dom.NodeList;
	using Element = org.w3c.dom.Element;
	using Node = org.w3c.dom.Node;

	/// <summary>
	/// Les arguments d'une SPGM
	/// </summary>
	[Serializable]
	public class CLornetroSpgmArgs : ArrayList, IDescriber, ITraceDescriber
	{
		private const long serialVersionUID = 6980132615058874814L;

		internal const string LABEL_NULL = "null";

		/// <summary>
		/// Value text equal to this marker is treated like null and becomes an empty string before
		/// conversion in addOneParamValue(int, string).
		/// </summary>
		internal const string EMPTY_VALUE = "@empty";
		internal const string PREFIX_VAL = "val_";
		internal const string PREFIX_PARAM = "_param_";

		internal const string LIB_METHOD_AOPD = "addOneParamDef";
		internal const string LIB_DIDX = "DefIdx";
		internal const string LIB_METHOD_AOPV = "addOneParamValue";
		internal const string LIB_VIDX = "ValueIdx";
		internal const string LIB_RT = "resuTyp";
		internal const string LIB_O = "Object";
		internal const string LIB_V = "Value";
		internal const string LIB_DEF_PARAM = "def_param_";
		internal const string LIB_ACAWT = "AckCallArgsWithType";

		/// <summary>
		/// Passed by toArgs as the resources, so buildErrTypMessage falls back to the bare type
		/// text.
		/// </summary>
		internal static CResources NORESOURCES = null;

		private CResources pLornetroResources;
		private string pSpgmName;
		private CStructIst pIst;

		/// <summary>
		/// Flat list of Integer groups, one group per parameter: dim, nb, size, plus type+256 when
		/// isAckCallArgsWithType is true, so the group stride is 3 or 4.
		/// </summary>
		private ArrayList pSpgmParamsDefs;
		/// <summary>
		/// Flat list of converted values of all parameters in order; the nb entry of each
		/// definition group tells how many belong to that parameter.
		/// </summary>
		private ArrayList pSpgmParamsVals;
		private ITracer pTracer;

		/// <exception cref="Exception"> </exception>
		public CLornetroSpgmArgs(ITracer aTracer, CResources aResources, string aSpgmId, int aRemoteProtocolNum) : this(aTracer, aResources, CStructIst.getLevelZeroStructIst(), aRemoteProtocolNum)
		{
			// The name must be set before setDatas, because setDatas adds the string value present
			// at that moment, not a live reference to the field.
			setSpgmName(aSpgmId);
			setDatas();
		}

		public static int DEBUG_EXCEP_HEX = 0x1;
		public static int DEBUG_TRACE_HEX = 0x8;
		public static int DEBUG_TIME_HEX = 0x2;
		public static int DEBUG_TIMEXEC_HEX = 0x4;
		private int pRemoteProtocolNum;
		private Integer pActionId;
		/// <summary>
		/// Sum of the DEBUG_*_HEX bits set by setDebugFlag; it is boxed into the list by setDatas,
		/// so it must be final before that call.
		/// </summary>
		private int pDebugFlag;
		private CDefAction pDefAction;

		/// <exception cref="Exception"> </exception>
		private CLornetroSpgmArgs(ITracer aTracer, CResources aResources, CStructIst aIst, int aRemoteProtocolNum)
		{
			pSpgmName = null;
			pSpgmParamsDefs = new ArrayList();
			pSpgmParamsVals = new ArrayList();
			pRemoteProtocolNum = -1;
			pActionId = null;
			pDebugFlag = 0;
			pDefAction = null;
			pTracer = aTracer;
			pLornetroResources = aResources;
			pIst = aIst;
			pRemoteProtocolNum = aRemoteProtocolNum;
			// Default action definition 1077; the public element constructor replaces it with the
			// one for its actionId argument.
			pDefAction = CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(1077);
		}

		/// <exception cref="Exception"> </exception>
		public CLornetroSpgmArgs(ITracer aTracer, CResources aResources, string aIst, Element aSpgmElmt, int aRemoteProtocolNum, int actionId) : this(aTracer, aResources, new CStructIst(aTracer, aIst), aRemoteProtocolNum)
		{
			// Done after the chained constructor so that setDatas uses the definition for actionId
			// rather than the default.
			pDefAction = CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(actionId);
			readSpgmElmt(aSpgmElmt);
			setDatas();
		}

		internal virtual Integer getActionId()
		{
			return pActionId;
		}

		/// <exception cref="Exception"> </exception>
		public virtual int addOneParamValue(CStructResu aValue)
		{
			return addOneParamValue((object) aValue);
		}

		/// <exception cref="Exception"> </exception>
		public virtual void setSpgmName(string aSpgmName)
		{
			// Only the first non-null name is kept; later calls leave it unchanged, so the XML id
			// cannot override a name set earlier.
			if (pSpgmName == null)
			{
				pSpgmName = aSpgmName;
			}
		}

		/// <exception cref="Exception"> </exception>
		public virtual int addOneParamDef(int aDim, int aNbVal, int aSize, int aType)
		{
			if (traceCallsOn())
			{
				traceAddOneParamDef(aDim, aNbVal, aSize, aType);
			}
			pSpgmParamsDefs.add(instanciateInteger(aDim));
			pSpgmParamsDefs.add(instanciateInteger(aNbVal));
			// Negative sizes are stored as 0, so a size of -1 becomes 0 in the group.
			pSpgmParamsDefs.add(instanciateInteger((aSize <= -1)?0:aSize));
			if (isAckCallArgsWithType())
			{
				// The type is stored offset by 256; addParamsDefsDescrInSB subtracts 256 to show
				// it again.
				pSpgmParamsDefs.add(instanciateInteger(aType + 256));
			}
			// Count of groups for the three-entry layout: after two untyped definitions the list
			// holds 6 Integers and 6/3 gives 2.
			return pSpgmParamsDefs.size() / 3;
		}

		/// <exception cref="Exception"> </exception>
		private void setDatas()
		{
			// Entries are added only up to the sizes of the definition's argument and extension
			// lists, in fixed order. For example, two argument nodes add the structure and the
			// name but not the debug flag.
			CDefNodeArgs lArgs = pDefAction.getDefinitionArgs();
			CDefNodeExtends lExtends = pDefAction.getDefinitionExtends();
			int i = 0;
			// The postfix increment tests size > 0, then size > 1, then size > 2 on the following
			// checks.
			if (lArgs.size() > i++)
			{
				add(pIst);
			}
			if (lArgs.size() > i++)
			{
				add(pSpgmName);
			}
			if (lArgs.size() > i++)
			{
				add(Integer.valueOf(pDebugFlag));
			}
			i = 0;
			if (lExtends.size() > i++)
			{
				// The lists themselves are added, not copies, so values appended to them later
				// still show up in this object.
				add(pSpgmParamsDefs);
			}
			if (lExtends.size() > i++)
			{
				add(pSpgmParamsVals);
			}
		}

		/// <exception cref="Exception"> </exception>
		protected internal virtual int readSpgmElmt(Element aSpgmElmt)
		{
			// The action id, name and debug bits all come from the element before its children are
			// read as parameters.
			setActionId(aSpgmElmt);
			setSpgmName(aSpgmElmt.getAttribute("id"));
			setDebugFlag("exceptiondetail", aSpgmElmt.getAttribute("exceptiondetail"));
			setDebugFlag("totalduration", aSpgmElmt.getAttribute("totalduration"));
			setDebugFlag("execduration", aSpgmElmt.getAttribute("execduration"));
			setDebugFlag("trace", aSpgmElmt.getAttribute("trace"));
			return readParamElmts(aSpgmElmt.getChildNodes());
		}

		/// <summary>
		/// Parse une fiche Xml AdxSpgmArgs 
		/// </summary>
		/// <param name="aXmlAdxSpgmArgs"> </param>
		/// <returns> nombre de paramètres trouvés dans la fiche 
		/// </returns>
		/// <exception cref="Exception"> </exception>
		[Obsolete]
		protected internal virtual int parseXmlAdxSpgmArgs(string aXmlAdxSpgmArgs)
		{
			// The SAX handler receives this object and fills it while parsing; an exception raised
			// inside the handler is rethrown after parse returns.
			CLornetroSpgmArgsHandler lHandler = new CLornetroSpgmArgsHandler(pTracer, getLornetroResources(), this);
			CXmlParser lParser = new CXmlParser(pTracer, (CXmlSaxHandler) lHandler);
			lParser.parse(aXmlAdxSpgmArgs);
			if (lParser.hasHandlingException())
			{
				throw lParser.getHandlingException();
			}
			return lHandler.getNbParssedParams();
		}

		private void traceAddOneParamValue(int aParamTyp, string aValue, object aObjectValue)
		{
			// A trace buffer is borrowed from the tracer and handed back after use; the value
			// index logged is the list size before the new value is added.
			CTraceBuffer lTB = pTracer.popTraceBuffer();
			lTB.appendMethodName(LIB_METHOD_AOPV);
			lTB.appendDescr(LIB_VIDX, pSpgmParamsVals.size());
			lTB.appendDescr(LIB_RT, new string[]{CStructResu.x3typeToString(aParamTyp)});
			lTB.appendDescr(LIB_O, new string[]{CStringFacilities.getClasseName(ikvm.runtime.Util.getClassFromObject(aObjectValue))});
			lTB.appendDescr(LIB_V, new string[]{aValue});
			pTracer.trace(this, 1, lTB);
			pTracer.pushTraceBuffer(lTB);
		}

		private bool traceCallsOn()
		{
			// Trace level 1 gates every call trace in this class.
			return pTracer.traceLevelFilter(1);
		}

		private void traceAddOneParamDef(int aDim, int aNbVal, int aSize, int aType)
		{
			CTraceBuffer lTB = pTracer.popTraceBuffer();
			lTB.appendMethodName(LIB_METHOD_AOPD);
			lTB.appendDescr(LIB_DIDX, pSpgmParamsDefs.size());
			lTB.appendDescr("dim", aDim);
			lTB.appendDescr("nb", aNbVal);
			lTB.appendDescr("size", aSize);
			lTB.appendDescr(LIB_ACAWT, isAckCallArgsWithType());
			if (isAckCallArgsWithType())
			{
				// Logs both the raw type and the offset value actually stored.
				lTB.appendDescr("typ", aType, aType + 256);
			}
			pTracer.trace(this, 1, lTB);
			pTracer.pushTraceBuffer(lTB);
		}

		/// <exception cref="Exception"> </exception>
		private Integer instanciateInteger(int aInt)
		{
			return new Integer(aInt);
		}

		public virtual bool isAckCallArgsWithType()
		{
			// The configuration for the remote protocol decides the 3 or 4 entry definition layout
			// and, through mustAddDefaultvalue, whether defaults are added.
			return CCommConfig.isAckCallArgsWithType(pRemoteProtocolNum);
		}

		/// <exception cref="Exception"> </exception>
		protected internal virtual int addOneParamValue(object aObjectValue)
		{
			pSpgmParamsVals.add(aObjectValue);
			return pSpgmParamsVals.size();
		}

		/// <exception cref="Exception"> </exception>
		private object instanciateObjectValue(int aResuType, string aResuVal)
		{
			// Converts the text to the Java type matching the code; parse failures from Byte,
			// Short, Integer or BigDecimal propagate to the caller, and an unknown code throws
			// CCommException with ERR_RESU_TYP.
			switch (aResuType)
			{
				case 44:
					return new java.lang.Byte(this.srtToInt8(aResuVal));
				case 45:
					return new java.lang.Short(this.srtToInt16(aResuVal));
				case 46:
					return new Integer(this.srtToInt32(aResuVal));
				case 47:
					return new BigDecimal(aResuVal);
				case 51:
					return this.instanciateDateValue(aResuVal);
				case 124:
					return new CBlob(aResuVal);
				case 125:
					return new CClob(aResuVal);
				case 122:
					// Code 122 keeps the text as is, so an empty value stays an empty string.
					return aResuVal;
				default:
					string lMessage = buildErrTypMessage(System.Convert.ToString(aResuType));
					throw new CCommException(CCommException.ERR_RESU_TYP, lMessage);
			}
		}

		/// <exception cref="Exception"> </exception>
		public virtual int addOneParamValue(int aParamTyp, string aValue)
		{
			// Null and the empty marker both become "", which the numeric parsers reject, so
			// numeric parameters need real text or the "0" default.
			if ((aValue == null) || String.Equals(aValue, EMPTY_VALUE))
			{
				aValue = "";
			}
			object lObjectValue = instanciateObjectValue(aParamTyp, aValue);
			if (traceCallsOn())
			{
				traceAddOneParamValue(aParamTyp, aValue, lObjectValue);
			}
			return addOneParamValue(lObjectValue);
		}

		/// <exception cref="Exception"> </exception>
		private int getNbVaOfparam(int aParaIdx)
		{
			// Index of the nb entry of the given parameter's group: for parameter 2 with stride 3
			// that is 2*3+1 = 7.
			int nb = (aParaIdx * (this.isAckCallArgsWithType() ? 4 : 3)) + 1;
			return ((Integer) pSpgmParamsDefs.get(nb)).intValue();
		}


		private CResources getLornetroResources()
		{
			return pLornetroResources;
		}

		/// <exception cref="Exception"> </exception>
		private int srtToInt32(string aStr)
		{
			return Integer.parseInt(aStr);
		}

		private byte srtToInt8(string aStr)
		{
			return java.lang.Byte.parseByte(aStr);
		}

		/// <exception cref="Exception"> </exception>
		private short srtToInt16(string aStr)
		{
			return java.lang.Short.parseShort(aStr);
		}

		/// <exception cref="Exception"> </exception>
		private Date instanciateDateValue(string aResuVal)
		{
			// Locals start at -1 so the failure trace shows which parts were parsed before an
			// exception.
			int year = -1;
			int month = -1;
			int day = -1;
			GregorianCalendar gc = null;
			Date lDate = null;
			try
			{
				// The text is read as four year digits, two month digits, then the rest as the
				// day; text shorter than six characters makes Substring throw.
				year = this.srtToInt32(aResuVal.Substring(0, (4) - (0)));
				month = this.srtToInt32(aResuVal.Substring(4, (6) - (4)));
				day = this.srtToInt32(aResuVal.Substring(6));
				gc = new GregorianCalendar();
				// Months are zero-based for GregorianCalendar, hence month - 1; the default
				// "15991231" gives year 1599, month index 11, day 31, at 00:00:00.
				gc.set(year, month - 1, day, 0, 0, 0);
				lDate = gc.getTime();
				if (pTracer.traceLevelFilter(1))
				{
					CTraceBuffer lTB = pTracer.popTraceBuffer();
					lTB.appendMethodName("instanciateDateValue");
					lTB.appendDescr("ResuVal", new string[]{aResuVal});
					lTB.appendDescr("Year", year);
					lTB.appendDescr("Month", month);
					lTB.appendDescr("Day", day);
					if (lDate != null)
					{
						lTB.appendDescr("Date", new string[]{lDate.ToString()});
					}
					pTracer.trace(this, 1, lTB);
					pTracer.pushTraceBuffer(lTB);
				}
				return lDate;
			}
			catch (Exception)
			{
				if (pTracer.traceLevelFilter(1))
				{
					CTraceBuffer lTB = pTracer.popTraceBuffer();
					lTB.appendMethodName("instanciateDateValue");
					lTB.appendDescr("ResuVal", new string[]{aResuVal});
					lTB.appendDescr("Year", year);
					lTB.appendDescr("Month", month);
					lTB.appendDescr("Day", day);
					if (lDate != null)
					{
						lTB.appendDescr("Date", new string[]{lDate.ToString()});
					}
					pTracer.trace(this, 1, lTB);
					pTracer.pushTraceBuffer(lTB);
				}
				// The failure is traced with the parts read so far and then rethrown unchanged.
				throw;
			}
		}

		internal virtual string buildErrTypMessage(string aType)
		{
			if (getLornetroResources() == null)
			{
				// Without resources the message is only the type text, or "null" when the type is
				// null.
				return aType == null?LABEL_NULL:aType;
			}
			return getLornetroResources().getMessage("not.a.typ.of.resu", new object[]{aType == null?LABEL_NULL:aType});
		}

		protected internal virtual void setActionId(Element aSpgmElmt)
		{
			string tagName = aSpgmElmt.getNodeName();
			// The tag names are compared case-sensitively; any other tag leaves the action id
			// null.
			if ("spgm".Equals(tagName))
			{
				pActionId = Integer.valueOf(1077);
			}
			else if ("func".Equals(tagName))
			{
				pActionId = Integer.valueOf(1078);
			}
			else
			{
				pActionId = null;
			}
		}

		/// <exception cref="Exception"> </exception>
		protected internal virtual int readParamElmts(NodeList aParamElmts)
		{
			// The count returned covers all child nodes, including text and comment nodes, not
			// only the parameter elements.
			int nb = aParamElmts.getLength();
			for (int i = 0; i < nb; i++)
			{
				Node n = aParamElmts.item(i);
				if (n.getNodeType() == Node.__Fields.ELEMENT_NODE)
				{
					readParamElmt((Element) n);
				}
			}
			return nb;
		}

		protected internal virtual void setDebugFlag(string aTag, string aValue)
		{
			// Non-numeric or missing text counts as 0, and only the value 1 sets a bit;
			// exceptiondetail="1" plus trace="1" gives 0x1 + 0x8 = 0x9.
			int lValueInt = CXStringUtils.strToInt(aValue, 0);
			if ((lValueInt == 1) && aTag.Equals("exceptiondetail", StringComparison.OrdinalIgnoreCase))
			{
				pDebugFlag += DEBUG_EXCEP_HEX;
			}
			if ((lValueInt == 1) && aTag.Equals("totalduration", StringComparison.OrdinalIgnoreCase))
			{
				pDebugFlag += DEBUG_TIME_HEX;
			}
			if ((lValueInt == 1) && aTag.Equals("execduration", StringComparison.OrdinalIgnoreCase))
			{
				pDebugFlag += DEBUG_TIMEXEC_HEX;
			}
			if ((lValueInt == 1) && aTag.Equals("trace", StringComparison.OrdinalIgnoreCase))
			{
				pDebugFlag += DEBUG_TRACE_HEX;
			}
		}

		/// <exception cref="Exception"> </exception>
		protected internal virtual int readParamElmt(Element aParamElmt)
		{
			int dim = CDomFacilities.getAttributValueInt(aParamElmt, "dim");
			int nb = CDomFacilities.getAttributValueInt(aParamElmt, "nb");
			int size = CDomFacilities.getAttributValueInt(aParamElmt, "size");
			// An unknown type throws before anything is added, so a bad parameter leaves no
			// partial definition.
			int type = convertResuTyp(aParamElmt.getAttribute("typ"));
			// When defaults are added, a declared count below 1 becomes 1 to match the single
			// default value readResuElmts will add.
			if ((nb < 1) && mustAddDefaultvalue())
			{
				nb = 1;
			}
			addOneParamDef(dim, nb, size, type);
			return readResuElmts(aParamElmt.getChildNodes(), type);
		}

		/// <summary>
		/// Convertit les attributs 'typ' en nombre  
		/// </summary>
		/// <param name="aType"> :attribut 'typ' de l'element &lt;resu&gt; </param>
		/// <returns> le type converti en numérique  </returns>
		/// <exception cref="Exception"> </exception>
		internal virtual int convertResuTyp(string aType)
		{
			// Types shorter than two characters are rejected before the table lookup; a negative
			// lookup result is rejected too.
			if ((aType == null) || (aType.Length < 2))
			{
				string lMessage = buildErrTypMessage(aType);
				throw new CCommException(CCommException.ERR_RESU_TYP, lMessage);
			}
			int lParamTyp = CDefXmlTags.xmlAttribTypToResuTyp(aType);
			if (lParamTyp < 0)
			{
				string lMessage = buildErrTypMessage(aType);
				throw new CCommException(CCommException.ERR_RESU_TYP, lMessage);
			}
			return lParamTyp;
		}

		internal virtual bool mustAddDefaultvalue()
		{
			// Defaults are added only for the untyped layout.
			return isAckCallArgsWithType()?false:true;
		}

		/// <exception cref="Exception"> </exception>
		protected internal virtual int readResuElmts(NodeList aResuElmts, int aParamTyp)
		{
			int nbOfVa = 0;
			int nb = aResuElmts.getLength();
			// A parameter with no value elements gets a default; whitespace text nodes are
			// ignored, so a parameter with only whitespace also gets the default.
			if (nb == 0)
			{
				if (this.mustAddDefaultvalue())
				{
					nbOfVa += addOneParamDefaultValue(aParamTyp);
				}
			}
			else
			{
				for (int i = 0; i < nb; i++)
				{
					Node n = aResuElmts.item(i);
					if (n.getNodeType() == Node.__Fields.ELEMENT_NODE)
					{
						nbOfVa += readResuElmt((Element) n, aParamTyp);
					}
				}
				// Child nodes exist but none is an element, so the parameter still gets a default.
				if ((nbOfVa == 0) && this.mustAddDefaultvalue())
				{
					nbOfVa += addOneParamDefaultValue(aParamTyp);
				}
			}
			return nbOfVa;
		}

		/// <exception cref="Exception"> </exception>
		protected internal virtual int addOneParamDefaultValue(int aParamTyp)
		{
			string resu = "";
			// Numeric codes default to "0", code 51 to the date text "15991231", and all other
			// codes to an empty string.
			switch (aParamTyp)
			{
				case 44:
				case 45:
				case 46:
				case 47:
					resu = "0";
					break;
				case 51:
					resu = "15991231";
					break;
				case 122:
				case 124:
				case 125:
				default:
					break;
			}
			return addOneParamValue(aParamTyp, resu);
		}

		/// <exception cref="Exception"> </exception>
		protected internal virtual int readResuElmt(Element aResuElmt, int aParamTyp)
		{
			// The element's whole text content is one value; nested markup is flattened into it.
			addOneParamValue(aParamTyp, aResuElmt.getTextContent());
			return 1;
		}

		public virtual int getLengthOfDescr()
		{
			return 512;
		}


		/// <summary>
		/// Output is the name, then one line per definition group, then one line per value labelled
		/// by its parameter.
		/// </summary>
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "SpgmName", pSpgmName);
			aSB.append("\n----- Params Defs :");
			addParamsDefsDescrInSB(aSB);
			aSB.append("\n-----Params Values :");
			addParamsValsDescrInSB(aSB);
			return aSB;
		}


		private StringBuilder addParamsDefsDescrInSB(StringBuilder aSB)
		{
			int allSize = pSpgmParamsDefs.size();
			int oneDefSize = this.isAckCallArgsWithType() ? 4 : 3;
			// Stops the loop before a trailing partial group: 6 entries with stride 3 give an end
			// bound of 4, so i takes 0 and 3.
			allSize = allSize - oneDefSize + 1;
			int count = 0;
			for (int i = 0; i < allSize; i += oneDefSize)
			{
				string dim = ((Integer) pSpgmParamsDefs.get(i)).toString();
				string nbOfVa = ((Integer) pSpgmParamsDefs.get(i + 1)).toString();
				string size = ((Integer) pSpgmParamsDefs.get(i + 2)).toString();
				aSB.append('\n');
				if (!this.isAckCallArgsWithType())
				{
					CStringFacilities.addInStringDescr(aSB, LIB_DEF_PARAM, count, dim, nbOfVa, size);
				}
				else
				{
					int type = ((Integer) pSpgmParamsDefs.get(i + 3)).intValue() - 256;
					CStringFacilities.addInStringDescr(aSB, LIB_DEF_PARAM, count, dim, nbOfVa, size, CStructResu.x3typeToString(type));
				}
				count++;
			}
			return aSB;
		}


		private StringBuilder addParamsValsDescrInSB(StringBuilder aSB)
		{
			int size = pSpgmParamsVals.size();
			CTraceBuffer lTB = new CTraceBuffer();
			int paramIdx = 0;
			int nbOfVa = 0;
			int valueIdx = 0;
			for (int i = 0; i < size; i++)
			{
				object value = pSpgmParamsVals.get(i);
				// A new parameter starts when the remaining count is exhausted, and its count is
				// read from its definition group.
				if (nbOfVa == 0)
				{
					nbOfVa = getNbVaOfparam(paramIdx);
				}
				aSB.append('\n');
				lTB.delete();
				lTB.append(PREFIX_VAL);
				lTB.append(valueIdx);
				lTB.append(PREFIX_PARAM);
				lTB.append(paramIdx);
				string classe = CStringFacilities.getClasseName(ikvm.runtime.Util.getClassFromObject(value));
				// Only values whose runtime type is exactly CStructResu use toStringDescr; all
				// others go through Convert.ToString.
				string valStr = (value.GetType() == typeof(CStructResu))?((CStructResu) value).toStringDescr():Convert.ToString(value);
				CStringFacilities.addInStringDescr(aSB, lTB.ToString(), classe, valStr);
				valueIdx++;
				// With counts 2 then 1, the labels come out as val_0_param_0, val_1_param_0,
				// val_0_param_1.
				if (valueIdx >= nbOfVa)
				{
					paramIdx++;
					nbOfVa = 0;
					valueIdx = 0;
				}
			}
			return aSB;
		}

		public virtual string getSpgmName()
		{
			return pSpgmName;
		}

		public virtual CStructIst getIst()
		{
			return pIst;
		}

		public virtual ArrayList getSpgmParamsDefs()
		{
			return pSpgmParamsDefs;
		}

		public virtual ArrayList getSpgmParamsVals()
		{
			return pSpgmParamsVals;
		}

		/// <exception cref="Exception"> </exception>
		[Obsolete]
		internal CLornetroSpgmArgs(ITracer aTracer, CResources aResources, string aIst, Element aSpgmElmt, int aRemoteProtocolNum) : this(aTracer, aResources, new CStructIst(aTracer, aIst), aRemoteProtocolNum)
		{
			readSpgmElmt(aSpgmElmt);
			setDatas();
		}

		/// <exception cref="Exception"> </exception>
		public static CLornetroSpgmArgs toArgs(ITracer aTracer, string aIst, Element aSpgmElmt, int aRemoteProtocolNum)
		{
			// Uses no resources, so an error message built by buildErrTypMessage holds only the
			// type text.
			return new CLornetroSpgmArgs(aTracer, NORESOURCES, aIst, aSpgmElmt, aRemoteProtocolNum, 1077);
		}

		/// <exception cref="Exception"> </exception>
		[Obsolete]
		internal CLornetroSpgmArgs(ITracer aTracer, CResources aResources, string aIst, string aXmlAdxSpgmArgs, int aRemoteProtocolNum) : this(aTracer, aResources, new CStructIst(aTracer, aIst), aRemoteProtocolNum)
		{
			parseXmlAdxSpgmArgs(aXmlAdxSpgmArgs);
		}

		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			return aTB;
		}

		/// <exception cref="Exception"> </exception>
		[Obsolete]
		public virtual ArrayList getAckCallDatas()
		{
			// Returns a new list with the structure, name and both lists, without the debug flag
			// and regardless of the action definition.
			ArrayList res = new ArrayList();
			res.add(pIst);
			res.add(pSpgmName);
			res.add(pSpgmParamsDefs);
			res.add(pSpgmParamsVals);
			return res;
		}

		protected internal virtual void setActionId(int aActionId)
		{
			// Values other than 1077 and 1078 are ignored and the current id is kept.
			if ((aActionId == 1077) || (aActionId == 1078))
			{
				pActionId = Integer.valueOf(aActionId);
			}
		}

		protected internal virtual int getRemoteProtocolNum()
		{
			return pRemoteProtocolNum;
		}

		public virtual int getDebugFlag()
		{
			return pDebugFlag;
		}

		public virtual ITracer getTracer()
		{
			return pTracer;
		}

		public virtual string toStringDescr()
		{
			// The builder starts with the capacity from getLengthOfDescr, which is 512.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).ToString();
		}
	}

}
