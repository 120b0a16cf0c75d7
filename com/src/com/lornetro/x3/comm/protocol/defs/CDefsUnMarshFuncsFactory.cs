/*
 * Builds or fetches the shared table of unmarshalling function definitions behind a static
 * CFactoryLocker. A thread that fails to take the lock polls every 10 ms while it stays locked.
 * Every thread then asks CDefsUnMarshFuncs.isLoaded: if true it returns getDefs, otherwise it
 * builds a new CDefsUnMarshFuncs. The new table gets one CDefUnMarshFunc for each code, each with
 * an id and label, and for some codes arguments (type, label, name) and a result type. All tracing
 * is at level 9 and marks the WAIT, ALREADY EXISTS, START and END steps. Each path ends by calling
 * unlockfactory.
 */
namespace com.lornetro.x3.comm.protocol.defs
{
	using com.lornetro.tracecli;
	using ikvm.@internal;
	using System;

	/// <summary>
	/// Builds the table of the unmarshalling functions named by the node and action tables, with
	/// the arguments and the reply each one decodes where they are known.
	/// </summary>
	[Obsolete]
	public class CDefsUnMarshFuncsFactory : java.lang.Object
	{
		/// <summary>
		/// One locker for all callers of makeDefs, created by the static constructor before any
		/// call.
		/// </summary>
		private static CFactoryLocker sLocker;

