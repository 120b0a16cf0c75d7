/*
 * Builds a CLornetroSpgmArgs from an XML argument description by acting as a SAX-style callback
 * handler. A "spgm" element sets the subprogram name. Each "param" element records its dim, nb,
 * size and typ and registers one parameter definition. Later "resu" content or elementData calls
 * add values to the most recent parameter, using the type kept in pCurrentParamTyp, so a
 * parameter's values must come after its "param" start. When a "param" ends with no values and the
 * args object asked for defaults, one default value is added. At trace level 1, each callback is
 * traced before it is handled.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
namespace com.lornetro.x3.comm.client.lornetro
{
	[SourceFile("CLornetroSpgmArgs.java")]
	internal class CLornetroSpgmArgsHandler : java.lang.Object, com.lornetro.util.xml.CXmlSaxHandler
	{
		/// <summary>
		/// Labels for trace output; the trace methods pass the same literal strings rather than
		/// these constants.
		/// </summary>
		internal const string LIB_MADV = "MustAddDefaultValue";

		internal const string LIB_METHOD_EE = "endElement";

		internal const string LIB_ELEMENT = "Element";

		internal const string LIB_METHOD_SE = "startElement";

		internal const string LIB_METHOD_ED = "elementData";

		internal const string LIB_NBA = "NbAttributs";

		internal const string LIB_CL = "Content.length";

		internal const string LIB_NBR = "NbResus";

		/// <summary>
		/// pCurrentDim, pCurrentNbValue, pCurrentSize and pCurrentParamTyp describe the last
		/// "param" started and are overwritten by the next one.
		/// </summary>
		private com.lornetro.tracecli.ITracer pTracer;

		private CLornetroSpgmArgs pSpgmArgs;

		private int pNbParssedParams;

		private int pCurrentParamTyp;

		private int pCurrentDim;

		private int pCurrentNbValue;

		private int pCurrentSize;

		/// <summary>
		/// Number of values added through addOneParamValue since the current "param" started;
		/// endElement reads it to decide whether a default is needed.
		/// </summary>
		private int pNbResus;

		private bool pMustAddDefaultValue;

		private com.lornetro.util.CResources pLornetroResources;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			102,
			98,
			233,
			41,
			136,
			136,
			136,
			136,
			136,
			232,
			78,
			104,
			104,
			109,
			136,
			119
		})]
		internal CLornetroSpgmArgsHandler(com.lornetro.tracecli.ITracer aTracer, com.lornetro.util.CResources aLornetroResources, CLornetroSpgmArgs aSpgmArgs)
		{
			this.pNbParssedParams = 0;
			this.pCurrentParamTyp = 0;
			this.pCurrentDim = 0;
			this.pCurrentNbValue = 0;
			this.pCurrentSize = 0;
			this.pNbResus = 0;
			this.pTracer = aTracer;
			this.pSpgmArgs = aSpgmArgs;
			// The default-value flag is read once here, so later changes on aSpgmArgs are not seen
			// by this handler.
			this.pMustAddDefaultValue = aSpgmArgs.mustAddDefaultvalue();
			this.pLornetroResources = aLornetroResources;
			if (this.pTracer.traceLevelFilter(1))
			{
				this.traceConstructor();
			}
		}

		[LineNumberTable(1346)]
		internal virtual int getNbParssedParams()
		{
			return this.pNbParssedParams;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			34,
			98,
			109,
			104,
			115,
			111,
			111
		})]
		private void traceConstructor()
		{
			// The trace buffer is taken from the tracer and handed back after tracing; every trace
			// method here pairs the pop with a push.
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
			cTraceBuffer.appendConstructorName();
			cTraceBuffer.appendDescr("MustAddDefaultValue", this.pMustAddDefaultValue);
			this.pTracer.trace(this, 1, cTraceBuffer);
			this.pTracer.pushTraceBuffer(cTraceBuffer);
		}

		[LineNumberTable(1336)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool hasLornetroResources()
		{
			// Resources are treated as absent when they are the CLornetroSpgmArgs.NORESOURCES
			// object, compared by reference.
			return this.getLornetroResources() != CLornetroSpgmArgs.NORESOURCES;
		}

		[LineNumberTable(1327)]
		private com.lornetro.util.CResources getLornetroResources()
		{
			return this.pLornetroResources;
		}

		[LineNumberTable(new byte[]
		{
			158,
			24,
			162,
			109,
			109,
			121,
			115,
			111,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceElementDatat(string aContent)
		{
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("elementData");
			// A length of -1 tells a null content apart from an empty one in the trace.
			cTraceBuffer.appendDescr("Content.length", aContent == null ? -1 : aContent.Length);
			cTraceBuffer.appendDescr("NbResus", this.pNbResus);
			this.pTracer.trace(this, 1, cTraceBuffer);
			this.pTracer.pushTraceBuffer(cTraceBuffer);
		}

		[LineNumberTable(new byte[]
		{
			158,
			90,
			66,
			111
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int addOneParamValue(int aParamTyp, string aValue)
		{
			// The counter is raised before delegating, so it counts the attempt even if the args
			// object throws.
			this.pNbResus++;
			return this.pSpgmArgs.addOneParamValue(aParamTyp, aValue);
		}

		[LineNumberTable(new byte[]
		{
			158,
			31,
			98,
			109,
			109,
			119,
			115,
			111,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceEndElement(string aName)
		{
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("endElement");
			cTraceBuffer.appendDescr("Element", new string[]
			{
				aName
			});
			cTraceBuffer.appendDescr("NbResus", this.pNbResus);
			this.pTracer.trace(this, 1, cTraceBuffer);
			this.pTracer.pushTraceBuffer(cTraceBuffer);
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(1218)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int addOneParamDefaultValue(int aParamTyp)
		{
			// Unlike addOneParamValue, this does not raise pNbResus.
			return this.pSpgmArgs.addOneParamDefaultValue(aParamTyp);
		}

		[LineNumberTable(new byte[]
		{
			158,
			27,
			66,
			109,
			109,
			119,
			121,
			121,
			115,
			111,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceStartElement(string aName, com.lornetro.util.xml.CXmlAttributs attrs, string aContent)
		{
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("startElement");
			cTraceBuffer.appendDescr("Element", new string[]
			{
				aName
			});
			// The attribute count comes from the Hashtable size, or -1 when no attributes were
			// passed.
			cTraceBuffer.appendDescr("NbAttributs", (attrs == null) ? -1 : ((java.util.Hashtable)attrs).size());
			cTraceBuffer.appendDescr("Content.length", (aContent == null) ? -1 : aContent.Length);
			cTraceBuffer.appendDescr("NbResus", this.pNbResus);
			this.pTracer.trace(this, 1, cTraceBuffer);
			this.pTracer.pushTraceBuffer(cTraceBuffer);
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(1256)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int convertResuTyp(string aType)
		{
			return this.pSpgmArgs.convertResuTyp(aType);
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(1204)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int addOneParamDef(int aDim, int aNbVal, int aSize, int aType)
		{
			return this.pSpgmArgs.addOneParamDef(aDim, aNbVal, aSize, aType);
		}

		[LineNumberTable(new byte[]
		{
			158,
			57,
			66,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setSpgmName(string aSpgmName)
		{
			this.pSpgmArgs.setSpgmName(aSpgmName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			88,
			130,
			105,
			158
		})]
		private string buildErrElementName(string aName)
		{
			// Uses the localized "not.valid.elemt.name" message when resources exist; otherwise a
			// fixed format gives, for "foo", "ELMT [foo] NOT_VALID".
			if (this.hasLornetroResources())
			{
				return this.getLornetroResources().getMessage("not.valid.elemt.name", new object[]
				{
					aName
				});
			}
			return java.lang.String.format("ELMT [%s] NOT_VALID", new object[]
			{
				aName
			});
		}

		/// <summary>
		/// Comments in the XML are ignored.
		/// </summary>
		[LineNumberTable(1266)]
		public virtual void elementComment(string aContent)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			80,
			130,
			111,
			104,
			111
		})]
		public virtual void elementData(string aContent)
		{
			if (this.pTracer.traceLevelFilter(1))
			{
				this.traceElementDatat(aContent);
			}
			// Unlike the "resu" branch of startElement, the content is added without checking for
			// null or empty, and it uses whatever parameter type was set last.
			this.addOneParamValue(this.pCurrentParamTyp, aContent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			77,
			98,
			111,
			232,
			74,
			158,
			110,
			136
		})]
		public virtual void endElement(string aName)
		{
			if (this.pTracer.traceLevelFilter(1))
			{
				this.traceEndElement(aName);
			}
			// Example: with the default flag on, a "param" whose only child is an empty "resu"
			// reaches here with pNbResus 0, so one default value is added for its type.
			if (java.lang.String.instancehelper_equals(aName, "param") && this.pNbResus == 0 && this.pMustAddDefaultValue)
			{
				this.addOneParamDefaultValue(this.pCurrentParamTyp);
				this.pNbResus = 0;
			}
		}

		/// <summary>
		/// Parser errors and warnings delivered to error, fatalError and warning are not acted on
		/// here.
		/// </summary>
		[LineNumberTable(1310)]
		public virtual void error(com.lornetro.util.xml.CXmlException ex)
		{
		}

		[LineNumberTable(1319)]
		[Throws(new string[]
		{
			"com.lornetro.util.xml.CXmlException"
		})]
		public virtual void fatalError(com.lornetro.util.xml.CXmlException ex)
		{
		}

		/// <summary>
		/// localAddLineObj and startDocument do nothing in this handler.
		/// </summary>
		[LineNumberTable(1357)]
		public virtual void localAddLineObj(object aObject, int aLevel, string aLine)
		{
		}

		[LineNumberTable(1373)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void startDocument()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			53,
			130,
			111,
			138,
			241,
			69,
			207,
			114,
			114,
			146,
			248,
			70,
			146,
			200,
			255,
			1,
			69,
			141,
			238,
			70,
			141,
			177,
			142,
			244,
			75,
			142,
			213
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void startElement(string aName, com.lornetro.util.xml.CXmlAttributs attrs, string aContent)
		{
			if (this.pTracer.traceLevelFilter(1))
			{
				this.traceStartElement(aName, attrs, aContent);
			}
			// Element names are compared case-sensitively.
			if (java.lang.String.instancehelper_equals(aName, "param"))
			{
				this.pNbParssedParams++;
				this.pCurrentDim = attrs.getIntPropertySecure("dim");
				this.pCurrentNbValue = attrs.getIntPropertySecure("nb");
				this.pCurrentSize = attrs.getIntPropertySecure("size");
				// The "typ" text is turned into a type code by the args object, which may throw;
				// that code is then used for every value until the next "param".
				this.pCurrentParamTyp = this.convertResuTyp(((java.util.Properties)attrs).getProperty("typ"));
				// Example: nb="0" with defaults on becomes 1, so the definition declares the
				// single default value endElement will add if no value arrives.
				if (this.pCurrentNbValue < 1 && this.pMustAddDefaultValue)
				{
					this.pCurrentNbValue = 1;
				}
				// The definition is registered at the start of "param", before any of its values.
				this.addOneParamDef(this.pCurrentDim, this.pCurrentNbValue, this.pCurrentSize, this.pCurrentParamTyp);
				// The value counter restarts for each new parameter.
				this.pNbResus = 0;
				return;
			}
			if (java.lang.String.instancehelper_equals(aName, "resu"))
			{
				// Null or empty "resu" content is skipped and not counted, so that parameter can
				// still receive a default at its end.
				if (aContent != null && java.lang.String.instancehelper_length(aContent) > 0)
				{
					this.addOneParamValue(this.pCurrentParamTyp, aContent);
				}
				return;
			}
			if (java.lang.String.instancehelper_equals(aName, "spgm"))
			{
				// The subprogram name is taken from the "id" attribute of "spgm".
				this.setSpgmName(((java.util.Properties)attrs).getProperty("id"));
				return;
			}
			// "ROOT" is accepted without action; any other unrecognized name ends parsing with an
			// ERR_XML_ELEMENT exception after the element has been traced.
			if (!java.lang.String.instancehelper_equals("ROOT", aName))
			{
				string detailMesg = this.buildErrElementName(aName);
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_XML_ELEMENT, detailMesg);
			}
		}

		/// <summary>
		/// Warnings are ignored like errors.
		/// </summary>
		[LineNumberTable(1513)]
		public virtual void warning(com.lornetro.util.xml.CXmlException ex)
		{
		}
	}
}
