/*
 * Base for protocol segments whose body, after a fixed header, is a list of typed arguments.
 * initArgs builds a CNodeListOfArgs from an argument definition. loadArgs then fills that list
 * from the segment stream, starting past the header, or setArgsValues assigns values from a caller
 * list. Typed getters fetch an argument by position or identifier, check its type code and cast
 * it, and throw a CCommException on mismatch. The complete size starts at the constructor value
 * and grows only through extendSize, and every description includes the argument count before
 * deferring to CSegment.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
	public abstract class CSegmentArgs : CSegment
	{
		/// <summary>
		/// Labels that match the literal keys written by buildMessageUnMatch, setArgsValues and the
		/// description methods.
		/// </summary>
		internal const string LABEL_ARG = "Arg";

		internal const string LABEL_ARGS = "Args";

		internal const string LABEL_COMPLETE_SIZE = "CompleteSize";

		internal const string LABEL_NB_ARG = "NbArgs";

		internal const string LABEL_RIGHT_CLASS = "this is a class";

		internal const string LABEL_UNMATCH_CLASS = "type unmatch, not a class";

		internal const string LIB_METHOD_INITARGS = "initArgs";

		internal const string LIB_METHOD_SETARGS = "setArgsValues";

		/// <summary>
		/// Set by the constructor to the size expected for the fixed part, then raised only through
		/// extendSize as extensions are read.
		/// </summary>
		private int pCompleteSize;

		/// <summary>
		/// Offset in the stream where arguments begin; loadArgs passes it to the list's load so
		/// reading starts after the header bytes.
		/// </summary>
		internal int pHeaderSize;

		/// <summary>
		/// Null until initArgs runs, and null again after dispose. hasArgs and getNbArgs read null
		/// as having no arguments, while the typed getters and loadArgs dereference it directly and
		/// so require initArgs first.
		/// </summary>
		protected internal CNodeListOfArgs pListOfArgs;

		/// <summary>
		/// The argument list is created later, by initArgs, only for definitions that have
		/// arguments.
		/// </summary>
		protected internal CSegmentArgs(ITracer aTracer, bool aTraceThisSegmentOn, ESegmentKind aSegKind, int aHeaderSize, int aCompleteSize)
			: base(aTracer, aTraceThisSegmentOn, aSegKind)
		{
			pHeaderSize = aHeaderSize;
			pCompleteSize = aCompleteSize;
			pListOfArgs = null;
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Writes the argument count ahead of the base description; the count is 0 when
			// initArgs never ran.
			aTB.appendDescr("NbArgs", getNbArgs());
			base.addDescrInTB(aTB);
			return aTB;
		}

		/// <summary>
		/// Counts from the list only when it exists, so a segment without argument definitions
		/// reports 0 instead of failing.
		/// </summary>
		public virtual int getNbArgs()
		{
			int result;
			if (hasArgs())
			{
				result = pListOfArgs.size();
			}
			else
			{
				result = 0;
			}
			return result;
		}

		public virtual CNodeArgString getNodeArgString(int aIdx)
		{
			// Each typed getter fetches the node, checks that it reports the expected type code
			// and casts it. The code passed to isType must pair with the cast target, or a node
			// that passes the check would fail the cast with an InvalidCastException instead of
			// the CCommException.
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgString result;
			if (arg.isType(96))
			{
				result = (CNodeArgString)arg;
			}
			else
			{
				// The mismatch message carries the segment description, the requested index and
				// the two class names, as built by buildMessageUnMatch.
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgString).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgInt getNodeArgInt(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgInt result;
			if (arg.isType(64))
			{
				result = (CNodeArgInt)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgInt).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		public override void dispose()
		{
			// Base disposal runs first, then the list is dropped so that hasArgs reports false
			// afterwards.
			base.dispose();
			pListOfArgs = null;
		}

		public virtual bool hasArgs()
		{
			return pListOfArgs != null;
		}

		public override CTraceBuffer addDescrFullInTB(CTraceBuffer aTB, int aDescrLevel)
		{
			aTB.appendDescr("NbArgs", getNbArgs());
			base.addDescrFullInTB(aTB, aDescrLevel);
			return aTB;
		}

		public virtual void setArgsValues(java.util.ArrayList aArgsValues)
		{
			try
			{
				// Without a list from initArgs, the exception thrown here lands in the same catch
				// as any failure from the list's own setArgsValues.
				if (pListOfArgs == null)
				{
					throw new java.lang.Exception("No Arguments to set : verify the definition of the segment.");
				}
				pListOfArgs.setArgsValues(aArgsValues);
			}
			catch (System.Exception ex)
			{
				// Every failure is mapped to a .NET exception and rethrown as a CCommException
				// with ERR_ARG_PROTOCOL. The message names the concrete segment class and the
				// number of received values, and the mapped exception is attached as a parameter.
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
				stringBuilder.append("ERROR SETTING ARGUMENTS VALUES");
				CStringFacilities.addInStringDescr(stringBuilder, "SegmentTyp", ikvm.runtime.Util.getClassFromObject(this).getSimpleName());
				CStringFacilities.addInStringDescr(stringBuilder, "NbReceivedArgsValues", aArgsValues.size());
				throw new CCommException(CCommException.ERR_ARG_PROTOCOL, stringBuilder.toString(), new object[] { e });
			}
		}

		internal virtual void initArgs(com.lornetro.x3.comm.protocol.defs.CDefNodeArgs aDefinitionArgs, int protocolVersion)
		{
			// Replaces any existing list with one built from the definition for the given protocol
			// version; the list shares this segment's tracer and trace flag.
			pListOfArgs = new CNodeListOfArgs(pTracer, pTraceThisSegmentOn, aDefinitionArgs, protocolVersion);
			// Tracing runs only when this segment's tracing is on and the tracer accepts level 10.
			// The buffer taken with popTraceBuffer is given back with pushTraceBuffer after use.
			if (pTraceThisSegmentOn && pTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("initArgs");
				pListOfArgs.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		protected internal virtual void loadArgs(int protocolVersion)
		{
			// Parses the arguments from this segment's stream starting at pHeaderSize, so initArgs
			// must have run before this call.
			pListOfArgs.load(getStream(), pHeaderSize, protocolVersion);
		}

		public virtual CNodeArgShort getNodeArgShort(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgShort result;
			if (arg.isType(48))
			{
				result = (CNodeArgShort)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgShort).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		public override java.lang.StringBuilder addDescrFullInSB(java.lang.StringBuilder aSB, bool aMultiLine)
		{
			// With arguments, the list writes its own description; without them, only NbArgs with
			// value 0 is written.
			if (getNbArgs() > 0)
			{
				pListOfArgs.addDescrInSB(aSB);
			}
			else
			{
				CStringFacilities.addInStringDescr(aSB, "NbArgs", getNbArgs());
			}
			// In multi-line mode, a newline separates the argument part from the base description.
			if (aMultiLine)
			{
				aSB.append('\n');
			}
			base.addDescrFullInSB(aSB, aMultiLine);
			return aSB;
		}

		/// <summary>
		/// The text is the segment's short description, then Arg with the id, then the two classes
		/// under their labels, in the order the caller passes them.
		/// </summary>
		protected internal virtual string buildMessageUnMatch(string aId, global::java.lang.Class aUnMatchClass, global::java.lang.Class aRightClass)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(256);
			addDescrInSB(stringBuilder);
			CStringFacilities.addInStringDescr(stringBuilder, "Arg", aId);
			CStringFacilities.addInStringDescr(stringBuilder, "type unmatch, not a class", CStringFacilities.getClasseName(aUnMatchClass));
			CStringFacilities.addInStringDescr(stringBuilder, "this is a class", CStringFacilities.getClasseName(aRightClass));
			return stringBuilder.toString();
		}

		protected internal virtual string buildMessageUnMatch(int aIdx, global::java.lang.Class aUnMatchClass, global::java.lang.Class aRightClass)
		{
            // The index becomes text, so 3 becomes "3", and both overloads share one message
            // format.
            return buildMessageUnMatch("" + aIdx, aUnMatchClass, aRightClass);
		}

		public virtual CNodeArgByte getNodeArgByte(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgByte result;
			if (arg.isType(16))
			{
				result = (CNodeArgByte)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgByte).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgIst getNodeArgIst(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgIst result;
			if (arg.isType(128))
			{
				result = (CNodeArgIst)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgIst).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgString getNodeArgString(string aId)
		{
			// Same check and cast as the index getters, but the node is looked up by identifier.
			CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgString result;
			if (nodeArg.isType(96))
			{
				result = (CNodeArgString)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgString).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public override java.lang.StringBuilder addDescrFullInSB(java.lang.StringBuilder aSB)
		{
			// Short form: always single-line.
			return addDescrFullInSB(aSB, false);
		}

		public virtual CNodeArgInt getNodeArgInt(string aId)
		{
            CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgInt result;
			if (nodeArg.isType(64))
			{
				result = (CNodeArgInt)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgInt).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgTblResuOld getNodeArgTblResuOld(string aId)
		{
			CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgTblResuOld result;
			if (nodeArg.isType(145))
			{
				result = (CNodeArgTblResuOld)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgTblResuOld).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgTblResu getNodeArgTblResu(string aId)
		{
			CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgTblResu result;
			if (nodeArg.isType(81))
			{
				result = (CNodeArgTblResu)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgTblResu).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgIst getNodeArgIst(string aId)
		{
			CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgIst result;
			if (nodeArg.isType(128))
			{
				result = (CNodeArgIst)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgIst).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgResu getNodeArgResu(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgResu result;
			if (arg.isType(80))
			{
				result = (CNodeArgResu)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgResu).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgShort getNodeArgShort(string aId)
		{
			CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgShort result;
			if (nodeArg.isType(48))
			{
				result = (CNodeArgShort)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgShort).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgByte getNodeArgByte(string aId)
		{
			CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgByte result;
			if (nodeArg.isType(16))
			{
				result = (CNodeArgByte)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgByte).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgTblResuOld getNodeArgTblResuOld(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgTblResuOld result;
			if (arg.isType(145))
			{
				result = (CNodeArgTblResuOld)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgTblResuOld).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgTblByte getNodeArgTblByte(string aId)
		{
			CNodeArg nodeArg = pListOfArgs.getArg(aId);
			CNodeArgTblByte result;
			if (nodeArg.isType(17))
			{
				result = (CNodeArgTblByte)nodeArg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aId, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgTblByte).TypeHandle), ikvm.runtime.Util.getClassFromObject(nodeArg)));
				throw ex;
			}
			return result;
		}

		public virtual CNodeArgTblParam getNodeArgTblParam(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgTblParam result;
			if (arg.isType(113))
			{
				result = (CNodeArgTblParam)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgTblParam).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Untyped lookup with no type check, leaving the caller to test isType.
		/// </summary>
		internal virtual CNodeArg getNodeArg(string aId)
		{
			return pListOfArgs.getArg(aId);
		}

		public virtual int getCompleteSize()
		{
			// Expected total size: the constructor value plus every extendSize amount.
			return pCompleteSize;
		}

		internal virtual void extendSize(int aExtend)
		{
			// Example: a segment constructed with 20, extended by 8 and then by 4, reports 28 and
			// then 32. No bound is checked, so a negative amount lowers the size.
			pCompleteSize += aExtend;
		}

		public virtual CNodeArgTblByte getNodeArgTblByte(int aIdx)
		{
			CNodeArg arg = pListOfArgs.getArg(aIdx);
			CNodeArgTblByte result;
			// Uses the same type code as getNodeArgTblByte(string), so both overloads accept the
			// same nodes.
			if (arg.isType(17))
			{
				result = (CNodeArgTblByte)arg;
			}
			else
			{
				CCommException ex = new CCommException(CCommException.LOGICAL_ERROR, buildMessageUnMatch(aIdx, ByteCodeHelper.getClassFromTypeHandle(typeof(CNodeArgTblByte).TypeHandle), ikvm.runtime.Util.getClassFromObject(arg)));
				throw ex;
			}
			return result;
		}
	}
}
