using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.protocol;
using evtarix.x3.comm.protocol.@object;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using org.w3c.dom;
using Document = org.w3c.dom.Document;
using Element = org.w3c.dom.Element;

namespace com.lornetro.x3.comm.client.lornetro{
	[ Implements ( new string[]  {"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"} ) ]
	public class CLornetroSpgmResult : Object, IDescriber, ITraceDescriber
	{
		// Sets ax to true when assertions are disabled for this class, so the debug-info size
		// check in createDebugInfo runs only when assertions are enabled; NOSEPARATOR is null and
		// acts as the "use default separators" marker.
		[Modifiers(Modifiers.Private)]
		[LineNumberTable(new byte[]{159, 110, 129, 100, 99, 99})]
		static CLornetroSpgmResult()
		{
			CLornetroSpgmResult.ax = (ClassLiteral<CLornetroSpgmResult>.Value.desiredAssertionStatus() ? 0 : 1) != 0;
			CLornetroSpgmResult.NOSEPARATOR = null;
		}

		// Labels written before each error field, in the same order, by getErrDescr, addDescrInSB
		// and addDescrInTB.
		private const string LABEL_ERRL = "ErrLine";

		private const string LABEL_ERRM = "ErrMess";

		private const string LABEL_ERRN = "ErrNum";

		private const string LABEL_ERROR = "(Error)";

		private const string LABEL_ERRP = "ErrPgm";

		private const string LABEL_ERRT = "ErrTyp";

		// Format for the closing note of a capped dump; %s receives the count of parameters
		// actually printed.
		private const string LABEL_NOTDEUPED = " Only [%s] parameters dumped...";

		private const string LABEL_PARAMS = "(Params)";

		private const string LABEL_RESULT = "(Result)";

		private const string LIB_LIMITEDDUMP = "LimitedDump";

		private const string LIB_NBPARAM = "NbParamse";

		private const string LIB_NBPARAM_WITH_VALUE = "NbParamsWithValue";

		// Cap used by addDescrInTB(aTB, true); a trace of 2500 parameters prints the first 2000
		// and then the note.
		private const int MAX_NBPARAM_DUMPED = 2000;

		// Marks "no limit", though the methods compare against the literal -1 rather than this
		// constant.
		private const int NOMUNMAX = -1;

		// Compared by reference against the caller's separator, so passing null selects a space
		// between sections and "-" before each parameter.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string NOSEPARATOR;

		private const string ONESPACE = " ";

		private const string ONETIRET = "-";

		private const string XML_BALISE = "<?xml";

