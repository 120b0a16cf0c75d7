/*
 * Turns an XML document whose root element is spgm into the argument list for a remote subprogram
 * call. The constructor checks the root name and its id attribute, then walks the param elements
 * twice. The first pass collects four Integer definition entries per param, and the second turns
 * each resu child into a typed value. It finally packs a level-zero structure, the name, a zero,
 * the definitions list and the values list into one list, which getSrvCallRemoteFuncArgs returns.
 * The integer parsers return -1 instead of throwing when the text is not a valid number.
 */
namespace com.lornetro.testers.x3.clients {
	using System.Runtime.CompilerServices;

	using CLDomDocument = com.lornetro.util.xml.CLDomDocument;
	using CLDomElement = com.lornetro.util.xml.CLDomElement;
	using CClob = com.lornetro.x3.comm.protocol.CClob;

	using IKVM.Attributes;

	internal class CTesterSpgmCall : java.lang.Object {
		/// <summary>
		/// Built once by the constructor with five elements in a fixed order; the getter hands out
		/// this same list.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		internal global::java.util.ArrayList pSrvCallRemoteFuncArgs;
		internal com.lornetro.tracecli.ITracer pTracer;
		internal CLDomDocument pXmlDocument;
		private const string SPGM_NODE_NAME = "spgm";
		private const string ID_ATTR_NAME = "id";
		/// <summary>
		/// Text equal to this in any letter case stands for an empty string value in a resu
		/// element.
		/// </summary>
		internal const string BLANK = "blank";
		internal const string EMPTY = "";
		internal string pSpgmName;
		/// <summary>
		/// Wraps srtToInt32, so a missing or non-numeric string becomes an Integer of -1.
		/// </summary>
		[LineNumberTable(205), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual global::java.lang.Integer instanciateInteger(string aStr) {
			return new global::java.lang.Integer(this.srtToInt32(aStr));
		}

		/// <summary>
		/// Picks the Java object for a type code: codes 44, 45 and 46 give Byte, Short and Integer
		/// through the lenient parsers, 47 gives a BigDecimal, 51 a Date, 124 the string's bytes,
		/// 125 a CClob, 122 the text itself, and any other code gives null.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 89, 98, 159, 44, 150, 149, 149, 138, 139, 138, 138, 131 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object instanciateObjectValue(int aResuType, string aResuVal) {
			
			switch (aResuType)
			{
				case 44:
				{
					return new global::java.lang.Byte(this.srtToInt8(aResuVal));
				}
 
				case 45:
				{
					return new global::java.lang.Short(this.srtToInt16(aResuVal));
				}
 
				case 46:
				{
					return new global::java.lang.Integer(this.srtToInt32(aResuVal));
				}
 
				case 47:
				{
					// Unlike the integer cases this parse is not guarded, so text that is not a
					// decimal number throws out of this method.
					return new global::java.math.BigDecimal(aResuVal);
				}
 
				case 51:
				{
					return this.instanciateDateValue(aResuVal);
				}
 
				case 124:
				{
					return global::java.lang.String.instancehelper_getBytes(aResuVal);
				}
 
				case 125:
				{
					return new CClob(aResuVal);
				}
 
				case 122:
				{
					return aResuVal;
				}
 
 
			}
			return null;
		}

		/// <summary>
		/// Parses a decimal int; any failure, such as null, empty or out-of-range text, gives -1.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 79, 98, 191, 0, 3, 98, 131 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int srtToInt32(string aStr) {
			int result;
			try {
				result = java.lang.Integer.parseInt(aStr);
			} catch (System.Exception ex) {
				global::java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if(e == null)
					throw;
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Parses as an int and then narrows it: a value above 127 becomes minus its excess over
		/// 127 (e.g. "200" gives -73), other values are cast directly, and a parse failure gives
		/// -1, all before the final cast to byte.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 76, 162, 136, 102, 139, 187, 3, 98, 131 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual byte srtToInt8(string aStr) {
			sbyte result;
			try {
				int val = java.lang.Integer.parseInt(aStr);
				if(val > 127) {
					result = (sbyte)((val - 127) * -1);
				} else {
					result = ((sbyte)(sbyte)val);
				}
			} catch (System.Exception ex) {
				global::java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if(e == null)
					throw;
				result = -1;
			}
			return (byte)result;
		}

