/*
 * Holds the state of one client connection. The constructor assigns a PID, derives a time-stamped
 * id from it, and creates the CParameters and a CLornetroConnServer bound to the socket and to
 * this session. startSession starts the server and launches a CRunnerConnection for the handshake.
 * execAction then builds a runner for each incoming call or quit action and launches it. The
 * current runner is kept in a field read and written only through synchronized methods, so destroy
 * can stop it before ending the connection. Trace and text descriptions list the id, the PID and
 * then the parameters.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.x3.comm.server.lornetro
{
	public class CSession : java.lang.Object, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		private const string LABEL_ID = "Id";

		private const string LABEL_PID = "PID";

		private const string LIB_METHOD_ENDSESSION = "endSession";

		private const string LIB_METHOD_SSTART = "startSession";

		private CLornetroConnServer pLornetroConnServer;

		private CLornetroSessions pLornetroSessions;

		private string pId;

		private CParameters pParameters;

		private int pPID;

		protected internal ITracer pTracer;

		private CRunnerAction pCurrentActionRunner;

		private CLornetroSessionResources pLornetroSessionResources = null;

		/// <summary>
		/// Synchronized on the instance, the read and the clear happen as one step, so two callers
		/// cannot both receive the same runner.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal virtual CRunnerAction removeCurrentActionRunner()
		{
			CRunnerAction lOldCurrentActionRunner = pCurrentActionRunner;
			this.pCurrentActionRunner = null;
			return lOldCurrentActionRunner;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void removeMeWhitoutError()
		{
			// Failures during removal are traced and swallowed rather than passed on to the
			// caller.
			try
			{
				this.removeMe();
			}
			catch (Exception e)
			{
				this.pTracer.trace(this, e);
			}
		}

		internal virtual CLornetroConnServer getLornetroConnServer()
		{
			return pLornetroConnServer;
		}

		/// <returns>
		///     le numero de protocole du client
		/// </returns>
		public virtual int getProtocolNum()
		{
			return pParameters.getProtocolNum();
		}

		/// <summary>
		///     Recuper les ressources de l'lornetroSessionServer, et en cas d'absence de
		///     ressource charge les fichiers de resource.
		/// </summary>
		internal virtual CLornetroSessionResources getLornetroSessionResources()
		{
			// Resources are loaded lazily for the language held in the parameters, so the language
			// must be known before the first call. After that the cached set is returned even if
			// the language later changes.
			if (!hasLornetroSessionResources())
			{
				this.setLornetroServerResources(CLornetroSessionResources.getLornetroServerResources(this.getLang()));
			}
			return pLornetroSessionResources;
		}

		/// <returns>Le pid de la session.</returns>
		public virtual int getPID()
		{
			return pPID;
		}

		/// <summary>
		///     Recuper un identificateur unique, qui contient le temps courant et un
		///     identificateur de session.
		/// </summary>
		private string calculateId(int aPID)
		{
			// The id is the current date, '_', the current time, '_' and the PID. For PID 7, for
			// example, the id ends in "_7", so ids with the same timestamp still differ by PID.
			StringBuilder lSB = new StringBuilder();
			CStringFacilities.addTimeAAAAMMJJinSB(lSB, '_');
			lSB.append('_');
			CStringFacilities.addTimeHHMMSSmmmInSB(lSB, ':');
			lSB.append('_');
			lSB.append(aPID);
			return lSB.toString();
		}

		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABEL_ID, this.getId());
			aTB.appendDescr(LABEL_PID, this.getPID());
			pParameters.addDescrInTB(aTB);
			return aTB;
		}

		public virtual string getId()
		{
			return pId;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private bool hasCurrentActionRunner()
		{
			return pCurrentActionRunner != null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private CRunnerAction getCurrentActionRunner()
		{
			return pCurrentActionRunner;
		}

		/// <exception cref="System.Exception"/>
		internal virtual void endSession()
		{
			// The trace buffer is borrowed from the tracer and returned after use.
			CTraceBuffer lTB = pTracer.popTraceBuffer();
			lTB.appendMethodName(LIB_METHOD_ENDSESSION);
			pTracer.trace(this, 9, lTB);
			pTracer.pushTraceBuffer(lTB);
			// The closing ND_CLT message is written before the connection server is ended.
			pLornetroConnServer.writeND_CLT();
			pLornetroConnServer.end();
		}

		/// <summary>
		///     Predispose un runner pour realiser une action
		/// </summary>
		public virtual CRunnerAction newActionRunner(CSegmentAction aSegmentAction)
		{
			CRunnerAction lRunner = null;
			// Only call and quit actions are supported. Any other action throws CANT_EXEC_ACTION
			// and leaves the current runner unchanged.
			if (aSegmentAction.isActionCall())
			{
				// The call runner receives the protocol number reported by the remote side, not
				// the one stored in the parameters.
				lRunner = new CRunnerAckCall(pTracer, this, pLornetroConnServer.getRemoteProtocolNum());
			}
			else if (aSegmentAction.isActionToQuit())
			{
				lRunner = new CRunnerAckTerm(pTracer, this);
			}
			else
			{
				string message = java.lang.String.format("Unable to get an ActionRunner for the action [%s].", aSegmentAction.getIdInString());
				throw new CCommException(CCommException.CANT_EXEC_ACTION, message);
			}
			// The new runner replaces the current one without stopping the previous runner.
			this.setCurrentActionRunner(lRunner);
			return lRunner;
		}

		internal virtual bool hasLornetroSessionResources()
		{
			return pLornetroSessionResources != null;
		}

		/// <returns>
		///     la langue specifiee par le client
		/// </returns>
		public virtual string getLang()
		{
			return pParameters.getLang();
		}

		internal virtual void setLornetroServerResources(CLornetroSessionResources aLornetroSessionResources)
		{
			pLornetroSessionResources = aLornetroSessionResources;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal virtual void setCurrentActionRunner(CRunnerAction aActionRunner)
		{
			pCurrentActionRunner = aActionRunner;
		}

		internal virtual CLornetroSessions getLornetroSessions()
		{
			return pLornetroSessions;
		}

		/// <summary>
		///     Permet a la session de se supprimer depuis le service lornetro,
		///     au moyen d'un CLornetroSessionDestroyer.
		/// </summary>
		/// <exception cref="System.Exception"/>
		internal virtual void removeMe()
		{
			// Removal is delegated to a destroyer, which is given the service, the connection
			// server and this session's id.
			CLornetroService lService = this.getLornetroSessions().getLornetroService();
			CLornetroSessionDestroyer lDestroyer = new CLornetroSessionDestroyer(pTracer, pLornetroConnServer, lService, this.getId());
			lDestroyer.startDestroy();
		}

		/// <returns>
		///     une taille en nombre d'octets, d'un buffer qui peut recevoir
		///     l'affichage des informations de la session
		/// </returns>
		public virtual int getLengthOfDescr()
		{
			// Used as the initial StringBuilder capacity in toStringDescr. A longer description
			// still fits, because the builder grows.
			return 128;
		}

		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LABEL_ID, getId());
			CStringFacilities.addInStringDescr(aSB, LABEL_PID, getPID());
			pParameters.addDescrInSB(aSB);
			return aSB;
		}

		public CSession(ITracer aTracer, CLornetroSessions aLornetroSessions, java.net.Socket aSocket, CConnDeamon aDeamon)
		{
			this.pTracer = aTracer;
			this.pLornetroSessions = aLornetroSessions;
			// The PID comes first because the id is derived from it. Both are copied into the
			// parameters before the connection server is created.
			this.pPID = CLornetroSessionCpt.newPID();
			this.pId = calculateId(getPID());
			pParameters = new CParameters(aTracer);
			pParameters.setSessionPID(pPID);
			pParameters.setSessionId(pId);
			this.pLornetroConnServer = new CLornetroConnServer(aTracer, aSocket, aDeamon, this);
			// The constructor trace is built only when level 9 passes the tracer's filter.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer lTB = pTracer.popTraceBuffer();
				lTB.appendConstructorName();
				this.addDescrInTB(lTB);
				pTracer.trace(this, 9, lTB);
				pTracer.pushTraceBuffer(lTB);
			}
		}

		/// <exception cref="System.Exception"/>
		public virtual void destroy()
		{
			// A running action is stopped first, then the end-of-session message is sent and the
			// connection closed.
			if (this.hasCurrentActionRunner())
			{
				this.getCurrentActionRunner().stopRunner();
			}
			this.endSession();
		}

		/// <exception cref="System.Exception"/>
		internal virtual bool execAction(CSegmentAction aSegmentAction)
		{
			// The runner becomes the current runner before it is launched, so destroy can stop it
			// while it runs.
			CRunnerAction lRunner = newActionRunner(aSegmentAction);
			return lRunner.launchAction(aSegmentAction);
		}

		public virtual CParameters getParameters()
		{
			return pParameters;
		}

		/// <returns>
		///     la version du client
		/// </returns>
		public virtual string getVersion()
		{
			return pParameters.getVersion();
		}

		protected internal virtual void setVersion(string aVersion)
		{
			pParameters.setVersion(aVersion);
		}

		/// <exception cref="System.Exception"/>
		[Obsolete]
		internal virtual void setParamterInitial(int aIdx, string aValue)
		{
			pParameters.setParamterInitial(aIdx, aValue);
		}

		internal virtual void setParameter(EParameterId aParameterID, string aValue)
		{
			pParameters.setParameter(aParameterID, aValue);
		}

		/// <exception cref="System.Exception"/>
		internal virtual void startSession()
		{
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer lTB = pTracer.popTraceBuffer();
				lTB.appendMethodName(LIB_METHOD_SSTART);
				pTracer.trace(this, 9, lTB);
				pTracer.pushTraceBuffer(lTB);
			}
			//
			pLornetroConnServer.startServer();
			CRunnerConnection lActionRunner = new CRunnerConnection(pTracer, this);
			this.setCurrentActionRunner(lActionRunner);
			lActionRunner.launchAction();
		}

		/// <returns>
		///     un affichage des informations de la session, toujours dans le meme
		///     ordre
		/// </returns>
		public virtual string toStringDescr()
		{
			// The buffer is sized by getLengthOfDescr and filled in a fixed order: id, PID, then
			// the parameters.
			return addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();
		}
	}
}
