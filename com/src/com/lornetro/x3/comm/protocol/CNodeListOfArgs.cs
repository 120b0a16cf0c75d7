/*
 * Holds the ordered arguments of one protocol node. It builds one typed argument object per entry
 * of a node-arguments definition, then hands loading, value setting, serialization and description
 * to those objects in index order. The constructor sizes the array from the definition and calls
 * initArgs, which picks a concrete argument class from each entry's type code. Values arrive
 * either from a byte stream through load or from a list through setArgsValues. Both record in
 * pNbSettedArgs how many leading arguments received a value, and getSerializedLength and serialize
 * cover only those.
 */
#pragma warning disable 109

namespace com.lornetro.x3.comm.protocol
{
	public class CNodeListOfArgs : global::java.lang.Object, global::com.lornetro.util.IDescriber, global::com.lornetro.tracecli.ITraceDescriber
	{
		internal const string LABEL_NB_ARGS = "NbArgs";
		internal const string LIB_ARGIDX = "ArgIdx";
		internal const string LIB_ARGTYP = "ArgTyp";
		internal const string LIB_ARGSERIALLEN = "ArgSerializedLen";
		internal const string LIB_SERIALLEN = "SerializedLen";
		internal const string LIB_METHOD_IA = "initArgs";
		internal const string LIB_METHOD_GSL = "getSerializedLength";
		/// <summary>
		/// Character budget per entry, used by getLengthOfDescr to presize description builders.
		/// </summary>
		internal const int LEN_OF_DESCR = 32;
		internal const string LIB_METHOD_SETARGSVALUE = "setArgsValue";