		/// <summary>
		/// Uses Short.parseShort, so text outside -32768 to 32767 fails like non-numeric text and
		/// gives -1.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 82, 66, 191, 0, 3, 98, 131 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual short srtToInt16(string aStr) {
			short result;
			try {
				result = java.lang.Short.parseShort(aStr);
			} catch (System.Exception ex) {
				global::java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if(e == null)
					throw;
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Expects at least eight characters in year, month, day order; shorter text makes
		/// substring throw, and a non-numeric part becomes -1 through srtToInt32.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 95, 130, 118, 114, 112, 103, 106, 137 }), MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.Date instanciateDateValue(string aResuVal) {
			// Calendar takes the full year and counts months from 0, e.g. "20240315" gives 2024, 2 and
			// 15.
			int annee = this.srtToInt32(global::java.lang.String.instancehelper_substring(aResuVal, 0, 4));
			int mois = this.srtToInt32(global::java.lang.String.instancehelper_substring(aResuVal, 4, 6)) - 1;
			int jour = this.srtToInt32(global::java.lang.String.instancehelper_substring(aResuVal, 6, 8));
			// The instance starts at the current moment and set changes only the year, month and
			// day, so the returned Date keeps the current time of day.
			global::java.util.Calendar cal = global::java.util.Calendar.getInstance();
			cal.@set(annee, mois, jour);
			return cal.getTime();
		}

		/// <summary>
		/// Returns a description holding only the subprogram name, built by
		/// CStringFacilities.addInStringDescr.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 72, 162, 103, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string toStringDescr() {
			global::java.lang.StringBuilder _out = new global::java.lang.StringBuilder();
			com.lornetro.util.CStringFacilities.addInStringDescr(_out, "SpgmName", this.pSpgmName);
			return _out.toString();
		}

