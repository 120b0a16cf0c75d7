/*
 * Builds or reuses the shared table of action definitions under a factory lock. makeDefs first
 * tries to take the single CFactoryLocker held in sLocker. If it is not taken for this thread,
 * makeDefs polls every 10 ms through tempo until isFactoryLocked turns false. It then returns the
 * definitions already loaded in CDefsActions, or builds a new CDefsActions, prepares the
 * unmarshalling functions and registers each action with its unmarshaller. Both paths end with
 * unlockfactory before returning.
 */
namespace com.lornetro.x3.comm.protocol.defs
{
	using com.lornetro.tracecli;
	using IKVM.Attributes;
	using ikvm.@internal;
	using System;
	using System.Runtime.CompilerServices;

	[Obsolete]
	public class CDefsActionsFactory : java.lang.Object
	{
		/// <summary>
		/// Single locker shared by every caller of makeDefs and created in the static constructor;
		/// lockfactory, isFactoryLocked and unlockfactory all go through it.
		/// </summary>
		private static CFactoryLocker sLocker;

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 128, 130, 145, 136, 137, 139, 104, 109, 109,
			114, 111, 104, 230, 69, 131, 168, 139, 104, 109,
			109, 114, 111, 168, 236, 72, 107, 104, 109, 109,
			111, 232, 69, 136, 167, 232, 85, 121, 233, 69,
			121, 233, 69, 121, 233, 69, 121, 233, 69, 121,
			233, 69, 124, 233, 70, 121, 233, 69, 121, 114,
			114, 201, 121, 114, 114, 233, 70, 121, 201, 121,
			233, 69, 121, 233, 70, 121, 233, 69, 121, 233,
			69, 121, 233, 69, 121, 233, 69, 121, 233, 70,
			121, 233, 69, 121, 233, 69, 121, 233, 69, 121,
			233, 69, 121, 233, 71, 121, 233, 71, 121, 114,
			114, 233, 75, 107, 105, 110, 110, 116, 112, 233,
			70, 141
		})]
		public static CDefsActions makeDefs(ITracer aTracer)
		{
			CTraceBuffer ctraceBuffer;
			// When lockfactory returns false, this thread waits here until the locker is released
			// instead of building the table alongside the thread that holds it.
			if (!CDefsActionsFactory.lockfactory(aTracer, java.lang.Thread.currentThread()))
			{
				while (CDefsActionsFactory.isFactoryLocked())
				{
					// Polls in 10 ms steps. With tracing at level 9, each step logs WAIT and the
					// current definition count, so a long wait produces one trace line per poll.
					CDefsActionsFactory.tempo(10L);
					// Each trace block in this method pops a buffer, fills it, traces it at level
					// 9 and pushes it back. The level check skips all buffer work when that level
					// is filtered out.
					if (aTracer.traceLevelFilter(9))
					{
						ctraceBuffer = aTracer.popTraceBuffer();
						ctraceBuffer.appendMethodName("makeDefs");
						ctraceBuffer.append(" WAIT");
						ctraceBuffer.appendDescr("nbDefs", CDefsActions.getNbDefs());
						aTracer.trace(ClassLiteral<CDefsActionsFactory>.Value, 9, ctraceBuffer);
						aTracer.pushTraceBuffer(ctraceBuffer);
					}
				}
			}
			CDefsActions cdefsActions = null;
			// If another thread finished building while this one waited, the existing definitions
			// are returned instead of being rebuilt.
			if (CDefsActions.isLoaded())
			{
				if (aTracer.traceLevelFilter(9))
				{
					ctraceBuffer = aTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("makeDefs");
					ctraceBuffer.append(" ALREADY EXISTS");
					ctraceBuffer.appendDescr("nbDefs", CDefsActions.getNbDefs());
					aTracer.trace(ClassLiteral<CDefsActionsFactory>.Value, 9, ctraceBuffer);
					aTracer.pushTraceBuffer(ctraceBuffer);
				}
				cdefsActions = CDefsActions.getDefs();
			}
			else
			{
				if (aTracer.traceLevelFilter(9))
				{
					ctraceBuffer = aTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("makeDefs");
					ctraceBuffer.append(" START");
					aTracer.trace(ClassLiteral<CDefsActionsFactory>.Value, 9, ctraceBuffer);
					aTracer.pushTraceBuffer(ctraceBuffer);
				}
				// The findUnMarshFunc calls below look up unmarshallers by key in
				// CDefsUnMarshFuncs, so those functions are prepared first when they are not yet
				// loaded.
				if (!CDefsUnMarshFuncs.isLoaded())
				{
					CDefsUnMarshFuncs.prepareDefs(aTracer);
				}
				// The 23 registrations below pair a numeric action id with the unmarshaller found
				// under a key. Six ids use ACKC, one uses ACKA, two use ACKB, ten use ACKE, two
				// use ACKF, one uses ACKG and one uses spgmresult, and every entry is tagged
				// REQUEST_ACTION.
				cdefsActions = new CDefsActions(aTracer);
				CDefAction cdefAction = new CDefAction(20, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKC"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(50, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKC"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(21, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKC"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(26, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKC"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(42, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKC"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(178, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKC"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(52, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKA"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(53, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKB"));
				// Actions 53 and 54 each carry two extended definitions, a parameter-definition
				// table and a parameter-value table, which are added before the action is
				// registered.
				cdefAction.addDefinitionExtend("short_tbl", "definitions des parametres");
				cdefAction.addDefinitionExtend("resu_old_tbl", "valeurs des parametres");
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(54, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKB"));
				cdefAction.addDefinitionExtend("short_tbl", "definitions des parametres");
				cdefAction.addDefinitionExtend("resu_old_tbl", "valeurs des parametres");
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(27, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(28, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(43, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(36, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(37, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(38, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(41, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(45, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(49, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(48, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKE"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(73, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKF"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(65, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKF"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(83, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("ACKG"));
				cdefsActions.addActionDefinition(cdefAction);
				cdefAction = new CDefAction(57, "REQUEST_ACTION", CDefsUnMarshFuncs.findUnMarshFunc("spgmresult"));
				// Action 57 uses the spgmresult unmarshaller and adds a function-result entry and
				// a modified-parameters table.
				cdefAction.addDefinitionExtend("resu_old", "resultat fonction");
				cdefAction.addDefinitionExtend("param_tbl", "parametres modifies");
				cdefsActions.addActionDefinition(cdefAction);
				if (aTracer.traceLevelFilter(9))
				{
					ctraceBuffer = aTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("makeDefs");
					ctraceBuffer.append(" END");
					// The END trace reports the count held by the new table, read through size()
					// rather than getNbDefs.
					ctraceBuffer.appendDescr("nbDefs", cdefsActions.size());
					aTracer.trace(ClassLiteral<CDefsActionsFactory>.Value, 9, ctraceBuffer);
					aTracer.pushTraceBuffer(ctraceBuffer);
				}
			}
			// Reached on both the reuse path and the build path, so the locker is released before
			// the definitions are returned.
			CDefsActionsFactory.unlockfactory(aTracer, java.lang.Thread.currentThread());
			return cdefsActions;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(38)]
		internal static bool lockfactory(ITracer aTracer, java.lang.Thread aCurrentThread)
		{
			return CDefsActionsFactory.sLocker.@lock(aTracer, aCurrentThread);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(30)]
		internal static bool isFactoryLocked()
		{
			return CDefsActionsFactory.sLocker.isLocked();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 63, 66, 254, 69, 227, 61, 194
		})]
		private static void tempo(long aNbMillisecs)
		{
			// Any java.lang.Exception from sleep, including an interrupt, is swallowed. tempo then
			// just returns, and the caller's loop checks the lock again.
			try
			{
				java.lang.Thread.sleep(aNbMillisecs);
			}
			catch (java.lang.Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(46)]
		internal static bool unlockfactory(ITracer aTracer, java.lang.Thread aCurrentThread)
		{
			return CDefsActionsFactory.sLocker.unlock(aTracer, aCurrentThread);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(18)]
		public CDefsActionsFactory()
		{
		}

		[LineNumberTable(23)]
		static CDefsActionsFactory()
		{
			// Runs once when the class is initialized, before any static method of the class can
			// use sLocker.
			CDefsActionsFactory.sLocker = new CFactoryLocker();
		}
	}
}