		private global::com.lornetro.x3.comm.protocol.CNodeArg[] pArgs;
		/// <summary>
		/// Fixed at construction to the definition's size; it is also the length of pArgs.
		/// </summary>
		private int pNbArgs;
		/// <summary>
		/// Count of leading arguments that got a value from the latest load or setArgsValues. It
		/// stays 0 before either runs, so serialization then covers nothing.
		/// </summary>
		private int pNbSettedArgs;
		private global::com.lornetro.x3.comm.protocol.defs.CDefNodeArgs pNodeDefinitionArgs;
		private global::com.lornetro.tracecli.ITracer pTracer;
		/// <summary>
		/// Passed unchanged to every child argument; it gates the per-argument traces here.
		/// </summary>
		private bool pTraceThisArgOn;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 130, 99, 141, 142, 155, 109, 109, 110, 124, 112, 173, 255, 160, 
125, 69, 124, 198, 124, 198, 124, 198, 124, 198, 124, 198, 127, 
2, 198, 124, 198, 127, 2, 198, 124, 198, 124, 198, 127, 
2, 198, 127, 2, 198, 127, 2, 198, 127, 2, 198, 124, 
195, 124, 195, 124, 195, 252, 70, 170 })]
		private void initArgs(global::com.lornetro.x3.comm.protocol.defs.CDefNodeArgs aNodeDefinitionArgs, int protocolVersion)
		{
			for (int idx = 0; idx < pNbArgs; idx++)
			{
				global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg nodeArgDef = ((global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg) aNodeDefinitionArgs.get(idx));
				
				// The trace is written before the argument object exists, so it describes only the
				// definition's index and type.
				if (pTraceThisArgOn && pTracer.traceLevelFilter(10))
				{
					global::com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
					tb.appendMethodName(LIB_METHOD_IA);
					tb.appendDescr(LIB_ARGIDX, idx);
					tb.appendDescr(LIB_ARGTYP, new System.String[]{nodeArgDef.getTypeInString()});
					pTracer.trace(this, 9, tb);
					pTracer.pushTraceBuffer(tb);
				}
				
				// The type code selects the concrete argument class, and any code not listed
				// leaves pArgs[idx] null. Every child receives the same tracer, trace flag and
				// protocolVersion, so it can build itself for that version.
				int type = nodeArgDef.getType();
				if (type == 16)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgByte(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 176)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgBytes(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 17)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblByte(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 32)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgBooleans(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 33)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblBooleans(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 48)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgShort(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 49)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblShort(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 64)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgInt(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 65)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblInt(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 80)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgResu(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 81)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblResu(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 145)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblResuOld(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 161)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblResuAct(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 96)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgString(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 97)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblString(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 112)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgParam(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 113)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgTblParam(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
				else if (type == 128)
				{
					pArgs[idx] = new global::com.lornetro.x3.comm.protocol.CNodeArgIst(pTracer, pTraceThisArgOn, nodeArgDef, protocolVersion);
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 86, 66, 116, 99, 138, 112, 135 })]
		public virtual global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
		{
			// pArgs.Length equals pNbArgs because the constructor sized the array from it.
			aTB.appendDescr(LABEL_NB_ARGS, pArgs.Length);
			for (int i = 0; i < pNbArgs; i++)
				pArgs[i].addDescrInTB(aTB);
			return aTB;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 77, 98, 140, 140, 168, 104, 99, 136, 106, 127, 32, 40, 134, 138, 
202 })]
		private string buildArgValueDescr(object aArgValue)
		{
			// A list is described element by element; any other value falls back to its toString.
			if (aArgValue is global::java.util.ArrayList)
			{
				global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder(128);
				global::java.util.ArrayList list = (global::java.util.ArrayList) aArgValue;
				int maxArgs = list.size();
				for (int i = 0; i < maxArgs; i++)
				{
					object element = list.get(i);
					// Each element is labelled a_0, a_1 and so on, with its class name. An element
					// implementing IDescriber gives its own description; any other element gives
					// toString.
					global::com.lornetro.util.CStringFacilities.addInStringDescr(sb, new java.lang.StringBuilder().append("a_").append(i).toString(), global::com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(element)), (!(element is global::com.lornetro.util.IDescriber))?global::java.lang.Object.instancehelper_toString(element):((global::com.lornetro.util.IDescriber) element).toStringDescr());
				}
				return sb.toString();
			}
			else
			{
				return global::java.lang.Object.instancehelper_toString(aArgValue);
			}
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(317)]		
		public virtual int getLengthOfDescr()
		{
			// One block for the list header plus one per argument; for 3 arguments this is 32 + 3
			// * 32 = 128. It is only an initial capacity, since the builder grows as needed.
			return LEN_OF_DESCR + pNbArgs * LEN_OF_DESCR;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 91, 130, 115, 99, 138, 112, 135 })]
		public virtual global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_NB_ARGS, pArgs.Length);
			for (int i = 0; i < pNbArgs; i++)
				pArgs[i].addDescrInSB(aSB);
			return aSB;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 126, 65, 67, 233, 50, 232, 79, 104, 104, 104, 114, 146, 108 })]
		internal CNodeListOfArgs(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArgs aNodeDefinitionArgs, int protocolVersion)
		{
			// The fields must be assigned before initArgs runs, because initArgs reads pNbArgs,
			// pArgs, pTracer and pTraceThisArgOn.
			this.pTracer = aTracer;
			this.pTraceThisArgOn = aTraceThisArgOn;
			pNodeDefinitionArgs = aNodeDefinitionArgs;
			// On retient le nb d'arguments de la requete
			pNbArgs = pNodeDefinitionArgs.size();
			// On cre le tableau de arguments de la requete
			pArgs = new CNodeArg[pNbArgs];
			// On a besoin de connaitre la version pour que les args se construisent comme il faut
			initArgs(aNodeDefinitionArgs, protocolVersion);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 83, 162, 116, 114, 138, 99, 138, 112, 167, 127, 3 })]
		public virtual global::java.lang.StringBuilder addXmlViewInSB(global::java.lang.StringBuilder aSB)
		{
			// Wraps the children's XML in an args element whose nb attribute holds the full
			// argument count, set or not.
			aSB.append('<').append("args");
			global::com.lornetro.util.CStringFacilities.addInStringAttributs(aSB, "nb", pNbArgs);
			aSB.append('>');
			for (int i = 0; i < pNbArgs; i++)
				pArgs[i].addXmlViewInSB(aSB);
			aSB.append('<').append('/').append("args").append('>');
			return aSB;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(290)]		
		public virtual global::com.lornetro.x3.comm.protocol.CNodeArg getArg(int aIdx)
		{
			return pArgs[aIdx];
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 68, 130, 99, 138, 118, 138, 135 })]
		public virtual global::com.lornetro.x3.comm.protocol.CNodeArg getArg(string aId)
		{
			// Linear search by id that returns the first match, or null when no argument has that
			// id.
			for (int i = 0; i < pNbArgs; i++)
			{
				if (global::java.lang.String.instancehelper_equals(pArgs[i].getId(), aId))
					return pArgs[i];
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 61, 98, 99, 99, 138, 113, 135 })]
		internal virtual int getNbNullBytes()
		{
			int nb = 0;
			// Sums over every argument, not just the ones that received a value.
			for (int i = 0; i < pNbArgs; i++)
				nb = nb + pArgs[i].getNbNullBytes();
			return nb;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 57, 66, 99, 99, 195, 141, 143, 158, 109, 109, 110, 127, 4, 110, 
112, 173, 101, 170, 152, 110, 110, 111, 113, 174 })]
		internal virtual int getSerializedLength()
		{
			int nbPart = 0;
			int nbTotalTheo = 0;
			// Only arguments given a value are counted. Before any load or setArgsValues the
			// result is 0.
			for (int i = 0; i < pNbSettedArgs; i++)
			{
				nbPart = pArgs[i].getSerializedLength();
				if (pTraceThisArgOn && pTracer.traceLevelFilter(10))
				{
					global::com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
					tb.appendMethodName(LIB_METHOD_GSL);
					tb.appendDescr(LIB_ARGIDX, i);
					tb.appendDescr(LIB_ARGTYP, new System.String[]{pArgs[i].getTypeInString()});
					tb.appendDescr(LIB_ARGSERIALLEN, nbPart);
					pTracer.trace(this, 9, tb);
					pTracer.pushTraceBuffer(tb);
				}
				nbTotalTheo = nbTotalTheo + nbPart;
			}
			// A final trace reports the total after the per-argument ones.
			if (pTraceThisArgOn && pTracer.traceLevelFilter(10))
			{
				global::com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_GSL);
				tb.appendDescr(LIB_SERIALLEN, nbTotalTheo);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			return nbTotalTheo;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 48, 162, 99, 99, 99, 173, 134, 101, 195, 152, 101, 247, 69, 115, 
234, 69, 104 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal virtual void load(byte[] aStream, int aHeaderSize, int protocolVersion)
		{
			int nbRestWithoutHeader = 0;
			// Reading starts just past the header. Each child's load returns the offset after the
			// bytes it consumed, which becomes the next start. Example: a 10-byte stream with a
			// 4-byte header gives the first argument 6 bytes; if it returns 7, the second sees 3.
			int idxBytes = aHeaderSize;
			int i = 0;
			for (; i < pNbArgs; i++)
			{
				nbRestWithoutHeader = aStream.Length - idxBytes;
				// An exhausted stream ends loading early, and the remaining arguments stay without
				// a loaded value.
				if (nbRestWithoutHeader < 1)
					break;
				if (pTraceThisArgOn && pTracer.traceLevelFilter(10) && nbRestWithoutHeader > 0)
					pTracer.trace(this, 9, global::com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(aStream, idxBytes, nbRestWithoutHeader));
				idxBytes = pArgs[i].load(aStream, idxBytes, nbRestWithoutHeader, protocolVersion);
			}
			// i is the number of arguments whose load was called, which keeps serialization to
			// those.
			pNbSettedArgs = i;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 39, 130, 195, 138, 242, 72, 135 })]
		internal virtual int serialize(byte[] aStream, int aOffset, int protocolVersion)
		{
			// Each child writes at the current offset and returns the next one, so the result is
			// the offset just past the last written argument.
			for (int i = 0; i < pNbSettedArgs; i++)
				aOffset = pArgs[i].serialize(aStream, aOffset);
			return aOffset;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 32, 98, 168, 158, 109, 109, 110, 115, 106, 109, 105, 106, 141, 174, 
99, 136, 106, 127, 3, 106, 127, 29, 138, 133, 154, 112, 237, 69, 
100, 144, 119, 233, 69, 169, 147, 110, 110, 107, 142, 143, 100, 135, 108, 
107, 127, 36, 140, 113, 238, 71, 178, 146, 110, 110, 110, 111, 116, 
113, 238, 69, 175, 233, 71, 143, 100, 139, 105, 233, 70 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		internal virtual void setArgsValues(global::java.util.ArrayList aArgsValues)
		{
			int nbProvided = aArgsValues.size();
			// This detailed trace needs both the per-argument flag and level 9.
			if (pTraceThisArgOn && pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_SETARGSVALUE);
				tb.appendDescr("NbArgsValues", nbProvided);
				tb.appendDescr(LABEL_NB_ARGS, pNbArgs);
				tb.append('\n');
				tb.append("ArgsToSet :");
				this.addDescrInTB(tb);
				tb.append('\n');
				tb.append("Arguments :");
				// Only values that will be paired with an argument are listed; a surplus is
				// reported as a count.
				int maxArgs = global::java.lang.Math.min(nbProvided, pNbArgs);
				for (int i = 0; i < maxArgs; i++)
				{
					object argValue = aArgsValues.get(i);
					string descArgValue = argValue == null ? "null_no_descr" : (!(argValue is global::com.lornetro.util.IDescriber))?buildArgValueDescr(argValue):((global::com.lornetro.util.IDescriber) argValue).toStringDescr();
					tb.append('\n');
					tb.appendDescr(new java.lang.StringBuilder().append("A_").append(i).toString(), new System.String[]{argValue == null ? "null_no_class" : global::com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(argValue)), descArgValue});
				}
				if (maxArgs < nbProvided)
					tb.append(global::com.lornetro.util.CStringFacilities.sprintf("\n[%s] extend(s) stay in the ArrayList of value(s)", java.lang.String.valueOf(nbProvided - maxArgs)));
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			int idxArg = 0;
			// Values are assigned positionally and stop at whichever runs out first, the arguments
			// or the values.
			while (idxArg < pNbArgs && idxArg < nbProvided)
			{
				pArgs[idxArg].setArgValue(aArgsValues.get(idxArg));
				idxArg = idxArg + 1;
			}
			pNbSettedArgs = idxArg;
			// This trace depends on the tracer level alone, not on pTraceThisArgOn, and shows each
			// argument after its value was set.
			if (pTracer.traceLevelFilter(10))
			{
				global::com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_SETARGSVALUE);
				tb.append('\n');
				tb.append("LoadedArgs :");
				int maxArgs = global::java.lang.Math.min(nbProvided, pNbArgs);
				for (int i = 0; i < maxArgs; i++)
				{
					global::com.lornetro.x3.comm.protocol.CNodeArg na = this.pArgs[i];
					tb.append('\n');
					tb.appendDescr(new java.lang.StringBuilder().append("A_").append(i).toString(), new System.String[]{global::com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(na)), na.toStringDescr()});
				}
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			// A level-1 warning fires when there were fewer values than arguments, leaving the
			// trailing arguments unset.
			if (pNbSettedArgs < pNbArgs && pTracer.traceLevelFilter(1))
			{
				global::com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_SETARGSVALUE);
				tb.append("### Not enougth values to set all the args");
				tb.appendDescr("NbArgsValues", nbProvided);
				tb.appendDescr("NbArgsToSet", pNbArgs);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			// Consumed values are removed from the caller's list so that only leftovers remain.
			// Example: with 5 values and 3 arguments, 3 are set and the first 3 are removed,
			// leaving 2. With 2 values and 3 arguments, both are used and the list is cleared.
			if (pNbSettedArgs == aArgsValues.size())
				aArgsValues.clear();
			else
			{
				if (pNbSettedArgs < aArgsValues.size())
				{
					for (int i = 0; i < pNbSettedArgs; i++)
						aArgsValues.remove(0);
				}
			}
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(560)]		
		internal virtual int size()
		{
			return pNbArgs;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(571)]		
		public virtual string toStringDescr()
		{
			// Presizes the builder with getLengthOfDescr before filling it through addDescrInSB.
			return this.addDescrInSB(new global::java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}
		
	}
}