		public static CDefsUnMarshFuncs makeDefs(ITracer aTracer)
		{
			// Each trace block pops a buffer from the tracer, fills it, traces it and pushes it
			// back; the pop and push pairs must stay matched.
			CTraceBuffer ctraceBuffer;
			// Same locking as the node and action factories: only the thread that wins the lock
			// builds the table, the others wait for it and take the loaded one.
			if (!CDefsUnMarshFuncsFactory.lockfactory(aTracer, java.lang.Thread.currentThread()))
			{
				// The lock is checked again after each sleep, with no time limit, so a caller
				// waits as long as the lock is held.
				while (CDefsUnMarshFuncsFactory.isFactoryLocked())
				{
					CDefsUnMarshFuncsFactory.tempo(10L);
					// The level is tested before the message is built, so nothing is formatted
					// when level 9 is off.
					if (aTracer.traceLevelFilter(9))
					{
						ctraceBuffer = aTracer.popTraceBuffer();
						ctraceBuffer.appendMethodName("makeDefs");
						ctraceBuffer.append(" WAIT");
						ctraceBuffer.appendDescr("nbDefs", CDefsUnMarshFuncs.getNbDefs());
						aTracer.trace(ClassLiteral<CDefsUnMarshFuncsFactory>.Value, 9, ctraceBuffer);
						aTracer.pushTraceBuffer(ctraceBuffer);
					}
				}
			}
			CDefsUnMarshFuncs cdefsUnMarshFuncs = null;
			// Reached both by the thread that took the lock at once and by the threads that
			// waited.
			if (CDefsUnMarshFuncs.isLoaded())
			{
				if (aTracer.traceLevelFilter(9))
				{
					ctraceBuffer = aTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("makeDefs");
					ctraceBuffer.append(" ALREADY EXISTS");
					ctraceBuffer.appendDescr("nbDefs", CDefsUnMarshFuncs.getNbDefs());
					aTracer.trace(ClassLiteral<CDefsUnMarshFuncsFactory>.Value, 9, ctraceBuffer);
					aTracer.pushTraceBuffer(ctraceBuffer);
				}
				cdefsUnMarshFuncs = CDefsUnMarshFuncs.getDefs();
			}
			else
			{
				if (aTracer.traceLevelFilter(9))
				{
					ctraceBuffer = aTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("makeDefs");
					ctraceBuffer.append(" START");
					aTracer.trace(ClassLiteral<CDefsUnMarshFuncsFactory>.Value, 9, ctraceBuffer);
					aTracer.pushTraceBuffer(ctraceBuffer);
				}
				// Each definition is built, given its arguments and result, then added before the
				// local variable is reused for the next one.
				cdefsUnMarshFuncs = new CDefsUnMarshFuncs(aTracer);
				// The "x" functions: after the x, i when the node starts with the target ID, n or t
				// when it does not; then v for a node without reply, d for a node the client must
				// answer; then the arguments that follow (atm: none, ub1: one byte, st1/st3: one or
				// three strings, in2: two ints, rs1: one resu, tub: a byte table, key: a buffer).
				CDefUnMarshFunc cdefUnMarshFunc = new CDefUnMarshFunc("FVNULL", "no argument, no reply");
				// FVNULL gets only a void result and no argument.
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xivatm", "target ID");
				// The arguments are type, label and name; every "xi" code starts with the ist
				// argument.
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xivub1", "target ID and one byte");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				// The one-byte "car" argument is named status.
				cdefUnMarshFunc.addDefinitionArg("car", "status 1 octet", "status");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xivst1", "target ID and one string");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				cdefUnMarshFunc.addDefinitionArg("string", "Valeur (Ptr sur chaine U)", "value");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				// Read by listenNodeNDOWIN: the profile and two more strings after the target ID.
				cdefUnMarshFunc = new CDefUnMarshFunc("xivst3", "target ID and three strings");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				cdefUnMarshFunc.addDefinitionArg("string", "profil", "profile");
				cdefUnMarshFunc.addDefinitionArg("string", "mwt", "mwt");
				cdefUnMarshFunc.addDefinitionArg("string", "mwa", "mwa");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xivrs1", "target ID and one resu");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				// A "resu" value argument.
				cdefUnMarshFunc.addDefinitionArg("resu", "valeur", "value");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xivin2", "target ID and two ints");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				cdefUnMarshFunc.addDefinitionArg("int", "int 1", "int1");
				cdefUnMarshFunc.addDefinitionArg("int", "int 2", "int2");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xivkey", "target ID and a record");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				// A "bytes" record argument.
				cdefUnMarshFunc.addDefinitionArg("bytes", "Enreg. (Ptr sur buffer)", "record");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xidatm", "target ID, synchronous reply");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				// The "xid" codes declare a TCHAR result where the "xiv" codes declare void.
				cdefUnMarshFunc.addDefinitionResult("TCHAR", "reponse synchrone");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xidub1", "target ID and one byte, synchronous reply");
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				cdefUnMarshFunc.addDefinitionArg("car", "1 octet", "status");
				cdefUnMarshFunc.addDefinitionResult("TCHAR", "reponse synchrone");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				// The "xn" codes take no ist argument.
				cdefUnMarshFunc = new CDefUnMarshFunc("xnvatm", "no argument");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xndatm", "no argument, synchronous reply");
				cdefUnMarshFunc.addDefinitionResult("TCHAR", "reponse synchrone");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				cdefUnMarshFunc = new CDefUnMarshFunc("xnvub1", "one byte");
				cdefUnMarshFunc.addDefinitionArg("car", "1 octet", "status");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				// Read by listenNodeNDOMENA.
				cdefUnMarshFunc = new CDefUnMarshFunc("xtvst1", "one string");
				cdefUnMarshFunc.addDefinitionArg("string", "Nom (ptr sur chaine)", "name");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				// Read by listenNodeNDCOPMENU.
				cdefUnMarshFunc = new CDefUnMarshFunc("xtvtub", "a byte table");
				// A "car_tbl" argument named menu.
				cdefUnMarshFunc.addDefinitionArg("car_tbl", "menu", "menu");
				cdefUnMarshFunc.addDefinitionResult("void", "no reply");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				// The arguments of these codes are not known here; they are defined by id only.
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("xivubi", "target ID and a byte"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("xivuky", "target ID and a key"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("xivbis2i", "target ID, bools and two ints"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("xtvust", "string"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("xtvus2", "two strings"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("xtvulb", "label"));
				// Read by listenNodeNDOBOXI.
				cdefUnMarshFunc = new CDefUnMarshFunc("tsrmsg", "message box");
				// tsrmsg takes five arguments and, unlike the x codes, declares no result at all.
				cdefUnMarshFunc.addDefinitionArg("car", "Type de boite", "typebox");
				cdefUnMarshFunc.addDefinitionArg("car", "Bouton par defaut", "suggestreply");
				cdefUnMarshFunc.addDefinitionArg("string", "Message (Ptr sur chaine U)", "mess");
				cdefUnMarshFunc.addDefinitionArg("string", "Titre (Ptr sur chaine U)", "title");
				cdefUnMarshFunc.addDefinitionArg("car", "Type d'evenement", "eventype");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				// Like the other id-only entries, these tsr codes get no arguments or result.
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsroos", "menu contextuel"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsroom", "element de menu"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsrreb", "redemarrage session"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsrola", "ligne de liste"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsrfld", "editeur de formule"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsr_oi", "impression / mail"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsr_od", "listview"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("tsr_of", "dialogue"));
				// Read by listenNodeNDRESULT: the conditions of the execution of a sub-program.
				cdefUnMarshFunc = new CDefUnMarshFunc("spgmresult", "retour d'appel de sous programme");
				// spgmresult takes six arguments: the ist, two shorts, a message id, a message
				// type byte and the message.
				cdefUnMarshFunc.addDefinitionArg("ist", "ID cible (6 octets structures)", "ist");
				cdefUnMarshFunc.addDefinitionArg("short", "resultat", "result");
				cdefUnMarshFunc.addDefinitionArg("short", "resultat 2", "result2");
				cdefUnMarshFunc.addDefinitionArg("string", "id message", "messid");
				cdefUnMarshFunc.addDefinitionArg("car", "type message", "typmess");
				cdefUnMarshFunc.addDefinitionArg("string", "message", "mess");
				cdefsUnMarshFuncs.addDefUnMarsh(cdefUnMarshFunc);
				// The acknowledgement decoders of the request actions.
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("ACKA", "acquittement A"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("ACKB", "acquittement B"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("ACKC", "acquittement C"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("ACKE", "acquittement E"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("ACKF", "acquittement F"));
				cdefsUnMarshFuncs.addDefUnMarsh(new CDefUnMarshFunc("ACKG", "acquittement G"));
				if (aTracer.traceLevelFilter(9))
				{
					ctraceBuffer = aTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("makeDefs");
					ctraceBuffer.append(" END");
					// END reports the size of the table just built, not the static count used in
					// the other traces.
					ctraceBuffer.appendDescr("nbDefs", cdefsUnMarshFuncs.size());
					aTracer.trace(ClassLiteral<CDefsUnMarshFuncsFactory>.Value, 9, ctraceBuffer);
					aTracer.pushTraceBuffer(ctraceBuffer);
				}
			}
			// Called on every return path, by the thread that built the table and by those that
			// waited alike.
			CDefsUnMarshFuncsFactory.unlockfactory(aTracer, java.lang.Thread.currentThread());
			return cdefsUnMarshFuncs;
		}

		internal static bool lockfactory(ITracer aTracer, java.lang.Thread aCurrentThread)
		{
			// Gives whether this thread took the lock; makeDefs waits only when it gives false.
			return CDefsUnMarshFuncsFactory.sLocker.@lock(aTracer, aCurrentThread);
		}

		internal static bool isFactoryLocked()
		{
			return CDefsUnMarshFuncsFactory.sLocker.isLocked();
		}

		/// <summary>
		/// Any exception from sleep, interruption included, is dropped, so a waiting thread simply
		/// polls again.
		/// </summary>
		private static void tempo(long aNbMillisecs)
		{
			try
			{
				java.lang.Thread.sleep(aNbMillisecs);
			}
			catch (java.lang.Exception)
			{
			}
		}

		internal static bool unlockfactory(ITracer aTracer, java.lang.Thread aCurrentThread)
		{
			return CDefsUnMarshFuncsFactory.sLocker.unlock(aTracer, aCurrentThread);
		}

		/// <summary>
		/// Every member is static; an instance holds no state.
		/// </summary>
		public CDefsUnMarshFuncsFactory()
		{
		}

		static CDefsUnMarshFuncsFactory()
		{
			CDefsUnMarshFuncsFactory.sLocker = new CFactoryLocker();
		}
	}
}
