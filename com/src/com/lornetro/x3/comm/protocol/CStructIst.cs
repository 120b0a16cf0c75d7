/*
 * Holds a fixed-length instance identifier in a private byte array and converts it between wire
 * bytes, a hexadecimal text and the description and trace forms. Every constructor allocates
 * exactly LEN_OF_IST bytes. Short input is padded with zeros and long input is cut, so the other
 * methods index 0 to LEN_OF_IST-1 without checks. getAlphanumCodage is the one text encoder:
 * getXmlValue, toStringDescr, toString and both describers go through it. A null or blank text
 * gives the same all-zero ist that getLevelZeroStructIst builds.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// Instance identifier (ist) of a server object: TYPE_IST_LEN bytes on the wire, written as
	/// upper-case hexadecimal (its alphanumeric form) in XML and descriptions. The level zero
	/// ist (all bytes 0) designates no instance.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CStructIst : java.lang.Object, IDescriber, ITraceDescriber
	{
		// Taken from CDefNodeArg.TYPE_IST_LEN, so a change there changes every buffer, loop bound
		// and text length in this class together.
		public const int LEN_OF_IST = CDefNodeArg.TYPE_IST_LEN;

		internal const string LIB_IST = "ist";

		// The index of a character here is its nibble value: encoding uses charAt and decoding
		// uses indexOf after upper-casing.
		private const string HEXA_DIGITS = "0123456789ABCDEF";

		// The reference is readonly but the bytes are not; getBytes hands out a clone so callers
		// cannot change them.
		private readonly byte[] pIst;

		private ITracer pTracer;

		private bool pTraceOn;

		public static CStructIst getLevelZeroStructIst()
		{
			return getLevelZeroStructIst(CTracerNull.getInstance());
		}

		public static CStructIst getLevelZeroStructIst(ITracer aTracer)
		{
			return new CStructIst(aTracer, false, new byte[LEN_OF_IST], 0, LEN_OF_IST);
		}

		public CStructIst(ITracer aTracer, bool aTraceOn, byte[] aStream, int aOffset, int aLength)
		{
			this.pTracer = aTracer;
			this.pTraceOn = aTraceOn;
			this.pIst = new byte[LEN_OF_IST];
			// Copies min(aLength, LEN_OF_IST) bytes, so aLength 2 fills the first two bytes and
			// leaves the rest zero; arraycopy throws if aStream has fewer bytes than that after
			// aOffset.
			java.lang.System.arraycopy(aStream, aOffset, this.pIst, 0, java.lang.Math.min(aLength, LEN_OF_IST));
		}

		public CStructIst(ITracer aTracer, string aAlphanumCodage)
			: this(aTracer, false, aAlphanumCodage)
		{
		}

		/// <summary>
		/// Reads the hexadecimal form, or the character form of LEN_OF_IST characters that the
		/// callers write (e.g. "A,@,@0"), one byte a character; a null or empty text gives the level
		/// zero ist and any other text raises CCommException 54.
		/// </summary>
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public CStructIst(ITracer aTracer, bool aTraceOn, string aAlphanumCodage)
		{
			this.pTracer = aTracer;
			this.pTraceOn = aTraceOn;
			this.pIst = new byte[LEN_OF_IST];
			if (aAlphanumCodage == null)
			{
				return;
			}
			// Trimming ignores surrounding spaces, so a text of spaces only also ends as the level
			// zero ist.
			string codage = java.lang.String.instancehelper_trim(aAlphanumCodage);
			if (java.lang.String.instancehelper_length(codage) == 0)
			{
				return;
			}
			// This test runs before the hexadecimal one, so a text of exactly LEN_OF_IST
			// characters is always read as raw characters, one byte each, with the cast keeping
			// only the low 8 bits of each character.
			if (java.lang.String.instancehelper_length(codage) == LEN_OF_IST)
			{
				for (int i = 0; i < LEN_OF_IST; i++)
				{
					this.pIst[i] = (byte)java.lang.String.instancehelper_charAt(codage, i);
				}
				return;
			}
			// Any length other than LEN_OF_IST or twice it is rejected with ERR_CONFIG.
			if (java.lang.String.instancehelper_length(codage) != LEN_OF_IST * 2)
			{
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_CONFIG, java.lang.String.format("The ist [%s] is not valid, it must have %d hexadecimal digits.", new object[]
				{
					aAlphanumCodage,
					java.lang.Integer.valueOf(LEN_OF_IST * 2)
				}));
			}
			// Upper-casing lets lower-case digits match HEXA_DIGITS.
			codage = java.lang.String.instancehelper_toUpperCase(codage);
			for (int i = 0; i < LEN_OF_IST; i++)
			{
				int high = java.lang.String.instancehelper_indexOf(HEXA_DIGITS, java.lang.String.instancehelper_charAt(codage, 2 * i));
				int low = java.lang.String.instancehelper_indexOf(HEXA_DIGITS, java.lang.String.instancehelper_charAt(codage, 2 * i + 1));
				if (high < 0 || low < 0)
				{
					throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_CONFIG, java.lang.String.format("The ist [%s] is not valid, it must be hexadecimal.", new object[] { aAlphanumCodage }));
				}
				// Example: "3f" gives high 3 and low 15, so the byte is 0x3F (63).
				this.pIst[i] = (byte)((high << 4) | low);
			}
		}

		public virtual string getAlphanumCodage()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(LEN_OF_IST * 2);
			for (int i = 0; i < LEN_OF_IST; i++)
			{
				// A C# byte is unsigned, so the shift and mask give 0 to 15; byte 0xA5 is written
				// "A5".
				stringBuilder.append(java.lang.String.instancehelper_charAt(HEXA_DIGITS, (this.pIst[i] >> 4) & 0xF));
				stringBuilder.append(java.lang.String.instancehelper_charAt(HEXA_DIGITS, this.pIst[i] & 0xF));
			}
			return stringBuilder.toString();
		}

		public virtual bool isLevelZero()
		{
			for (int i = 0; i < LEN_OF_IST; i++)
			{
				if (this.pIst[i] != 0)
				{
					return false;
				}
			}
			return true;
		}

		public virtual byte[] getBytes()
		{
			// A clone, so callers never alias pIst.
			return (byte[])this.pIst.Clone();
		}

		public virtual string getXmlValue()
		{
			return this.getAlphanumCodage();
		}

		/// <summary>
		/// Writes the LEN_OF_IST bytes at aOffset and gives the offset after them.
		/// </summary>
		public virtual int serialize(byte[] aStream, int aOffset)
		{
			// aStream must have room for LEN_OF_IST bytes from aOffset on, or arraycopy throws.
			java.lang.System.arraycopy(this.pIst, 0, aStream, aOffset, LEN_OF_IST);
			return aOffset + LEN_OF_IST;
		}

		public virtual int getLengthOfDescr()
		{
			// Size hint: two hex characters a byte plus 4 spare characters.
			return 4 + LEN_OF_IST * 2;
		}

		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LIB_IST, this.getAlphanumCodage());
			return aSB;
		}

		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LIB_IST, new string[] { this.getAlphanumCodage() });
			return aTB;
		}

		public virtual string toStringDescr()
		{
			return this.getAlphanumCodage();
		}

		public override string toString()
		{
			return this.getAlphanumCodage();
		}
	}
}