		[Signature("()Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		[LineNumberTable(183)]
		public virtual global::java.util.ArrayList getSrvCallRemoteFuncArgs() {
			return this.pSrvCallRemoteFuncArgs;
		}

		/// <summary>
		/// Appends four Integers for one param, always in the order dim, nb, size, typ; the three
		/// numeric attributes go through the lenient parser and become -1 when missing or invalid.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		[Signature("(ILcom/lornetro/util/xml/CLDomElement;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		[LineNumberTable(new byte[] { 159, 107, 130, 109, 105, 137, 109, 105, 137, 110, 107, 138, 110, 106, 112, 106 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void addOneParamDef(int aParamIdx, com.lornetro.util.xml.CLDomElement aParamElmt, global::java.util.ArrayList aSousProgParamsDefs) {
			string valDim = aParamElmt.getAttribute("dim");
			java.lang.Integer intDim = this.instanciateInteger(valDim);
			aSousProgParamsDefs.@add(intDim);
			string valNb = aParamElmt.getAttribute("nb");
			java.lang.Integer intNb = this.instanciateInteger(valNb);
			aSousProgParamsDefs.@add(intNb);
			string valSize = aParamElmt.getAttribute("size");
			java.lang.Integer intSize = this.instanciateInteger(valSize);
			aSousProgParamsDefs.@add(intSize);
			string valTyp = aParamElmt.getAttribute("typ");
			int resuType = com.lornetro.x3.comm.protocol.defs.CDefXmlTags.xmlAttribTypToResuTyp(valTyp);
			// The definitions list stores the mapped type plus 256 (e.g. a mapped type of 46 is
			// stored as 302), whereas the value pass uses the mapped type unchanged.
			java.lang.Integer intTyp = new global::java.lang.Integer(resuType + 256);
			aSousProgParamsDefs.@add(intTyp);
		}

		/// <summary>
		/// Appends one value for a resu element, converted according to the param's mapped type; an
		/// unknown type appends null.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		[Signature("(ILcom/lornetro/util/xml/CLDomElement;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		[LineNumberTable(new byte[] { 159, 101, 162, 136, 110, 167, 138, 137 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void addOneParamValue(int wTypeS, com.lornetro.util.xml.CLDomElement aResuElmt, global::java.util.ArrayList aSousProgParamsValues) {
			string resuVal = ((com.lornetro.util.xml.CLDomNode)aResuElmt).getTextValue();
			// The replacement happens before conversion, so a blank integer value reaches the
			// parsers as empty text and becomes -1.
			if(global::java.lang.String.instancehelper_equalsIgnoreCase(resuVal, BLANK)) {
				resuVal = "";
			}

			object instValeur = this.instanciateObjectValue(wTypeS, resuVal);
			aSousProgParamsValues.@add(instValeur);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 127, 130, 105, 104, 104, 105, 145, 104, 115, 123, 173, 146, 118, 241, 70, 135, 142, 106, 100, 103, 120, 233, 72, 136, 142, 106, 100, 138, 113, 148, 143, 106, 100, 103, 113, 109, 137, 103, 230, 69, 108, 120, 115, 115, 110, 143 }), MethodImpl(MethodImplOptions.NoInlining)]
		public CTesterSpgmCall(com.lornetro.tracecli.ITracer aTracer, CLDomDocument aXmlDocument) {
			
			{
				this.pTracer = aTracer;
				this.pXmlDocument = aXmlDocument;
				// The checks run in order: the document is not null, the root is named spgm, and
				// the id is not empty; each failure throws java.lang.Exception before any list is
				// built.
				if(this.pXmlDocument == null) {
					throw new global::java.lang.Exception("aXmlDocument must be not null.");
				}

				com.lornetro.util.xml.CLDomElement racine = aXmlDocument.getDocumentElement();
				if(!global::java.lang.String.instancehelper_equals(((com.lornetro.util.xml.CLDomNode)racine).getLocalName(), (object)SPGM_NODE_NAME)) {
					string message = global::java.lang.String.format("The root element [%s] of the aXmlDocument must be \'spgm\'.", new object[] { ((com.lornetro.util.xml.CLDomNode)racine).getLocalName() });
					throw new global::java.lang.Exception(message);
				}

				this.pSpgmName = racine.getAttribute(ID_ATTR_NAME);
				if(this.pSpgmName == null || global::java.lang.String.instancehelper_length(this.pSpgmName) == 0) {
					throw new global::java.lang.Exception("The \'spgm\' root element of the aXmlDocument must have an \'id\' attribute.");
				}

				global::java.util.ArrayList sousProgParamsDefs = new global::java.util.ArrayList();
				com.lornetro.util.xml.CLDomNodeList paramsNodeList = racine.getElementsByTagName("param");
				int paramsCount = paramsNodeList.getLength();
				// Definitions and values are kept in separate lists, so each param adds exactly
				// four definition entries but as many value entries as it has resu children,
				// possibly none.
				for (int paramIdx = 0; paramIdx < paramsCount; ++paramIdx) {
					this.addOneParamDef(paramIdx, ((com.lornetro.util.xml.CLDomElement)(object)paramsNodeList.item(paramIdx)), sousProgParamsDefs);
				}

				global::java.util.ArrayList sousProgParamsValues = new global::java.util.ArrayList();
				paramsNodeList = racine.getElementsByTagName("param");
				paramsCount = paramsNodeList.getLength();
				for (int paramIdx = 0; paramIdx < paramsCount; ++paramIdx) {
					com.lornetro.util.xml.CLDomElement paramElmt = (com.lornetro.util.xml.CLDomElement)(object)paramsNodeList.item(paramIdx);
					int paramTyp = com.lornetro.x3.comm.protocol.defs.CDefXmlTags.xmlAttribTypToResuTyp(paramElmt.getAttribute("typ"));
					com.lornetro.util.xml.CLDomNodeList resuNodeList = paramElmt.getElementsByTagName("resu");
					int resuCount = resuNodeList.getLength();
					for (int resuIdx = 0; resuIdx < resuCount; ++resuIdx) {
						CLDomElement resuElmt = (com.lornetro.util.xml.CLDomElement)(object)resuNodeList.item(resuIdx);
						this.addOneParamValue(paramTyp, resuElmt, sousProgParamsValues);
					}
				}

				this.pSrvCallRemoteFuncArgs = new global::java.util.ArrayList();
				// Both lists are complete when they are added; the result holds five elements,
				// with the definitions fourth and the values fifth.
				this.pSrvCallRemoteFuncArgs.@add(com.lornetro.x3.comm.protocol.CStructIst.getLevelZeroStructIst(this.pTracer));
				this.pSrvCallRemoteFuncArgs.@add(this.pSpgmName);
				this.pSrvCallRemoteFuncArgs.@add(global::java.lang.Integer.valueOf(0));
				this.pSrvCallRemoteFuncArgs.@add(sousProgParamsDefs);
				this.pSrvCallRemoteFuncArgs.@add(sousProgParamsValues);
				return ;
			}
		}
	}
}
