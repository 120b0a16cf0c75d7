/*
 * Holds one protocol node element as a numeric type code, a length and an optional info text, and
 * renders it as a description, a trace entry or XML attributes. Subclasses supply the mapping
 * between type codes, labels and lengths through the three abstract methods, which both
 * constructors call to fill pType and pLength. All three renderers follow one rule: the type label
 * is always written, the length only when positive or equal to LEN_VARIABLE, and the info only
 * when non-empty. toStringDescr and toXml size a fresh builder from getLengthOfDescr or
 * getLengthOfXml and pass it to the matching renderer.
 */
using IKVM.Attributes;
using java.lang;
using com.lornetro.util;
using System.Runtime.CompilerServices;


namespace com.lornetro.x3.comm.protocol.defs
{

	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public abstract class CDefNodeElement : java.lang.Object, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		// Marker stored in pLength for elements without a fixed size; the renderers write
		// LEN_VARIABLE_LIB for it instead of the number.
		internal const int LEN_VARIABLE = -1;
		internal const string LEN_VARIABLE_LIB = "variable";
		internal const string TYPE_UNKNOWN_LIB = "unknown type";
		
		// Code that CDefNodeExtend's label lookup returns when no label matches.
		internal const int TYPE_UNKNWON = 0;
		protected internal string pInfo;
        // Set once from typeToLength in the constructors; 0 or any negative value other than -1 is
        // left out of every rendering.
        protected internal int pLength;
        protected internal int pType;
        
		[LineNumberTable(105)]
		public virtual string getInfo()
		{
			return pInfo;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(146)]
		public virtual string getTypeInString()
		{
			return typeToString(pType);
		}
		
		[LineNumberTable(141)]
		public virtual int getType()
		{
			return pType;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 66, 114, 106, 116, 106, 113, 
			122
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "typ", getTypeInString());
			// Example: pLength 4 writes len=4, -1 writes len=variable, and 0 writes no len entry
			// at all.
			if (pLength > 0)
			{
				CStringFacilities.addInStringDescr(aSB, "len", pLength);
			}
			else if (pLength == -1)
			{
				CStringFacilities.addInStringDescr(aSB, "len", LEN_VARIABLE_LIB);
			}
			if (hasInfo())
			CStringFacilities.addInStringDescr(aSB, "inf", pInfo);
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 162, 124, 106, 117, 106, 123, 
			127, 5
		})]
		public virtual tracecli.CTraceBuffer addDescrInTB(tracecli.CTraceBuffer aTB)
		{
			// Same three steps and the same length rule as addDescrInSB, so the trace and
			// description outputs stay aligned.
			aTB.appendDescr("typ", new string[1] { getTypeInString() });
			if (pLength > 0)
			{
				aTB.appendDescr("len", pLength);
			}
			else if (pLength == -1)
			{
				aTB.appendDescr("len", new string[1] { LEN_VARIABLE_LIB });
			}
			if (hasInfo())
			aTB.appendDescr("inf", new string[1] { pInfo });
			return aTB;
		}
		
		[LineNumberTable(124)]
		public virtual int getLengthOfDescr()
		{
			// Fixed starting capacity for the description builder; a StringBuilder grows past it
			// when the text is longer.
			return 128;
		}
		
		[LineNumberTable(132)]
		internal virtual int getLengthOfXml()
		{
			return 128;
		}
		
		internal abstract int typeToLength(int aType);
        
		internal abstract int typeInStringToStype(string aType);
        
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(151)]
		internal virtual bool hasInfo()
		{
			// Null and empty info both count as absent, so neither produces an inf entry.
			return pInfo != null && java.lang.String.instancehelper_length(pInfo) > 0;
		}
		
		internal abstract string typeToString(int aType);
        
		// Writes XML attributes. A positive length is written as a number, and a variable length
		// as "variable".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 98, 114, 105, 116, 106, 113, 
			154
		})]
		internal virtual StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			CStringFacilities.addInStringAttributs(aSB, "typ", getTypeInString());
			if (pLength > 0)
			{
				CStringFacilities.addInStringAttributs(aSB, "len", pLength);
			}
			else if (pLength == -1)
			{
				CStringFacilities.addInStringAttributs(aSB, "len", LEN_VARIABLE_LIB);
			}
			if (hasInfo())
			CStringFacilities.addInStringAttributs(aSB, "inf", pInfo);
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 105, 104, 115, 104
		})]
		internal CDefNodeElement(int aType, string aInfo)
		{
			pType = aType;
			// typeToLength is an override called before the subclass constructor body runs, so an
			// override must rely only on its argument.
			pLength = typeToLength(pType);
			pInfo = aInfo;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 66, 105, 110, 115, 104
		})]
		internal CDefNodeElement(string aType, string aInfo)
		{
			// The label is turned into a code first, and the length is then derived from that
			// code, so an unmatched label gets the length of whatever code the lookup falls back
			// to.
			pType = typeInStringToStype(aType);
			pLength = typeToLength(pType);
			pInfo = aInfo;
		}
		
		[LineNumberTable(114)]
		public virtual int getLength()
		{
			return pLength;
		}
		
		[LineNumberTable(156)]
		internal virtual bool isType(int aType)
		{
			return pType == aType;
		}
		
		[LineNumberTable(165)]
		internal virtual bool isVariableLength()
		{
			// Compares with the literal -1, which is the value of LEN_VARIABLE.
			return pLength == -1;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 99, 130, 104
		})]
		internal virtual void setInfo(string aInfo)
		{
			pInfo = aInfo;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(184)]
		public virtual string toStringDescr()
		{
			// The builder capacity comes from the overridable getLengthOfDescr, so a subclass can
			// resize it without changing this method.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(189)]
		internal virtual string toXml()
		{
			return addXmlViewInBuffer(new StringBuilder(getLengthOfXml())).toString();
		}
	}
}
