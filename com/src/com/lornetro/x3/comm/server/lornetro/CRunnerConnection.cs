/*
 * Runs the opening handshake of a new session and takes in the replies it provokes. execAction
 * sends the PID, then an NDDEB/ND_SLF pair, then one ND_GFD request per entry of
 * CLornetroConfig.an, and closes with NDGIST. Each write that expects a reply sits between
 * nextStepPrepareWait and nextStepWait. listenSegment handles incoming segments: it copies
 * property replies into the session parameters and stores line segments as initial parameters by
 * position, calling nextStepRun as replies complete.
 */
using System;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.server.lornetro
{
	public class CRunnerConnection : CRunnerAction
	{
		internal const string LIB_EXECA_STEP_ND_GFD = "EXEC_STEP_ND_GFD";

		internal const string LIB_EXECA_STEP_ND_SLF = "EXEC_STEP_ND_SLF";

		internal const string LIB_EXECA_STEP_NDDEB = "EXEC_STEP_NDDEB";

		internal const string LIB_EXECA_STEP_NDGIST = "EXEC_STEP_NDGIST";

		internal const string MESS_UNKNWOWN_PARAM = "Le parametre [%s] est inconuu, la valeur [%s] ne peut pas être mise a jour dans le dictionnaire.";

		/// <summary>
		/// Count of line segments received so far. It is never reset here, so the indices passed to
		/// setParamterInitial run 1, 2, 3 and onward for the runner's lifetime.
		/// </summary>
		private int pRangSegLineReceived = 0;
		public CRunnerConnection(com.lornetro.tracecli.ITracer aTracer, CSession aLornetroSession) : base(aTracer, aLornetroSession, CRunnerAction.buildId(1124))
		{
		}

		/// <exception cref="System.Exception"/>
		public override bool execAction(CSegmentAction aSegmentAction)
		{
			traceExecAction(LIB_EXECA_STEP_START);
			//
			//		Envoi du pid
			//
			this.nextStepPrepareWait();
			this.getLornetroConnServer().writePID(pLornetroSession.getPID());
			nextStepWait();
			//
			//		Envoi des parametres
			//
			traceExecAction(LIB_EXECA_STEP_NDDEB);
			// Set before NDDEB is written so the replies to this step are read as this segment
			// kind.
			this.getLornetroConnServer().setKindOfReadSeg(ESegmentKind.km);
			nextStepPrepareWait();
			// NDDEB and ND_SLF are written back to back and share a single wait.
			this.getLornetroConnServer().writeNDDEB();
			traceExecAction(LIB_EXECA_STEP_ND_SLF);
			this.getLornetroConnServer().writeND_SLF();
			nextStepWait();
			//
			//		Recupere les objets graphiques necessaires au client
			//
			int l = CLornetroConfig.an.Length;
			// One full write-and-wait round per entry; an empty array skips straight to NDGIST.
			for (int i = 0; i < l; i++)
			{
				this.traceExecAction(LIB_EXECA_STEP_ND_GFD + '(' + CLornetroConfig.an[i] + ')');
				nextStepPrepareWait();
				this.getLornetroConnServer().writeND_GFD(CLornetroConfig.an[i]);
				nextStepWait();
			}
			//
			//		Fin du protocole
			//
			traceExecAction(LIB_EXECA_STEP_NDGIST);
			// No wait follows this last write: the method returns true as soon as it is sent.
			this.getLornetroConnServer().writeNDGIST();
			traceExecAction(LIB_EXECA_STEP_STOP);
			return true;
		}

		/// <exception cref="com.lornetro.x3.comm.util.CCommException"/>
		public override bool listenSegment(CSegment aSegment)
		{
			this.getLornetroConnServer().traceReadSegment(aSegment);
			if (aSegment.isSegmentReplyProperties())
			{
				// Called before the properties are applied, so it runs even if a property below
				// makes the method throw.
				nextStepDontWait();
				CSegmentReplyProperties lSegmentReplyProperties = (CSegmentReplyProperties)aSegment;
				CStructProperties lStructProperties = lSegmentReplyProperties.getProperties();
				if (!lStructProperties.isEmpty())
				{
					int sz = lStructProperties.size();
					for (int i = 0; i < sz; i++)
					{
						CStructProperty lStructProperty = (CStructProperty)lStructProperties.get(i);
						bool updok = pLornetroSession.getParameters().setParameter(lStructProperty);
						// An id the parameters reject aborts the loop with an exception, except
						// for "UIAction", which is ignored. Properties applied before the rejected
						// one stay set.
						if (! updok && ! lStructProperty.hasId("UIAction"))
						{
							string message = java.lang.String.format(MESS_UNKNWOWN_PARAM, lStructProperty.getId(), lStructProperty.getStrValueNotNull());
							throw new CCommException(CCommException.CANT_READ, message);
						}
					}
				}
				nextStepRun();
			}
			else if (aSegment.isSegmentLine())
			{
				// Incremented before use, so the first line is stored at index 1.
				pRangSegLineReceived++;
				CSegmentLine lSegmentLine = (CSegmentLine)aSegment;
				try
				{
					this.pLornetroSession.getParameters().setParamterInitial(pRangSegLineReceived, lSegmentLine.getLine());
					// Only the 17th line releases the step. Lines after it are still stored but
					// trigger no further nextStepRun.
					if (pRangSegLineReceived == 17)
					{
						nextStepRun();
					}
				}
				catch (Exception e)
				{
					// Any failure while storing a line becomes a CANT_READ error. The counter has
					// already advanced past that line.
					throw new CCommException(CCommException.CANT_READ, "can't initialize initial parameter", e);
				}
			}
			else
			{
				// Only property replies and line segments are accepted in this exchange.
				throw new CCommException(CCommException.CANT_READ, "Kind of segment [" + aSegment.GetType().Name + "]not accepted.");
			}
			return true;
		}

		/// <exception cref="System.Exception"/>
		public override bool execAction(CSegmentAction aSegmentAction, com.lornetro.tracecli.CTraceTimer aTimeTotal)
		{
			// The timer is ignored and the call goes to the one-argument overload.
			return execAction(aSegmentAction);
		}
	}
}