		// Returned parameters in the order the description, trace and XML output list them;
		// replaced by the constructor argument.
		[Modifiers(Modifiers.Private), Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;")]
		private ArrayList pArrayOfParam;

		// Positional debug entries read by createDebugInfo (exception detail, total duration, exec
		// duration, trace); stays an empty list unless the internal constructor supplies one.
		[Modifiers(Modifiers.Private), Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructResu;>;")]
		private ArrayList pDebugInfo;

		// Error fields are set once by the constructor; a nonzero error number is what hasErr
		// reports as an error.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int pErrl;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string pErrm;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int pErrn;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string pErrp;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int pErrt;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CStructResu pResu;

		private string pSpmgId;

		[Modifiers(Modifiers.Private), Signature("Ljava/util/List<Lcom/sage/x3/comm/protocol/object/CX3Structure;>;")]
		private List pStruct;

		// Used to trace debug info and received structures, and passed to each CLDomDocument
		// created by getDom.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ITracer pTracer;

		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		internal static bool ax;

		// Serializes with a CLDomOutputFormat built from two true flags; see
		// getXml(CLDomOutputFormat) for the full path.
		[LineNumberTable(565), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getXml()
		{
			return getXml(new CLDomOutputFormat(true, true));
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(471)]
		public virtual int getNbParams()
		{
			return pArrayOfParam.size();
		}

		// Sizes the builder from getLengthOfDescr and passes the limit and separator through to
		// the three-argument addDescrInSB.
		[LineNumberTable(681), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr(int aNbDumpedParams, string aSeparator)
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr()), aNbDumpedParams, aSeparator).toString();
		}

		// Reports an error only from the error number; a zero number counts as success whatever
		// the message holds.
		[LineNumberTable(580)]
		public virtual bool hasErr()
		{
			return (pErrn == 0 ? false : true) != false;
		}

		// Writes the five error fields, with their labels, into a new builder, without the
		// "(Error)" heading that addDescrInSB adds.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			42,
			130,
			103,
			114,
			114,
			114,
			114,
			114
		})]
		public virtual string getErrDescr()
		{
			StringBuilder sb = new StringBuilder();
			CStringFacilities.addInStringDescr(sb, "ErrNum", pErrn);
			CStringFacilities.addInStringDescr(sb, "ErrLine", pErrl);
			CStringFacilities.addInStringDescr(sb, "ErrPgm", pErrp);
			CStringFacilities.addInStringDescr(sb, "ErrTyp", pErrt);
			CStringFacilities.addInStringDescr(sb, "ErrMess", pErrm);
			return sb.toString();
		}

		// True only when the list is non-null and holds at least one parameter, whether or not
		// those parameters carry values.
		[LineNumberTable(587), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasReturnedParams()
		{
			return (pArrayOfParam != null && pArrayOfParam.size() > 0 ? true : false) != false;
		}

		[LineNumberTable(499)]
		public virtual CStructResu getResu()
		{
			return pResu;
		}

		[Signature("()Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;"), LineNumberTable(558)]
		public virtual ArrayList getTblParam()
		{
			return pArrayOfParam;
		}

		// Full text description with no parameter cap and default separators.
		[LineNumberTable(258), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			return addDescrInSB(aSB, -1, CLornetroSpgmResult.NOSEPARATOR);
		}

		// Trace description limited to MAX_NBPARAM_DUMPED parameters.
		[LineNumberTable(303), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			return addDescrInTB(aTB, true);
		}

		// Runs the public constructor first, then installs the debug entries and traces them at
		// once, so the trace shows what this result received.
		[LineNumberTable(new byte[]
		{
			159,
			70,
			162,
			182,
			105,
			103,
			140
		}), MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/lornetro/tracecli/ITracer;IILjava/lang/String;ILjava/lang/String;Lcom/lornetro/x3/comm/protocol/CStructResu;Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructResu;>;)V")]
		internal CLornetroSpgmResult(ITracer aTracer, int aErrn, int aErrl, string aErrp, int aErrt, string aErrm, CStructResu aResu, ArrayList aArrayOfParam, ArrayList aArrayOfResu) : this(aTracer, aErrn, aErrl, aErrp, aErrt, aErrm, aResu, aArrayOfParam)
		{
			pDebugInfo = aArrayOfResu;
			traceDebugInfo();
			pStruct = new ArrayList();
		}

		// Turns the flag into a count: true gives 2000, false gives the full parameter count, so
		// nothing is cut.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			67,
			129,
			67
		})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB, bool aLimitedDump)
		{
			return addDescrInTB(aTB, !aLimitedDump ? getNbParams() : 2000);
		}

		// Keeps the caller's parameter list rather than copying it, so later changes to that list
		// show up in every output of this object.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			84,
			68,
			233,
			127,
			4,
			65,
			170,
			169,
			107,
			109,
			107,
			109,
			108
		}), Signature("(Lcom/lornetro/tracecli/ITracer;IILjava/lang/String;ILjava/lang/String;Lcom/lornetro/x3/comm/protocol/CStructResu;Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;)V")]
		public CLornetroSpgmResult(ITracer aTracer, int aErrn, int aErrl, string aErrp, int aErrt, string aErrm, CStructResu aResu, ArrayList aArrayOfParam)
		{
			pArrayOfParam = new ArrayList();
			pDebugInfo = new ArrayList();
			pSpmgId = null;
			pTracer = aTracer;
			pErrn = aErrn;
			pErrl = aErrl;
			pErrp = aErrp;
			pErrt = aErrt;
			pErrm = aErrm;
			pResu = aResu;
			pArrayOfParam = aArrayOfParam;
			pStruct = new ArrayList();
		}

		// Writes one trace line per debug entry, or "none" when the list is null or empty, and
		// does nothing when the tracer's buffer is off.
		[LineNumberTable(new byte[]
		{
			158,
			229,
			98,
			112,
			112,
			119,
			123,
			123,
			109,
			140,
			137
		})]
		private void traceDebugInfo()
		{
			if (pTracer.isTraceBufferOn())
			{
				pTracer.trace("NDRESULT debugInfo :");
				if (pDebugInfo != null && pDebugInfo.size() != 0)
				{
					Iterator iterator = pDebugInfo.iterator();
					while (iterator.hasNext())
					{
						CStructResu cStructResu = (CStructResu)iterator.next();
						pTracer.trace("\t -> " + cStructResu + '\n');
					}
				}
				else
				{
					pTracer.trace("\t -> none\n");
				}
				return;
			}
			
		}

		// Appends three sections (error fields, result, parameter counts) and then the parameter
		// list, each section preceded by the separator or a space when the separator is
		// NOSEPARATOR.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			78,
			66,
			120,
			110,
			114,
			114,
			114,
			114,
			146,
			152,
			109,
			142,
			152,
			109,
			114,
			114,
			152,
			116,
			139
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB, int aNumMaxDumpedParams, string aSeparator)
		{
			aSB.append((object)aSeparator == CLornetroSpgmResult.NOSEPARATOR ? " " : aSeparator);
			aSB.append("(Error)");
			CStringFacilities.addInStringDescr(aSB, "ErrNum", pErrn);
			CStringFacilities.addInStringDescr(aSB, "ErrLine", pErrl);
			CStringFacilities.addInStringDescr(aSB, "ErrPgm", pErrp);
			CStringFacilities.addInStringDescr(aSB, "ErrTyp", pErrt);
			CStringFacilities.addInStringDescr(aSB, "ErrMess", pErrm);
			aSB.append((object)aSeparator == CLornetroSpgmResult.NOSEPARATOR ? " " : aSeparator);
			aSB.append("(Result)");
			pResu.addDescrInSB(aSB);
			aSB.append((object)aSeparator == CLornetroSpgmResult.NOSEPARATOR ? " " : aSeparator);
			aSB.append("(Params)");
			CStringFacilities.addInStringDescr(aSB, "NbParamse", getNbParams());
			CStringFacilities.addInStringDescr(aSB, "NbParamsWithValue", getNbParamsWithValue());
			CStringFacilities.addInStringDescr(aSB, "LimitedDump", aNumMaxDumpedParams != getNbParams());
			aSB.append(aSeparator == null ? " " : aSeparator);
			addArrayOfParamDescrInSB(aSB, aNumMaxDumpedParams, aSeparator);
			return aSB;
		}

		// Counts parameters whose result reports a value by walking the list by index; an empty
		// list gives 0.
		[LineNumberTable(new byte[]
		{
			159,
			17,
			66,
			99,
			136,
			99,
			133,
			147,
			142,
			133,
			135
		})]
		public virtual int getNbParamsWithValue()
		{
			int nbWithValue = 0;
			int nbParams = getNbParams();
			for (int i = 0; i < nbParams; i++)
			{
				CStructParam cStructParam = (CStructParam)pArrayOfParam.get(i);
				if (cStructParam.getResu().hasValue())
				{
					nbWithValue++;
				}
			}
			return nbWithValue;
		}

		// Prints parameters in list order, each as -(n) followed by its own description, with ";"
		// after it when default separators are in use; the limit compares each parameter's own
		// number, not its position.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			83,
			98,
			172,
			99,
			136,
			115,
			142,
			131,
			105,
			105,
			105,
			105,
			108,
			239,
			50,
			133,
			119,
			123,
			152
		})]
		private StringBuilder addArrayOfParamDescrInSB(StringBuilder aSB, int aNumMaxDumpedParams, string aSeparator)
		{
			int nbParams = getNbParams();
			int nbDumped;
			for (nbDumped = 0; nbDumped < nbParams; )
			{
				CStructParam cStructParam = (CStructParam)pArrayOfParam.get(nbDumped);
				// The loop ends at the first parameter whose number exceeds the limit, so any
				// later parameters are skipped even if their numbers are within it.
				if (aNumMaxDumpedParams == -1 || cStructParam.getParamNum() <= aNumMaxDumpedParams)
				{
					// nbDumped is incremented before it is printed, so the labels are 1-based. After the
					// loop it holds the count dumped. For example, a limit of 3 on parameters
					// numbered 1..5 gives (1)(2)(3) and nbDumped = 3.
					nbDumped++;
					aSB.append((object)aSeparator == CLornetroSpgmResult.NOSEPARATOR ? "-" : aSeparator);
					aSB.append('(');
					aSB.append(nbDumped);
					aSB.append(')');
					cStructParam.addDescrInSB(aSB);
					if (aSeparator == CLornetroSpgmResult.NOSEPARATOR)
					{
						aSB.append(';');
						continue;
					}
					continue;
				}
				break;
			}
			// Any limit other than -1 adds the note, even when every parameter fit under it.
			if (aNumMaxDumpedParams != -1)
			{
				aSB.append((object)aSeparator == CLornetroSpgmResult.NOSEPARATOR ? "-" : aSeparator);
				aSB.append('(').append("LimitedDump").append(')');
				aSB.append(CStringFacilities.sprintf(" Only [%s] parameters dumped...", String.valueOf(nbDumped)));
				return aSB;
			}
			return aSB;
		}

		// Trace counterpart of addDescrInSB, with fixed separators: a leading space, section
		// headings, labeled values, then the parameter list.
		[LineNumberTable(new byte[]
		{
			159,
			64,
			162,
			116,
			115,
			115,
			124,
			115,
			150,
			109,
			142,
			109,
			115,
			115,
			183,
			105
		})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB, int aNbDumpedParams)
		{
			aTB.append(' ').append("(Error)");
			aTB.appendDescr("ErrNum", pErrn);
			aTB.appendDescr("ErrLine", pErrl);
			aTB.appendDescr("ErrPgm", new string[] { pErrp });
			aTB.appendDescr("ErrTyp", pErrt);
			aTB.appendDescr("ErrMess", new string[] { pErrm });
			aTB.append("(Result)");
			pResu.addDescrInTB(aTB);
			aTB.append("(Params)");
			aTB.appendDescr("NbParamse", getNbParams());
			aTB.appendDescr("NbParamsWithValue", getNbParamsWithValue());
			aTB.appendDescr("LimitedDump", aNbDumpedParams < getNbParams());
			addArrayOfParamDescrInTB(aTB, aNbDumpedParams);
			return aTB;
		}

		// Unlike the text version, this one caps by position in the list, not by parameter number.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			92,
			66,
			142,
			99,
			133,
			115,
			101,
			106,
			106,
			106,
			106,
			105,
			106,
			105,
			140,
			138,
			119,
			123,
			152
		})]
		private CTraceBuffer addArrayOfParamDescrInTB(CTraceBuffer aTB, int aNbDumpedParams)
		{
			// Taking the smaller value keeps the loop inside the list; a limit of 2000 on 5
			// parameters prints 5.
			int nbDumped = Math.min(aNbDumpedParams, getNbParams());
			int i;
			for (i = 0; i < nbDumped; )
			{
				CStructParam cStructParam = (CStructParam)pArrayOfParam.get(i);
				i++;
				aTB.append('-');
				aTB.append('(');
				aTB.append(i);
				aTB.append(')');
				cStructParam.addDescrInTB(aTB);
				aTB.append(';');
			}
			// The note appears only when parameters were actually left out; with 2500 parameters
			// and a limit of 2000 it reads "Only [2000] parameters dumped...".
			if (aNbDumpedParams < getNbParams())
			{
				aTB.append('-').append('(').append("LimitedDump").append(')');
				aTB.append(CStringFacilities.sprintf(" Only [%s] parameters dumped...", String.valueOf(i)));
				return aTB;
			}
			return aTB;
		}

		
        // Builds an "spgm" element whose error fields become attributes, followed by an optional
        // debuginfo child, the result element and one element per parameter in list order.
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
            159,
			250,
			162,
			109,
			137,
			146,
			119,
			114,
			114,
			119,
			183,
			105,
			107,
			201,
			150,
			140,
			131,
			105,
			120,
			106,
			199
		})]
		public virtual Element toDomElement(Document aDocument)
		{
			Element element = aDocument.createElement("spgm");
			if (hasSpmgId())
			{
				element.setAttribute("id", getSpmgId());
			}
			element.setAttribute("errn", String.valueOf(getErrn()));
			element.setAttribute("errm", getErrm());
			element.setAttribute("errp", getErrp());
			element.setAttribute("errl", String.valueOf(getErrl()));
			element.setAttribute("errt", String.valueOf(getErrt()));
			// createDebugInfo returns null when there are no debug entries or none of them hold a
			// value, so no empty debuginfo element is written.
			Element debugInfoElmt = createDebugInfo(aDocument);
			if (debugInfoElmt != null)
			{
				element.appendChild(debugInfoElmt);
			}
			element.appendChild(pResu.toDomElement(aDocument));
			int nbParams = getNbParams();
			int i;
			for (i = 0; i < nbParams; i++)
			{
				CStructParam cStructParam = (CStructParam)pArrayOfParam.get(i);
				element.appendChild(cStructParam.toDomElement(aDocument));
			}
			return element;
		}

		// Collects a CX3Structure for each CLOB parameter whose value starts with "<?xml"; other
		// parameters are skipped, and the returned list keeps their order.
		[Signature("(Lcom/sage/x3/comm/protocol/object/CX3StructureXmlContext;ZZ)Ljava/util/List<Lcom/sage/x3/comm/protocol/object/CX3Structure;>;"), MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]
		{
			"java.lang.Exception"
		}), LineNumberTable(new byte[]
		{
			159,
			13,
			66,
			68,
			141,
			104,
			108,
			122,
			109,
			111,
			146,
			159,
			9,
			106,
			244,
			72,
			194,
			109,
			137,
			232,
			171,
			237,
			77,
			139
		})]
		public virtual List getStructure(CX3StructureXmlContext aContext, bool withDescr, bool aForced)
		{
			int size = getTblParam().size();
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < size; i++)
			{
				CStructResu resu = ((CStructParam)getTblParam().get(i)).getResu();
				if (resu.isClob())
				{
					string value = resu.getClobValue().getValue();
					if (String.instancehelper_startsWith(value, "<?xml"))
					{
						pTracer.trace(this, "Structure Received :" + value);
						try
						{
							Document document = CDomFacilities.getDocument(value);
							CX3Structure structureFromXml = CX3Structure.getStructureFromXml(document.getDocumentElement(), aContext, withDescr, aForced, value);
							arrayList.add(structureFromXml);
						}
                        catch (System.Exception ex)
						{
							// Non-Java exceptions map to null and are rethrown unchanged.
							Exception t = (Exception)IKVM.Runtime.ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (t == null)
							{
								throw;
							}
							// A first parse failure restarts the whole scan with aForced set to
							// true, dropping structures already collected; a failure during a
							// forced scan is thrown to the caller.
							if (!aForced)
							{
								return getStructure(aContext, withDescr, true);
							}
							else
							{
								throw t;
							}
						}
					}
				}
			}
			return arrayList;
		}

		// Builds a new document through getDom on each call and serializes it, so the XML reflects
		// the current id and parameter list.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(573)]
		public virtual string getXml(CLDomOutputFormat aOutputFormat)
		{
			return getDom().serialize(aOutputFormat);
		}

		// The cast requires the CLDomDocument to produce CLDomElement instances from
		// createElement.
		[LineNumberTable(new byte[]
		{
			159,
			47,
			98,
			146,
			142,
			137
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CLDomDocument getDom()
		{
			CLDomDocument CLDomDocument = new CLDomDocument(pTracer);
			CLDomElement newChild = (CLDomElement)toDomElement(CLDomDocument);
			CLDomDocument.appendChild(newChild);
			return CLDomDocument;
		}

		[LineNumberTable(605)]
		public virtual bool hasSpmgId()
		{
			return (pSpmgId == null ? false : true) != false;
		}

		[LineNumberTable(509)]
		public virtual string getSpmgId()
		{
			return pSpmgId;
		}

		[LineNumberTable(441)]
		public virtual int getErrn()
		{
			return pErrn;
		}

		[LineNumberTable(433)]
		public virtual string getErrm()
		{
			return pErrm;
		}

		[LineNumberTable(448)]
		public virtual string getErrp()
		{
			return pErrp;
		}

		[LineNumberTable(425)]
		public virtual int getErrl()
		{
			return pErrl;
		}

		[LineNumberTable(455)]
		public virtual int getErrt()
		{
			return pErrt;
		}

		[LineNumberTable(new byte[]
		{
			159,
			60,
			227,
			90,
			109,
			103,
			109,
			112,
			114,
			114,
			118,
			100,
			118,
			105,
			108,
			123,
			127,
			119,
			127,
			17,
			115,
			99,
			130,
			104,
			108,
			110
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private Element createDebugInfo(Document aDocument)
		{
			Element element = null;
			if (pDebugInfo != null && pDebugInfo.size() != 0)
			{
				element = aDocument.createElement("debuginfo");
				if (!CLornetroSpgmResult.ax && pDebugInfo.size() <= 3)
				{
					string s = "Debug info size error";
					throw new AssertionError(s);
				}
				int idx = 0;
				CStructResu cStructResu = (CStructResu)pDebugInfo.get(idx++);
				if (cStructResu != null && cStructResu.isNotNullResu())
				{
					Element childElmt = aDocument.createElement("exceptiondetail");
					childElmt.appendChild(aDocument.createCDATASection(cStructResu.getCDataValue()));
					element.appendChild(childElmt);
				}
				cStructResu = (CStructResu)pDebugInfo.get(idx++);
				if (cStructResu != null && cStructResu.isNotNullResu())
				{
					Element childElmt = aDocument.createElement("totalduration");
					childElmt.appendChild(aDocument.createCDATASection(cStructResu.getCDataValue()));
					element.appendChild(childElmt);
				}
				cStructResu = (CStructResu)pDebugInfo.get(idx++);
				if (cStructResu != null && cStructResu.isNotNullResu())
				{
					Element childElmt = aDocument.createElement("execduration");
					childElmt.appendChild(aDocument.createCDATASection(cStructResu.getCDataValue()));
					element.appendChild(childElmt);
				}
				cStructResu = (CStructResu)pDebugInfo.get(idx++);
				if (cStructResu != null && cStructResu.isNotNullResu())
				{
					Element childElmt = aDocument.createElement("trace");
					childElmt.appendChild(aDocument.createCDATASection(cStructResu.getCDataValue()));
					element.appendChild(childElmt);
				}
			}
			if (element != null && element.hasChildNodes())
			{
				return element;
			}
			return null;
		}

		// Initial builder capacity used by toStringDescr; the builder grows past 512 characters if
		// the description is longer.
		[LineNumberTable(452)]
		public virtual int getLengthOfDescr()
		{
			return 512;
		}

		// True only when returned parameters exist and at least one of them reports a value.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(590)]
		public virtual bool hasReturnedParamsWithValue()
		{
			return (!hasReturnedParams() || getNbParamsWithValue() <= 0 ? false : true) != false;
		}

		// The id is stored as given; passing null removes the "id" attribute from later XML
		// output.
		[LineNumberTable(new byte[]
		{
			158,
			248,
			130,
			104
		})]
		public virtual void setSpmgId(string aSpmgId)
		{
			pSpmgId = aSpmgId;
		}

		// Full description: -1 removes the parameter cap and NOSEPARATOR selects the default
		// separators.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(666)]
		public virtual string toStringDescr()
		{
			return toStringDescr(-1, CLornetroSpgmResult.NOSEPARATOR);
		}

		// Always returns true and visits no child nodes.
		[Throws(new string[]
		{
			"com.lornetro.util.CException"
		}), LineNumberTable(678)]
		public virtual bool traverseNode(CTraverser aTraverser, int aLevel)
		{
			return true;
		}
	}
	
}
