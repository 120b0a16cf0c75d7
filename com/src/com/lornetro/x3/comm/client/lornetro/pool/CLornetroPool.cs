using System;
using ikvm.@internal;

namespace com.lornetro.x3.comm.client.lornetro.pool
{

	using CException = com.lornetro.util.CException;
	using CResources = com.lornetro.util.CResources;
	using IFormatedLog = com.lornetro.util.IFormatedLog;
	using IDescriber = com.lornetro.util.IDescriber;
	using CConfigBase = com.lornetro.util.CConfigBase;
	using CXStringUtils = com.lornetro.util.CXStringUtils;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CXmlFormater = com.lornetro.util.xml.CXmlFormater;
	using IActivityConfig = com.lornetro.util.logging.IActivityConfig;
	using CLDomDocument = com.lornetro.util.xml.CLDomDocument;
	using CLDomElement = com.lornetro.util.xml.CLDomElement;
	using CLDomNode = com.lornetro.util.xml.CLDomNode;
	using CLDomNodeList = com.lornetro.util.xml.CLDomNodeList;
	using CLDomOutputFormat = com.lornetro.util.xml.CLDomOutputFormat;
	using CLDomParser = com.lornetro.util.xml.CLDomParser;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using CCommReply = com.lornetro.x3.comm.util.CCommReply;
	using ETypeClient = evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient;

	using ITracer = com.lornetro.tracecli.ITracer;

	/// <summary>
	/// Lornetro Client management of pool<br> </summary>
	/// <seealso cref= CLornetroPool</seealso>
	///  
	public class CLornetroPool : CPoolObjectBase, IDescriber, ITraceDescriber
	{
		/// <summary>
		/// Numeric admin request ids. admRequestIdToString maps them to the request names below,
		/// and admRequestIdToActionLabel maps them to resource labels. NEWDEF has no name of its
		/// own and is reported as SetPoolDef.
		/// </summary>
		public const int ADM_ID_REQUEST_DELDEF = 11;
		public const int ADM_ID_REQUEST_GETDEF = 12;
		public const int ADM_ID_REQUEST_GETINFOS = 13;
		public const int ADM_ID_REQUEST_GETSTATE = 14;
		public const int ADM_ID_REQUEST_GETVERS = 21;
		public const int ADM_ID_REQUEST_KILL_SP = 22;
		public const int ADM_ID_REQUEST_LOCK = 15;
		public const int ADM_ID_REQUEST_NEWDEF = 16;
		public const int ADM_ID_REQUEST_SETDEF = 17;
		public const int ADM_ID_REQUEST_START = 18;
		public const int ADM_ID_REQUEST_STOP = 19;
		public const int ADM_ID_REQUEST_UNLOCK = 20;
		internal const string ADM_REQUEST_DELDEF = "DelPoolDef";
		internal const string ADM_REQUEST_GETDEF = "GetPoolDef";
		internal const string ADM_REQUEST_GETINFOS = "GetPoolInfos";
		internal const string ADM_REQUEST_GETSTATE = "GetPoolState";
		internal const string ADM_REQUEST_GETVERS = "poolgetvers";
		internal const string ADM_REQUEST_KILL_SP = "killStartPending";
		internal const string ADM_REQUEST_LOCK = "LockPool";
		internal const string ADM_REQUEST_SETDEF = "SetPoolDef";
		internal const string ADM_REQUEST_START = "StartPool";
		internal const string ADM_REQUEST_STOP = "StopPool";
		internal const string ADM_REQUEST_UNLOCK = "UnlockPool";
		/// <summary>
		/// Attribute of the admreply root element; buildAdmDocReply sets it to the request name it
		/// is given.
		/// </summary>
		internal new const string ATTR_REQUESTID = "request";
		internal const string LABEL_DEFS = "poolDefs";
		internal new const string LABEL_ID = "Id";
		/// <summary>
		/// Stands in for the id in the unknown-id error message when a null id is validated.
		/// </summary>
		internal const string LABEL_ID_NULL = "id null";
		internal const string LABEL_LANG = "Lang";
		internal const string LABEL_RESLANG = "ResourcesLang";
		/// <summary>
		/// Labels written into trace buffers so that trace lines name the method that produced
		/// them.
		/// </summary>
		protected internal const string LIB_ENTRIES_ID = "entriesId";
		internal const string LIB_METHOD_GETENTRY = "getEntry";
		internal const string LIB_METHOD_GRPN = "getRemoteProtocolNum";
		internal const string LIB_METHOD_LOGADMACTION = "logAdmAction";
		internal const string LIB_METHOD_LOGPOOLACTION = "logPoolAction";
		internal const string LIB_METHOD_REMOVE_ONE = "removeOnePoolEntries";
		internal const string LIB_METHOD_SENDCALL = "sendActionCallRemote";
		protected internal const string LIB_METHOD_UPDATE_ONE = "updateOnePoolEntries";
		internal const string LIB_METHOD_VALIDEXISTS = "validPoolEntriesIdExists";
		internal const string LIB_METHOD_VALIDNOTNULL = "validPoolEntriesIdNotNull";
		private const string STRING_BY = "&lt;";
		private const string STRING_WHAT = "<";
		internal const string TAG_ADMREPLY = "admreply";
		protected internal const string TAG_ENTRIES = "entries";
		private const string TAG_PRE_BEGIN = "<pre>";
		private const string TAG_PRE_END = "</pre>";
		/// <summary>
		/// Language given to the constructor; it builds the pool resources and appears in the pool
		/// description.
		/// </summary>
		internal string pLang;
		/// <summary>
		/// Configuration given to the constructor, handed to CPoolRequestTryConfig once during
		/// construction.
		/// </summary>
		internal CConfigBase pPoolConfig;
		/// <summary>
		/// Clone of the constructor's entries log configuration. updateOnePoolEntries and
		/// reinitAllPoolEntries give it to the entries they create; the first creation in the
		/// constructor is given the caller's object itself.
		/// </summary>
		private IActivityConfig pPoolEntriesLogCfg;
		/// <summary>
		/// Definitions loaded from the configuration directory. admSetPoolDef and admDelPoolDef
		/// update it together with the entries map.
		/// </summary>
		protected internal CLornetroPoolDefs pPoolDefs;
		/// <summary>
		/// Owns every live CPoolEntries. All lookups by id or alias go through it.
		/// </summary>
		public CPoolEntriesMap pPoolEntriesMap;
		/// <summary>
		/// Method called by client to execute a callremote. This method is synchronous
		/// </summary>
		/// <returns> a reply object containing call remote results </returns>
		/// <seealso cref= CLornetroPoolReply
		/// 
		///  </seealso>
		public virtual CLornetroPoolReply sendActionCallRemote(string aRequestId, string aPoolEntriesId, string aSpgmId, string aUserId, string aUserPass, string aLang, java.util.ArrayList aLornetroActionArgs)
		{
			// This overload always uses the X3 context type. The other overloads let the caller
			// choose the context type.
			CPoolRequestSpgm request = new CPoolRequestSpgm(this, CPoolRequestSpgm.ETypeCtx.X3, aRequestId, aSpgmId, aUserId, aUserPass, aLang, aLornetroActionArgs);
			// A CCommException, such as an unknown alias or an error raised by the entries,
			// becomes the reply status instead of propagating. Any other exception still reaches
			// the caller.
			try
			{
				this.sendActionCallRemote(aPoolEntriesId, request);
			}
			catch (CCommException e)
			{
				request.getPoolReply().setStatusNOTOK(e);
			}
			// The duration is set after the catch, so a failed call also reports how long the
			// request lived.
			CLornetroPoolReply reply = request.getPoolReply();
			reply.setPoolRequestDuration(request.getLifeDuration());
			return reply;
		}

		/// <summary>
		/// Client result after call of the SPGM </p>
		/// Behaviour specifie <br>
		/// </summary>
		public virtual CLornetroPoolReply sendActionCallRemote(CPoolRequestSpgm.ETypeCtx aType, ICallRemoteInfos aCallRemoteInfos, java.util.ArrayList aLornetroActionArgs)
		{
			// The pool alias from the infos is passed on as the pool entries argument, and the
			// private sendActionCallRemote looks it up by alias.
			string id = aCallRemoteInfos.getId();
			string poolEntryId = aCallRemoteInfos.getPoolAlias();
			string spgmId = aCallRemoteInfos.getSpgmId();
			string userId = aCallRemoteInfos.getCodeUser();
			string userPass = aCallRemoteInfos.getPass();
			string lang = aCallRemoteInfos.getLang();

			return sendActionCallRemote(id, aType, poolEntryId, spgmId, userId, userPass, lang, aLornetroActionArgs);
		}
		/// <summary>
		/// Client result after call of the SPGM </p>
		/// Behaviour specifie <br>
		/// </summary>
		public virtual CLornetroPoolReply sendActionCallRemote(ICallRemoteInfos aCallRemoteInfos, java.util.ArrayList aLornetroActionArgs)
		{
			string id = aCallRemoteInfos.getId();
			string poolEntryId = aCallRemoteInfos.getPoolAlias();
			string spgmId = aCallRemoteInfos.getSpgmId();
			string userId = aCallRemoteInfos.getCodeUser();
			string userPass = aCallRemoteInfos.getPass();
			string lang = aCallRemoteInfos.getLang();

			// Delegates to the untyped overload, which always uses the X3 context type.
			return sendActionCallRemote(id, poolEntryId, spgmId, userId, userPass, lang, aLornetroActionArgs);
		}

		/// <summary>
		/// Method called by client to execute a callremote.
		/// 
		/// This method is synchronous. </summary>
		/// <returns> a reply object containing call remote results </returns>
		/// <seealso cref= CLornetroPoolReply
		/// 
		///  </seealso>
		public virtual CLornetroPoolReply sendActionCallRemote(string aRequestId, CPoolRequestSpgm.ETypeCtx aType, string aPoolEntriesId, string aSpgmId, string aUserId, string aUserPass, string aLang, java.util.ArrayList aLornetroActionArgs)
		{
			CPoolRequestSpgm request = new CPoolRequestSpgm(this, aType, aRequestId, aSpgmId, aUserId, aUserPass, aLang, aLornetroActionArgs);
			try
			{
				this.sendActionCallRemote(aPoolEntriesId, request);
			}
			catch (CCommException e)
			{
				request.getPoolReply().setStatusNOTOK(e);
			}
			CLornetroPoolReply reply = request.getPoolReply();
			reply.setPoolRequestDuration(request.getLifeDuration());
			return reply;
		}

		/// <summary>
		/// Returns the remote protocol number of the pool entries identified by their alias. </summary>
		/// <exception cref="CCommException"> </exception>
		public virtual int getRemoteProtocolNum(string aPoolEntriesAlias)
		{

			// throwUnknownPoolEntriesAlias always throws a CCommException, so pe is never null
			// when the return line runs.
			CPoolEntries pe = pPoolEntriesMap.getByAlias(aPoolEntriesAlias);
			if (pe == null)
			{
				throwUnknownPoolEntriesAlias(CLornetroPool.LIB_METHOD_GRPN, aPoolEntriesAlias, this);
			}
			return pe.getRemoteProtocolNum();
		}

		/// <summary>
		/// Method called by client to execute a x3spgm.
		/// 
		/// This method is synchronous.<p>
		/// </summary>
		/// <returns> a reply object containing call remote results </returns>
		/// <seealso cref= CLornetroPoolReply<p>
		///  </seealso>
		public virtual CLornetroPoolReply sendActionCallRemote(CPoolRequestSpgm.ETypeCtx aType, ICallRemoteInfos aCallRemoteInfos, org.w3c.dom.Element aElemnt)
		{
			// The protocol number of the target entries is needed to build the argument list. An
			// unknown alias throws a CCommException here, before any request exists, so this
			// overload lets it propagate instead of returning a NOTOK reply.
			int protocol = getRemoteProtocolNum(aCallRemoteInfos.getPoolAlias());
			// The format string is passed to toArgs unchanged, and the element is converted into
			// call arguments for the given protocol.
			CLornetroSpgmArgs args = CLornetroSpgmArgs.toArgs(this.getTracer(), "A,@,@0", aElemnt, protocol);
			return sendActionCallRemote(aType, aCallRemoteInfos, args);
		}

		/// <summary>
		/// Method called by client to execute a x3spgm.
		/// 
		/// This method is synchronous.<p>
		/// </summary>
		/// <returns> a reply object containing call remote results </returns>
		/// <seealso cref= CLornetroPoolReply<p>
		///  </seealso>
		public virtual CLornetroPoolReply sendActionCallRemote(ICallRemoteInfos aCallRemoteInfos, org.w3c.dom.Element aElemnt)
		{
			// Same conversion as the typed overload above; the call then runs with the X3 context
			// type.
			int protocol = getRemoteProtocolNum(aCallRemoteInfos.getPoolAlias());
			CLornetroSpgmArgs args = CLornetroSpgmArgs.toArgs(this.getTracer(), "A,@,@0",aElemnt,protocol);
			return  sendActionCallRemote(aCallRemoteInfos, args);
		}

		/// <summary>
		/// Method called by client to execute a x3spgm.
		/// 
		/// This method is synchronous.<p>
		/// The result of the call is placed inside the reception object<br>
		/// </summary>
		/// <returns> a reply object containing call remote results </returns>
		/// <param name="aCallRemoteInfos">
		///            information on the side of the client that will be used during the call.
		///  </param>
		/// <param name="aAckCallObject">
		///            an object annotation that will be mapped according to the chart of the call (input and output parameter). </param>
		/// <returns> the object <code>aAckCallObject</code> filled with the result. </returns>
		/// <exception cref="Exception"> </exception>
		public virtual object sendActionCallRemote(ICallRemoteInfos aCallRemoteInfos, object aAckCallObject)// java.lang.Exception
		{
			// An unknown alias throws a CCommException here, before serialization starts.
			int protocol = getRemoteProtocolNum(aCallRemoteInfos.getPoolAlias());

			org.w3c.dom.Element elemnt = null;
			// The same serializer instance turns the object into a DOM element before the call and
			// puts the result parameters back into it afterwards.
			evtarix.x3.xml.serializer.CXSerialiserSpgmDefault X3Sr = evtarix.x3.xml.serializer.CXSerialiserSpgmDefault.newSerialize();
	        elemnt = (org.w3c.dom.Element)X3Sr.serialize(aAckCallObject);

			CLornetroSpgmArgs args = CLornetroSpgmArgs.toArgs(this.getTracer(), "A,@,@0", elemnt, protocol);
			CLornetroPoolReply reply = sendActionCallRemote(aCallRemoteInfos, args);

			// On success the filled object is returned. Otherwise the reply itself is returned, so
			// callers must check the runtime type of the result to tell the two apart.
			if (reply.isOk())
			{
				java.util.ArrayList results = reply.getLornetroSpgmResult().getTblParam();
				X3Sr.unSerialize(results, aAckCallObject);


				// Lets the object receive the complete reply through its X3Reply-annotated methods
				// after its fields have been filled.
				setAdxReply(reply, aAckCallObject);

				return aAckCallObject;
			}
			return reply;
		}

		/// <summary>
		/// Uses Java reflection on the runtime class of aAckCallObject. An exception thrown by an
		/// invoked method is not caught here and reaches the caller of sendActionCallRemote.
		/// </summary>
		private void setAdxReply(CLornetroPoolReply aReply, object aAckCallObject)
		{
			java.lang.Class cls = java.lang.Object.instancehelper_getClass(aAckCallObject);

			java.lang.reflect.Method[] declaredMethods = cls.getMethods();

			foreach (java.lang.reflect.Method method in declaredMethods)
			{
				// Only public methods (getMethods) are scanned. A method receives the reply if it
				// carries X3Reply and its first parameter type is exactly CLornetroPoolReply,
				// matched by class name, so a parameter declared as a supertype is ignored. Every
				// matching method is invoked.
				if (method != null && method.getAnnotation(ClassLiteral<evtarix.x3.xml.serializer.ann.spgm.X3Reply>.Value) != null && method.getParameterTypes().Length != 0 && java.lang.String.instancehelper_equals(method.getParameterTypes()[0].getName(), ClassLiteral<CLornetroPoolReply>.Value.getName()))
				{
					method.invoke(aAckCallObject, new object[]{aReply});
				}
			}
		}

		/// <summary>
		/// Called with the previous alias so that the stale key can be dropped from the alias index
		/// before the current alias is added.
		/// </summary>
		internal virtual void updateOnePoolEntriesAlias(CPoolEntries aPoolEntries, string aOldAlias)
		{
			pPoolEntriesMap.updateOnePoolEntriesAlias(aPoolEntries, aOldAlias);
		}

		/// <exception cref="CCommException"> </exception>
		private void throwUnknownPoolEntriesId(string aMethodName, string aPoolEntriesId, ITraceDescriber aTraceDescriber)
		{
			// The message names the unknown id and appends the comma-separated list of every known
			// alias; throwUnknownPoolEntries then always throws.
			string message = getPoolResources().getMessage("error.pool.unknown.poolid", new object[]{aPoolEntriesId, getAllEntriesAliases()});
			throwUnknownPoolEntries(aMethodName, message, aTraceDescriber);
		}

		/// <summary>
		/// Checks that the pool configuration path is an existing directory. </summary>
		/// <exception cref="CException">
		///  </exception>
		protected internal virtual java.io.File validConfigPath(java.io.File aPoolConfigPath)
		{
			// The checks run in order: null, then not a directory, then missing. The first one
			// that fails throws through throwConfigException, and a null path is reported as
			// "undefined".
			if (aPoolConfigPath == null)
			{
				throwConfigException("error.pool.configpath.null", "undefined");
			}
			else
			{
				if (!aPoolConfigPath.isDirectory())
				{
					throwConfigException("error.pool.configpath.not.dir", aPoolConfigPath.getAbsolutePath());
				}
				else
				{
					if (!aPoolConfigPath.exists())
					{
						throwConfigException("error.pool.configpath.doesnt.exist", aPoolConfigPath.getAbsolutePath());
					}
				}
			}
			// Returns the same file so the constructor can pass the result straight to
			// setPoolDefs.
			return aPoolConfigPath;
		}
		/// <exception cref="CException"> </exception>
		public virtual void setPoolDefs(CLornetroPool aPool, string aId, java.io.File aFile)
		{
			// Replaces any previous definitions object. Entries that already exist are not
			// touched.
			pPoolDefs = new CLornetroPoolDefs(aPool, aId, aFile);
		}
		///  
		/// <summary>
		/// Returns the pool configuration.
		/// </summary>
		/// <returns> the pool configuration </returns>
		///  
		public virtual CConfigBase getPoolConfig()
		{
			return pPoolConfig;
		}
		/// <summary>
		/// Activity log </summary>
		protected internal virtual void logPoolNew()
		{
			// Logs the creation label followed by the showable serialized definitions, formatted
			// as escaped XML.
			logPoolActionWithXml(getPoolResources().getLabel("log.pool.new"), pPoolDefs.getShowableSerializedDef());
		}
		/// <exception cref="CException"> </exception>
		protected internal virtual void createAllDefinedPoolEntries(IActivityConfig poolEntriesLogCfg)
		{
			// Each entries definition element becomes a CPoolEntriesDef and then a CPoolEntries
			// with the client type from getType. No alias check is made here, unlike in
			// updateOnePoolEntries, so a repeated alias or id replaces the earlier one in the
			// maps.
			CLDomNodeList liste = pPoolDefs.getPoolEntriesDefs();
			int len = liste.getLength();

			for (int i = 0; i < len; i++)
			{
				CPoolEntriesDef entries = new CPoolEntriesDef(this, (CLDomElement) liste.item(i));
				putOnePoolEntries(new CPoolEntries(this, entries, poolEntriesLogCfg, getType(entries)));
			}
		}

		/// <exception cref="CException"> </exception>
		private void logAdmAction(int aActionId, string aEntriesId)
		{
			logAdmAction(aActionId, aEntriesId, null);
		}
		/// <summary>
		/// The root "admreply" element carries the request name in its request attribute. Every
		/// adm* method starts its reply from this document.
		/// </summary>
		private CLDomDocument buildAdmDocReply(string aRequestId)
		{
			CLDomDocument doc = new CLDomDocument(pTracer);
			CLDomElement reply = doc.createElement(TAG_ADMREPLY);
			reply.setAttribute(ATTR_REQUESTID, aRequestId);
			doc.appendChild(reply);
			return doc;
		}
		/// <summary>
		/// Counts the id map only; the alias map can hold fewer keys when two entries share an
		/// alias.
		/// </summary>
		public virtual int getNbEntries()
		{
			return pPoolEntriesMap.size();
		}

		/// <exception cref="CCommException"> </exception>
		public virtual CPoolEntry getOneEntry(string aPoolEntriesAlias, string aUserId, string aUserPass, string aLang)
		{
			// The result comes from request.getEntry() and not from the reply. An unknown alias
			// throws a CCommException to the caller, unlike the call overloads.
			CPoolRequestGetEntry request = new CPoolRequestGetEntry(this, aUserId, aUserPass, aLang);
			// Tracing pattern used throughout this class: when level 9 passes the filter, a buffer
			// is popped from the tracer, filled, traced and pushed back so it can be reused.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_GETENTRY);
				request.addDescrInTB(tb);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}

			CLornetroPoolReply reply = this.sendActionCallRemote(aPoolEntriesAlias, request);
			reply.setPoolRequestDuration(request.getLifeDuration());
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_GETENTRY);
				reply.addDescrInTB(tb);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			return request.getEntry();
		}
		/// <exception cref="CCommException"> </exception>
		public virtual CPoolEntry getOneEntry(string aPoolEntriesId)
		{
			// Sends the request with no user, password or language.
			return getOneEntry(aPoolEntriesId, null, null, null);
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admGetPoolInfos(string aPoolEntriesId)
		{
			CLDomDocument replyDocument = buildAdmDocReply(ADM_REQUEST_GETINFOS);

			try
			{
				// For the "all" id, one entries element with its XML description is added per
				// entries. Otherwise the id must be non-null and known, or
				// validPoolEntriesIdExists throws a CCommException.
				if (CPoolEntries.isAllPoolEntriesId(aPoolEntriesId))
				{
					java.util.Enumeration en = pPoolEntriesMap.elements();
					while (en.hasMoreElements())
					{
						CPoolEntries entries = (CPoolEntries)en.nextElement();
						appendOneInfoWithSubTree(replyDocument, entries, entries.toXmlDescr());
					}
				}
				else
				{
					pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
					CPoolEntries entries = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
					appendOneInfoWithSubTree(replyDocument, entries, entries.toXmlDescr());
				}
			}
			catch (System.Exception e)
			{
				// A mapped result of null means the throwable is not a java.lang.Exception, and it
				// is rethrown unchanged. Only java.lang.Exception failures become error elements,
				// and elements added before the failure stay in the reply.
				java.lang.Exception e_1 = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e_1 == null)
				{
					throw;
				}
				logAdmErr(ADM_ID_REQUEST_GETINFOS, aPoolEntriesId, e_1);
				replyDocument = buildAdmInfoWithException(replyDocument, aPoolEntriesId, e_1);
			}
			// Serialized with the subtree output format, logged with the reply as formatted XML,
			// and returned.
			return buildStringReply(ADM_ID_REQUEST_GETINFOS, aPoolEntriesId, replyDocument);
		}
		/// <exception cref="CException">  
		///  </exception>
		public virtual string admGetPoolState(string aPoolEntriesId)
		{
			// The state, lock, start, stop and unlock requests differ only in the action id passed
			// to doPoolEntriesAdmAction.
			return doPoolEntriesAdmAction(aPoolEntriesId, CLornetroPool.ADM_ID_REQUEST_GETSTATE);
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admLockPoolEntries(string aPoolEntriesId)
		{
			return doPoolEntriesAdmAction(aPoolEntriesId, CLornetroPool.ADM_ID_REQUEST_LOCK);
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admStartPoolEntries(string aPoolEntriesId)
		{
			return doPoolEntriesAdmAction(aPoolEntriesId, CLornetroPool.ADM_ID_REQUEST_START);
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admStopPoolEntries(string aPoolEntriesId)
		{
			return doPoolEntriesAdmAction(aPoolEntriesId, CLornetroPool.ADM_ID_REQUEST_STOP);
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admUnlockPoolEntries(string aPoolEntriesId)
		{
			return doPoolEntriesAdmAction(aPoolEntriesId, CLornetroPool.ADM_ID_REQUEST_UNLOCK);
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admGetPoolDef(string aPoolEntriesId)
		{
			// The action is logged before the document is built. getPoolDefDom logs its own
			// errors, and buildStringReply logs the resulting XML.
			logAdmAction(ADM_ID_REQUEST_GETDEF, aPoolEntriesId);
			return buildStringReply(ADM_ID_REQUEST_GETDEF, aPoolEntriesId, getPoolDefDom(aPoolEntriesId));
		}
		/// <exception cref="CException">  
		///  </exception>
		public virtual string admSetPoolDef(string aPoolEntriesId, string aXmlPoolEntriesDef)
		{
			// Parses the new definition, lets checkPoolDef reject it, and then updates existing
			// entries or creates new ones. Errors here are written only into the reply, not passed
			// to logAdmErr.
			logAdmAction(ADM_ID_REQUEST_SETDEF, aPoolEntriesId);
			CLDomDocument replyDocument = buildAdmDocReply(ADM_REQUEST_SETDEF);
			try
			{
				CPoolEntriesDef entriesDef = newPoolEntriesDef(aXmlPoolEntriesDef);
				string checkPoolDefMess = checkPoolDef(entriesDef);
				if (checkPoolDefMess == null)
				{
					replyDocument = updateOnePoolEntries(replyDocument, ADM_REQUEST_SETDEF, aPoolEntriesId, entriesDef);
				}
				else
				{
					// Thrown on purpose so that the catch below writes the rejection reason into
					// the reply document.
					string message = new java.lang.StringBuilder().append("Pool entries[").append(aPoolEntriesId).append("] is not valid\nReason:").append(checkPoolDefMess).toString();
					throw new com.lornetro.util.CException(message);
				}
			}
			catch (System.Exception e)
			{
				java.lang.Exception e_1 = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e_1 == null)
				{
					throw;
				}
				replyDocument = buildAdmInfoWithException(replyDocument, aPoolEntriesId, e_1);
			}
			// Serialized with its own output format instead of the subtree format used by
			// buildStringReply.
			string reply = replyDocument.serialize(new CLDomOutputFormat(true, false));
			logAdmActionWithXml(CLornetroPool.ADM_ID_REQUEST_SETDEF, aPoolEntriesId, reply);
			return reply;
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admDelPoolDef(string aPoolEntriesId)
		{
			logAdmAction(ADM_ID_REQUEST_DELDEF, aPoolEntriesId);
			CLDomDocument replyDocument = buildAdmDocReply(ADM_REQUEST_DELDEF);

			try
			{
				// For the "all" id, the id array is taken before anything is removed, so the
				// removals do not touch a live enumeration. The first failure stops the loop, and
				// entries already removed stay removed, with their elements kept in the reply.
				if (CPoolEntries.isAllPoolEntriesId(aPoolEntriesId))
				{
					string[] pools = this.getEntriesIds();

					foreach (string poolentry in pools)
					{
						// Passing true also deletes the stored definition, so a removed entries is
						// not rebuilt by reinitAllPoolEntries.
						replyDocument = removeOnePoolEntries(replyDocument, ADM_REQUEST_DELDEF, poolentry, true);
					}
				}
				else
				{
					replyDocument = removeOnePoolEntries(replyDocument, ADM_REQUEST_DELDEF, aPoolEntriesId, true);
				}
			}
			catch (System.Exception e)
			{
				java.lang.Exception e_1 = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e_1 == null)
				{
					throw;
				}
				logAdmErr(ADM_ID_REQUEST_DELDEF, aPoolEntriesId, e_1);
				replyDocument = buildAdmInfoWithException(replyDocument, aPoolEntriesId, e_1);
			}
			return buildStringReply(ADM_ID_REQUEST_DELDEF, aPoolEntriesId, replyDocument);
		}

		/// <exception cref="CException">  
		///  </exception>
		protected internal override void dispose()
		{
			// Order: trace the start, log the dispose, dispose and clear every entries, then
			// finish the base dispose.
			base.traceStartDispose();
			logPoolDispose();
			disposeAllPoolEntries();
			base.endOfDispose();
		}

		/// <exception cref="CException"> </exception>
		public virtual string[] getEntriesIds()
		{
			return pPoolEntriesMap.getEntriesIds();
		}
		/// <exception cref="CException"> </exception>
		public virtual CLDomDocument removeOnePoolEntries(CLDomDocument aDocReply, string aAdmOperation, string aPoolEntriesId, bool aRemoveConfig)
		{
			// A null result means the id is unknown. It becomes a CException that the admin
			// callers write into the reply as an error.
			CPoolEntries rpe = removeOnePoolEntries(aPoolEntriesId, aRemoveConfig);
			if (rpe == null)
			{
				string message = new java.lang.StringBuilder().append("Can't remove pool entries[").append(aPoolEntriesId).append("] - Not found in entries pool").toString();
				throw new com.lornetro.util.CException(message);
			}
			// The message always uses the delete action label, whatever the operation name passed
			// in.
			return appendOneInfoWithMess(aDocReply, aAdmOperation, rpe, CLornetroPool.ADM_ID_REQUEST_DELDEF);
		}
		/// <summary>
		/// Traces the failure together with the request name and writes an error line, labelled
		/// with the "cannot administer" key, to the activity log.
		/// </summary>
		private void logAdmErr(int aActionId, string aEntriesId, System.Exception e)
		{
			string logKey = getPoolResources().getLabel("log.pool.cant.admin");
			this.getTracer().trace(this, new java.lang.StringBuilder().append(logKey).append(' ').append(admRequestIdToString(aActionId)).toString(), e);
			logAdmAction(logKey, aActionId, aEntriesId, null, e);
		}
		/// <summary>
		/// Adds an entries element for the id with two children: a message holding the exception
		/// message and an error element holding CException.eInString of the exception.
		/// </summary>
		private CLDomDocument buildAdmInfoWithException(CLDomDocument aDocReply, string aPoolEntriesId, java.lang.Exception e)
		{
			CLDomElement poolEntlmt = appendOneReplyInfo(aDocReply, aPoolEntriesId);
			CLDomElement cmessElmt = appendOneMessage(poolEntlmt, java.lang.Throwable.instancehelper_getMessage(e));
			poolEntlmt.appendChild(cmessElmt);
			CLDomElement errorElmt = aDocReply.createElement(TAG_ERROR);
			errorElmt.setText(CException.eInString(e));
			poolEntlmt.appendChild(errorElmt);
			return aDocReply;
		}
		private string buildStringReply(int aActionId, string aPoolEntriesId, CLDomDocument aReplyDocument)
		{
			// Used by every admin reply except admSetPoolDef: serialize, log as formatted XML, and
			// return the same string.
			string reply = aReplyDocument.serialize(CLDomOutputFormat.getOutputFormatForSubTree());
			logAdmActionWithXml(aActionId, aPoolEntriesId, reply);
			return reply;
		}
		/// <summary>
		/// Gets the pool def dom.
		/// </summary>
		/// <param name="aPoolEntriesId">
		///            the a pool entries id </param>
		/// <returns> the pool def dom </returns>
		/// <exception cref="CException">  
		///  </exception>
		public virtual CLDomDocument getPoolDefDom(string aPoolEntriesId)
		{
			// Definition elements are copied directly under the root, not wrapped in entries
			// elements as admGetPoolInfos does. The document is returned unserialized so that
			// admGetPoolDef can serialize and log it.
			CLDomDocument replyDocument = buildAdmDocReply(ADM_REQUEST_GETDEF);

			try
			{
				if (CPoolEntries.isAllPoolEntriesId(aPoolEntriesId))
				{
					java.util.Enumeration en = pPoolEntriesMap.elements();
					while (en.hasMoreElements())
					{
						CPoolEntries entries = (CPoolEntries)en.nextElement();
						addClonedInfo(replyDocument, entries.getEntriesDef().getElementDef());
					}
				}
				else
				{
					pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
					CPoolEntries entries = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
					addClonedInfo(replyDocument, entries.getEntriesDef().getElementDef());
				}
			}
			catch (System.Exception e)
			{
				java.lang.Exception e_1 = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e_1 == null)
				{
					throw;
				}
				logAdmErr(ADM_ID_REQUEST_GETDEF, aPoolEntriesId, e_1);
				replyDocument = buildAdmInfoWithException(replyDocument, aPoolEntriesId, e_1);
			}
			return replyDocument;
		}
		/// <summary>
		/// The subtree belongs to another document, so it is imported into the reply document
		/// before being appended under the info element.
		/// </summary>
		private CLDomDocument appendOneInfoWithSubTree(CLDomDocument aDocReply, CPoolEntries aPoolEntries, CLDomElement aSubTree)
		{
			CLDomElement infoElmt = appendOneReplyInfo(aDocReply, aPoolEntries);
			CLDomNode node = aDocReply.importNode(aSubTree);
			infoElmt.appendChild(node);
			return aDocReply;
		}
		/// <exception cref="CException">  
		///  </exception>
		private string doPoolEntriesAdmAction(string aPoolEntriesId, int aActionId)
		{
			return doPoolEntriesAdmAction(aPoolEntriesId, aActionId, null);
		}
		/// <summary>
		/// Example: admStopPoolEntries("P1") gives root request "StopPool", checks that P1 exists,
		/// calls stopSynchrone(false), and adds an entries element with its state and a result
		/// message before the document is serialized and logged.
		/// </summary>
		private string doPoolEntriesAdmAction(string aPoolEntriesId, int aActionId, string aContextData)
		{
			CLDomDocument replyDocument = buildAdmDocReply(admRequestIdToString(aActionId));
			try
			{
				// The version request looks up no entries. The id is only echoed, and aContextData
				// carries the build number.
				if (aActionId == ADM_ID_REQUEST_GETVERS)
				{
					doPoolEntriesGetVers(replyDocument, aPoolEntriesId, aContextData);
				}
				else
				{
					// case full group
					bool isAll = CPoolEntries.isAllPoolEntriesId(aPoolEntriesId);
					if (isAll)
					{
						java.util.Enumeration en = pPoolEntriesMap.elements();
						while (en.hasMoreElements())
						{
							CPoolEntries entries = (CPoolEntries)en.nextElement();
							// The "all" flag only matters to stopSynchrone; the other actions
							// ignore it.
							doPoolEntriesAdmActionCall(replyDocument, entries, aActionId, isAll);
						}
					}
					else
					{
						pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
						CPoolEntries entries = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
						doPoolEntriesAdmActionCall(replyDocument, entries, aActionId, isAll);
					}
				}
			}
			catch (System.Exception e)
			{
				java.lang.Exception e_1 = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e_1 == null)
				{
					throw;
				}
				logAdmErr(aActionId, aPoolEntriesId, e_1);
				replyDocument = buildAdmInfoWithException(replyDocument, aPoolEntriesId, e_1);
			}
			string reply = replyDocument.serialize(CLDomOutputFormat.getOutputFormatForSubTree());
			logAdmActionWithXml(aActionId, aPoolEntriesId, reply);
			return reply;
		}

		/// <exception cref="CException"> </exception>
		protected internal virtual CPoolEntriesDef newPoolEntriesDef(string aXmlPoolEntriesDef)
		{
			// A parse error propagates into admSetPoolDef's catch and becomes an error element.
			// The root element of the parsed text becomes the definition.
			CLDomParser parser = new CLDomParser(pTracer);
			CLDomDocument document = parser.parse(aXmlPoolEntriesDef);
			return new CPoolEntriesDef(this, document.getDocumentElement());
		}
		/// <summary>
		/// Returns null when the definition is accepted, or a reason text when it is rejected. This
		/// class accepts every definition.
		/// </summary>
		protected internal virtual string checkPoolDef(CPoolEntriesDef aEntriesDef)
		{
			return null;
		}
		/// <exception cref="CException">  
		///  </exception>
		protected internal virtual CLDomDocument updateOnePoolEntries(CLDomDocument aDocReply, string aAdmOperation, string aPoolEntriesId, CPoolEntriesDef aEntriesDef)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_UPDATE_ONE);
				tb.appendDescr(LIB_ENTRIES_ID, new string[]{aPoolEntriesId});
				pPoolDefs.addDescrInTB(tb);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			// A known id updates the live entries and the stored definition in place and reports
			// an update. An unknown id must have a free alias, or validAlias throws CException 54,
			// and then produces new entries reported as a creation.
			if (pPoolEntriesMap.containsEntries(aPoolEntriesId))
			{
				CPoolEntries modif = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
				modif.updateDef(aEntriesDef.getElementDef());
				pPoolDefs.updatePoolEntriesDef(aEntriesDef.getElementDef());
				aDocReply = appendOneInfoWithMess(aDocReply, aAdmOperation, modif, CLornetroPool.ADM_ID_REQUEST_SETDEF);
			}
			else
			{
				validAlias(aEntriesDef);
				// The new entries is stored under the id from its own definition, which need not
				// match aPoolEntriesId.
				CPoolEntries poolentries = new CPoolEntries(this, aEntriesDef, pPoolEntriesLogCfg, getType(aEntriesDef));
				CPoolEntries replace = putOnePoolEntries(poolentries);
				pPoolDefs.addOnePoolEntriesDef(aEntriesDef.getElementDef());
				aDocReply = appendOneInfoWithMess(aDocReply, aAdmOperation, replace, CLornetroPool.ADM_ID_REQUEST_NEWDEF);
			}
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_UPDATE_ONE);
				tb.appendDescr(LIB_ENTRIES_ID, new string[]{aPoolEntriesId});
				pPoolDefs.addDescrInTB(tb);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			return aDocReply;
		}

		/// <exception cref="CException">  
		///  </exception>
		private void logAdmActionWithXml(int aActionId, string aPoolEntriesId, string aReplyXml)
		{
			logAdmAction(aActionId, aPoolEntriesId, buildFormatedXml(aReplyXml));
		}
		/// <summary>
		/// Fills the "result.adm" message with the operation name, the entries id and the action
		/// label.
		/// </summary>
		private string buildAdmMess(string aAdmOperation, string aPoolEntriesId, int aPoolAction)
		{
			return getPoolResources().getMessage("result.adm", new object[]{aAdmOperation, aPoolEntriesId, admRequestIdToActionLabel(aPoolAction)});
		}
		/// <exception cref="CException">  
		///  </exception>
		private CLDomDocument appendOneInfoWithText(CLDomDocument aDocReply, string aAdmOperation, CPoolEntries aPoolEntries, string aText)
		{
			CLDomElement infoElmt = appendOneReplyInfo(aDocReply, aPoolEntries);
			appendOneMessage(infoElmt, aText);
			return aDocReply;
		}
		/// <summary>
		/// Adds state, version and state text attributes. The version attribute is the client
		/// implementation text from the definition.
		/// </summary>
		private CLDomElement appendOneReplyInfo(CLDomDocument aDocReply, CPoolEntries aPoolEntries)
		{
			CLDomElement infoElmt = appendOneReplyInfo(aDocReply, aPoolEntries.getId());
			infoElmt.setAttribute(ATTR_STATE, aPoolEntries.getState());
			string version = aPoolEntries.getEntriesDef().getImpCli();
			infoElmt.setAttribute(ATTR_VERSION, version);
			infoElmt.setAttribute(ATTR_STATELIB, aPoolEntries.getStateInString());
			return infoElmt;
		}
		/// <summary>
		/// The element is created in the info element's own document, so no import is needed.
		/// </summary>
		private CLDomElement appendOneMessage(CLDomElement aInfoElmt, string aText)
		{
			CLDomElement messageElmt = aInfoElmt.getOwnerDocument().createElement(TAG_MESSAGE);
			messageElmt.setText(aText);
			aInfoElmt.appendChild(messageElmt);
			return messageElmt;
		}
		/// <summary>
		/// Every reply item is an entries element under the root, with the id attribute set.
		/// </summary>
		private CLDomElement appendOneReplyInfo(CLDomDocument aDocReply, string aPoolEntriesId)
		{
			CLDomElement infoElmt = aDocReply.createElement(TAG_ENTRIES);
			aDocReply.getDocumentElement().appendChild(infoElmt);
			infoElmt.setAttribute(ATTR_ID, aPoolEntriesId);
			return infoElmt;
		}

		/// <summary>
		/// The version and kill-start-pending ids have no label and fall to the default. For
		/// example, killing start-pending entries builds its message with id 22, which gives the
		/// label "22???".
		/// </summary>
		internal virtual string admRequestIdToActionLabel(int aAdmRequestId)
		{
			switch (aAdmRequestId)
			{
				case ADM_ID_REQUEST_NEWDEF:
					return getPoolResources().getLabel("adm.create");
				case ADM_ID_REQUEST_DELDEF:
					return getPoolResources().getLabel("adm.delete");
				case ADM_ID_REQUEST_GETDEF:
					return getPoolResources().getLabel("adm.read");
				case ADM_ID_REQUEST_GETINFOS:
					return getPoolResources().getLabel("adm.getinfos");
				case ADM_ID_REQUEST_LOCK:
					return getPoolResources().getLabel("adm.lock");
				case ADM_ID_REQUEST_START:
					return getPoolResources().getLabel("adm.start");
				case ADM_ID_REQUEST_GETSTATE:
					return getPoolResources().getLabel("adm.state");
				case ADM_ID_REQUEST_STOP:
					return getPoolResources().getLabel("adm.stop");
				case ADM_ID_REQUEST_UNLOCK:
					return getPoolResources().getLabel("adm.unlock");
				case ADM_ID_REQUEST_SETDEF:
					return getPoolResources().getLabel("adm.update");
				default:
					return new java.lang.StringBuilder().append(aAdmRequestId).append("???").toString();
			}
		}
		/// <summary>
		/// Log line layout: the title, the '§' separator, then the pool description.
		/// </summary>
		private java.lang.StringBuilder buildlogAdmActionInSB(java.lang.StringBuilder aSB, string aKeyLog, int aActionId, string aEntriesId)
		{
			buildlogAdmActionTitleInSB(aSB, aKeyLog, aActionId, aEntriesId);
			aSB.append('§');
			aSB.append(toStringDescr());
			return aSB;
		}
		/// <summary>
		/// Example: key "K", action 15 and id "P1" give: K "LockPool" "P1".
		/// </summary>
		private java.lang.StringBuilder buildlogAdmActionTitleInSB(java.lang.StringBuilder aSB, string aKeyLog, int aActionId, string aEntriesId)
		{
			aSB.append(aKeyLog);
			aSB.append(' ');
			aSB.append('\"');
			aSB.append(admRequestIdToString(aActionId));
			aSB.append('\"');
			aSB.append(' ');
			aSB.append('\"');
			aSB.append(aEntriesId);
			aSB.append('\"');
			return aSB;
		}
		/// <summary>
		/// Returns the description of the pool.
		/// </summary>
		public override string toStringDescr()
		{
			// getLengthOfDescr supplies the initial builder capacity.
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}

		/// <exception cref="CException"> </exception>
		public virtual string admRequestIdToString(int aAdmRequestId)
		{
			// Both NEWDEF and SETDEF map to "SetPoolDef". An unknown id such as 99 gives "99 ???",
			// with a space, unlike the action label.
			switch (aAdmRequestId)
			{
				case ADM_ID_REQUEST_DELDEF:
					return ADM_REQUEST_DELDEF;
				case ADM_ID_REQUEST_GETDEF:
					return ADM_REQUEST_GETDEF;
				case ADM_ID_REQUEST_GETINFOS:
					return ADM_REQUEST_GETINFOS;
				case ADM_ID_REQUEST_LOCK:
					return ADM_REQUEST_LOCK;
				case ADM_ID_REQUEST_START:
					return ADM_REQUEST_START;
				case ADM_ID_REQUEST_GETSTATE:
					return ADM_REQUEST_GETSTATE;
				case ADM_ID_REQUEST_STOP:
					return ADM_REQUEST_STOP;
				case ADM_ID_REQUEST_UNLOCK:
					return ADM_REQUEST_UNLOCK;
				case ADM_ID_REQUEST_NEWDEF:
				case ADM_ID_REQUEST_SETDEF:
					return ADM_REQUEST_SETDEF;
				case ADM_ID_REQUEST_GETVERS:
					return ADM_REQUEST_GETVERS;
				case ADM_ID_REQUEST_KILL_SP:
					return ADM_REQUEST_KILL_SP;
				default:
					return new java.lang.StringBuilder().append(aAdmRequestId).append(" ???").toString();
			}
		}
		private java.lang.StringBuilder buildlogPoolActionInSB(java.lang.StringBuilder aSB, string aKeyLog)
		{
			buildlogPoolActionTitleInSB(aSB, aKeyLog);
			aSB.append('§');
			aSB.append(toStringDescr());
			return aSB;
		}
		/// <summary>
		/// Pool title layout: the key, a space, then the pool id in double quotes.
		/// </summary>
		private java.lang.StringBuilder buildlogPoolActionTitleInSB(java.lang.StringBuilder aSB, string aKeyLog)
		{
			aSB.append(aKeyLog);
			aSB.append(' ');
			aSB.append('\"');
			aSB.append(this.getId());
			aSB.append('\"');
			return aSB;
		}
		/// <exception cref="CException"> </exception>
		protected internal virtual evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient getType(CPoolEntriesDef entries)
		{
			try
			{
				// The client implementation text is upper-cased and parsed as an ETypeClient name.
				// Any java.lang.Exception raised here, such as an unknown name, is swallowed and
				// QH is returned.
				return evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.valueOf(java.lang.String.instancehelper_toUpperCase(entries.getImpCli()));
			}
			catch (System.Exception e_1)
			{
				java.lang.Exception e = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e_1, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
			}
			return ETypeClient.QH;
		}
		/// <summary>
		/// Indexes the entries by id and by alias and returns the same object.
		/// </summary>
		protected internal virtual CPoolEntries putOnePoolEntries(CPoolEntries aPoolEntries)
		{
			return pPoolEntriesMap.putPoolEntries(aPoolEntries);
		}
		/// <summary>
		/// Activity log </summary>
		private void logPoolDispose()
		{
			logPoolAction(getPoolResources().getLabel("log.pool.dispose"));
		}
		///
		/// <summary>
		/// Dispose all pool entries </summary>
		///  
		///  
		private void disposeAllPoolEntries()
		{
			// Holds the map's monitor while every entries is disposed and then both the id and
			// alias maps are cleared.
			lock (pPoolEntriesMap)
			{
				java.util.Enumeration en = pPoolEntriesMap.elements();
				while (en.hasMoreElements())
				{
					CPoolEntries entries = (CPoolEntries)en.nextElement();
					entries.dispose();
				}
				pPoolEntriesMap.clear();
			}
		}
		/// <exception cref="CException"> </exception>
		private CLDomDocument doPoolEntriesGetVers(CLDomDocument aReplyDocument, string aPoolEntriesId, string aBuildNum)
		{
			// The text is the runtime class name, a '-' and the build number, for example "<class
			// name>-123" for build number "123".
			string text = new java.lang.StringBuilder().append(java.lang.Object.instancehelper_getClass(this).getName()).append('-').append(aBuildNum).toString();
			return appendOneInfoWithText(aReplyDocument, ADM_REQUEST_GETVERS, aPoolEntriesId, text);
		}
		/// <exception cref="CException"> </exception>
		private CLDomDocument doPoolEntriesAdmActionCall(CLDomDocument aReplyDocument, CPoolEntries aPoolEntries, int aActionId, bool aIsActionForAllGroupEntries)
		{
			// GETSTATE only reads the state. The state itself reaches the reply through the
			// attributes set by appendOneReplyInfo. An id not listed here still produces a
			// message.
			switch(aActionId)
			{
				case ADM_ID_REQUEST_GETSTATE:
					aPoolEntries.getState();
					break;
				case ADM_ID_REQUEST_LOCK:
					aPoolEntries.lockSynchrone();
					break;
				case ADM_ID_REQUEST_UNLOCK:
					aPoolEntries.unlockSynchrone();
					break;
				case ADM_ID_REQUEST_STOP:
					aPoolEntries.stopSynchrone(aIsActionForAllGroupEntries);
					break;
				case ADM_ID_REQUEST_START:
					aPoolEntries.startSynchrone();
					break;
				case ADM_ID_REQUEST_KILL_SP:
					aPoolEntries.killStartPending();
					break;
			}
			return appendOneInfoWithMess(aReplyDocument, admRequestIdToString(aActionId), aPoolEntries, aActionId);
		}
		/// <exception cref="CException"> </exception>
		protected internal virtual CLDomDocument appendOneInfoWithMess(CLDomDocument aDocReply, string aAdmOperation, CPoolEntries aPoolEntries, int aPoolAction)
		{
			string mess = buildAdmMess(aAdmOperation, aPoolEntries.getId(), aPoolAction);
			return appendOneInfoWithText(aDocReply, aAdmOperation, aPoolEntries, mess);
		}
		/// <exception cref="CException">  
		///  </exception>
		private CLDomDocument appendOneInfoWithText(CLDomDocument aDocReply, string aAdmOperation, string aPoolEntriesId, string aText)
		{
			CLDomElement infoElmt = appendOneReplyInfo(aDocReply, aPoolEntriesId);
			appendOneMessage(infoElmt, aText);
			return aDocReply;
		}
		/// <exception cref="CCommException"> </exception>
		private CPoolEntries getOneEntries(string aPoolEntriesAlias)
		{
			// Throws a CCommException for an unknown alias, so the result is never null.
			CPoolEntries entries = pPoolEntriesMap.getByAlias(aPoolEntriesAlias);
			if (entries == null)
			{
				throwUnknownPoolEntriesAlias(CLornetroPool.LIB_METHOD_VALIDEXISTS, aPoolEntriesAlias, null);
			}
			return entries;
		}
		/// <param name="aMethodName"> </param>
		/// <exception cref="CCommException"> </exception>
		private void throwUnknownPoolEntriesAlias(string aMethodName, string aPoolEntriesAlias, ITraceDescriber aTraceDescriber)
		{
			string message = getPoolResources().getMessage("error.pool.unknown.poolalias", new object[]{aPoolEntriesAlias});
			throwUnknownPoolEntries(aMethodName, message, aTraceDescriber);
		}
		/// <exception cref="CCommException">  
		///  </exception>
		private CLornetroPoolReply sendActionCallRemote(string aPoolEntriesAlias, CPoolRequest aRequest)
		{
			// The request's description is traced first. An unknown alias throws a CCommException
			// carrying that description. Otherwise the entries runs the request and fills its
			// reply, which most callers read back from the request.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_SENDCALL);
				aRequest.addDescrInTB(tb);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			CPoolEntries entries = pPoolEntriesMap.getByAlias(aPoolEntriesAlias);
			if (entries == null)
			{
				throwUnknownPoolEntriesAlias(CLornetroPool.LIB_METHOD_SENDCALL, aPoolEntriesAlias, aRequest);
			}
			return entries.sendActionCallRemote(aRequest);
		}
		private void addClonedInfo(CLDomDocument aReplyDocument, CLDomElement aElementEntriesDef)
		{
			// Copies the definition element into the reply document so the stored definition is
			// left unchanged.
			CLDomNode clone = aReplyDocument.importNode(aElementEntriesDef);
			aReplyDocument.getDocumentElement().appendChild(clone);
		}
		/// <exception cref="CException"> </exception>
		private void logAdmAction(int aActionId, string aEntriesId, string aText)
		{

			logAdmAction(getPoolResources().getLabel("log.pool.admin"), aActionId, aEntriesId, aText, null);
		}
		/// <summary>
		/// The id is shown by its alias when known. When an exception is given, the trace buffer is
		/// cleared and traced again with it, and the log gets an error line instead of a plain
		/// line. Non-empty text is written after the line as separate log text.
		/// </summary>
		private void logAdmAction(string aKeyLog, int aActionId, string aEntriesId, string aText, System.Exception e)
		{
			string poolEntriesLogId = getPoolEntriesLogAlias(aEntriesId);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_LOGADMACTION);
				tb.append(' ');
				{
					tb.append(java.lang.CharSequence.Cast(buildlogAdmActionTitleInSB(new java.lang.StringBuilder(), aKeyLog, aActionId, poolEntriesLogId)));
				}
				tb.append('\n');
				this.addDescrInTB(tb);
				if (aText != null && java.lang.String.instancehelper_length(aText) > 0)
				{
					tb.append('\n');
					tb.append(aText);
				}
				pTracer.trace(this, 9, tb);
				if (e != null)
				{
					tb.delete();
					tb.appendMethodName(LIB_METHOD_LOGADMACTION);
					{
						tb.append(java.lang.CharSequence.Cast(buildlogAdmActionTitleInSB(new java.lang.StringBuilder(), aKeyLog, aActionId, poolEntriesLogId)));
					}
					pTracer.trace(this, tb, e);
				}
				pTracer.pushTraceBuffer(tb);
			}
			java.lang.StringBuilder sb = this.buildlogAdmAction(aKeyLog, aActionId, poolEntriesLogId);
			if (e == null)
			{
				pLogger.logLine(this, sb.ToString());
			}
			else
			{
				pLogger.logErr(this, sb.ToString(), e);
			}
			if (aText != null && java.lang.String.instancehelper_length(aText) > 0)
			{
				pLogger.logText(aText);
			}
		}
		/// <summary>
		/// The "all" id and unknown ids are returned unchanged; a known id is replaced by its
		/// alias.
		/// </summary>
		private string getPoolEntriesLogAlias(string aPoolEntriesId)
		{
			if (CPoolEntries.isAllPoolEntriesId(aPoolEntriesId))
			{
				return aPoolEntriesId;
			}
			if (pPoolEntriesMap.containsEntries(aPoolEntriesId))
			{
				return pPoolEntriesMap.getEntriesAlias(aPoolEntriesId);
			}
			return aPoolEntriesId;
		}
		/// <summary>
		/// Adds the language, the current resources language and the definitions after the base
		/// description.
		/// </summary>
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr(LABEL_LANG, new string[]{pLang});
			aTB.appendDescr(LABEL_RESLANG, new string[]{getPoolResources().getCurrentAdonxiLang()});
			aTB.appendDescr(LABEL_DEFS, pPoolDefs);
			return aTB;
		}
		/// <exception cref="CException"> </exception>
		private java.lang.StringBuilder buildlogAdmAction(string aKeyLog, int aActionId, string aEntriesId)
		{
			return buildlogAdmActionInSB(new java.lang.StringBuilder(), aKeyLog, aActionId, aEntriesId);
		}
		/// <exception cref="CException">  
		///  </exception>
		private string buildFormatedXml(string aXml)
		{
			string xmlFormat = new CXmlFormater().format(aXml);
			// The XML is pretty-printed and every "<" is escaped to "&lt;" inside a pre block, so
			// it shows as text in an HTML log. ">" is left as it is.
			return new java.lang.StringBuilder().append(TAG_PRE_BEGIN).append(CXStringUtils.strReplaceAll(xmlFormat, STRING_WHAT, STRING_BY)).append(TAG_PRE_END).toString();
		}

		/// <summary>
		/// This method log in pool activity log. </summary>
		/// <exception cref="CException"> </exception>
		internal virtual void logPoolAction(string aKeyLog, string aComplement)
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_LOGPOOLACTION);
				tb.append(' ');
				{
					tb.append(java.lang.CharSequence.Cast(buildlogPoolActionTitleInSB(new java.lang.StringBuilder(), aKeyLog)));
				}
				tb.append('\n');
				this.addDescrInTB(tb);
				if (aComplement != null && java.lang.String.instancehelper_length(aComplement) > 0)
				{
					tb.append('\n');
					tb.append(aComplement);
				}
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			pLogger.logLine(this, buildlogPoolAction(aKeyLog).ToString());

			if (aComplement != null && java.lang.String.instancehelper_length(aComplement) > 0)
			{
				pLogger.logText(aComplement);
			}
		}
		/// <returns> Activity log </returns>
		/// <exception cref="CException"> </exception>
		private java.lang.StringBuilder buildlogPoolAction(string aKeyLog)
		{
			return buildlogPoolActionInSB(new java.lang.StringBuilder(), aKeyLog);
		}
		/// <exception cref="CException">  
		///  </exception>
		internal virtual void logPoolAction(string aKeyLog)
		{
			logPoolAction(aKeyLog, null);
		}
		/// <exception cref="CException"> </exception>
		private void logPoolActionWithXml(string aKeyLog, string aXml)
		{
			logPoolAction(aKeyLog, buildFormatedXml(aXml));
		}
		///
		/// <exception cref="CException"> </exception>
		public virtual CPoolEntries removeOnePoolEntries(string aPoolEntriesId, bool aRemoveConfig)
		{
			// Traces the id and the current definitions both before and after removal, so the
			// trace shows the definitions change.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_REMOVE_ONE);
				tb.appendDescr(LIB_ENTRIES_ID, new string[]{aPoolEntriesId});
				pPoolDefs.addDescrInTB(tb);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			// removePoolEntries returns null for an unknown id. Null is then returned at once,
			// so the admin path in the other removeOnePoolEntries reports its own "Not found"
			// message.
			CPoolEntries rp = pPoolEntriesMap.removePoolEntries(aPoolEntriesId);
			if (rp == null)
			{
				return null;
			}
			// The entries is taken out of both maps before it is disposed. Its stored definition
			// is deleted only when aRemoveConfig is true.
			rp.dispose();
			if (aRemoveConfig)
			{
				pPoolDefs.removeOnePoolEntriesDef(aPoolEntriesId);
			}
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(LIB_METHOD_REMOVE_ONE);
				tb.appendDescr(LIB_ENTRIES_ID, new string[]{aPoolEntriesId});
				pPoolDefs.addDescrInTB(tb);
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			return rp;
		}

		/// <exception cref="CException"> </exception>
		protected internal virtual void validAlias(CPoolEntriesDef wEntriesDef)
		{
			// A taken alias throws CException code 54 with a message naming the alias and the
			// definition identifier.
			string alias = wEntriesDef.getAlias();
			if (pPoolEntriesMap.containsAlias(alias))
			{
				string id = wEntriesDef.getIdentifier();
				string message = getPoolResources().getMessage("error.alias.double", new object[]{alias, id});
				throw new CException(54, message);
			}
		}
		/// <exception cref="CException"> </exception>
		[System.Obsolete]
		public CLornetroPool(ITracer aTracer, IFormatedLog aLogger, string aId, string aLang, java.io.File aPoolConfigPath) : this(aTracer, aLogger, aId, aLang, aPoolConfigPath, new CConfigBase(), null)
		{
		}

		/// <exception cref="CException"
		/// > </exception>
		public CLornetroPool(ITracer aTracer, IFormatedLog aLogger, string aId, string aLang, java.io.File aPoolConfigPath, CConfigBase aPoolConfig, IActivityConfig aPoolEntriesLogCfg) : base(aTracer, aLogger, aId)
		{
			// Order matters: the map must exist before entries are put into it, resources are set
			// before getPoolResources is read, and the definitions must be loaded before
			// logPoolNew and createAllDefinedPoolEntries read them.
			pPoolEntriesLogCfg = null;
			pPoolEntriesMap = new CPoolEntriesMap(this, aTracer);
			pPoolEntriesLogCfg = (aPoolEntriesLogCfg != null) ? aPoolEntriesLogCfg.clone() : null;
			pLang = aLang;
			setResources(new CPoolResources(aLang));
			pPoolConfig = aPoolConfig;
			// A null, non-directory or missing configuration path aborts construction through
			// validConfigPath.
			setPoolDefs(this, aId, validConfigPath(aPoolConfigPath));
			// The logger and pool configuration are handed to CPoolRequestTryConfig before any
			// entries is created.
			CPoolRequestTryConfig.initPoolRequestConfigTry(aLogger, getPoolConfig());
			logPoolNew();
			createAllDefinedPoolEntries(aPoolEntriesLogCfg);
			this.traceEndConstructor();
		}

		/// <exception cref="CException">  
		///  </exception>
		public virtual string admGetVers(string aPoolEntriesId, string aBuildNum)
		{
			// The build number is only echoed in the reply text; the id is not validated.
			return doPoolEntriesAdmAction(aPoolEntriesId, CLornetroPool.ADM_ID_REQUEST_GETVERS, aBuildNum);
		}
		/// <exception cref="com.lornetro.util.CException"> </exception>
		public virtual string admKillStartPendingPoolEntries(string aPoolEntriesId)
		{
			return doPoolEntriesAdmAction(aPoolEntriesId, CLornetroPool.ADM_ID_REQUEST_KILL_SP);
		}

		/// <exception cref="CCommException"> </exception>
		public virtual string getAdxApplicationOfEntries(string aPoolEntriesAlias)
		{
			// Example: solution "S1" and folder "F1" give "S1+F1". An unknown alias throws a
			// CCommException.
			CPoolEntries entries = getOneEntries(aPoolEntriesAlias);
			CPoolEntriesDef entriesDef = entries.getEntriesDef();
			return new java.lang.StringBuilder().append(entriesDef.getSolutionId()).append('+').append(entriesDef.getAdxFolderId()).toString();
		}
		/// <exception cref="CCommException"> </exception>
		public virtual string[] getEntriesAliases()
		{
			return pPoolEntriesMap.getEntriesAliases();
		}
		/// <exception cref="CException"> </exception>
		public virtual string getOneEntriesAlias(string aPoolEntriesId)
		{
			// For an unknown id, the error message text is returned in place of an alias instead
			// of throwing.
			CPoolEntries entries = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
			if (entries == null)
			{
				return getPoolResources().getMessage("error.pool.unknown.poolid", new object[]{aPoolEntriesId});
			}
			return entries.getAlias();
		}
		/// <returns> the entry </returns>
		/// <exception cref="CCommException"> </exception>
		public virtual CPoolEntries getOneEntriesbyId(string aPoolEntriesId)
		{
			// Unlike the other lookups, an unknown id throws a java.lang.RuntimeException rather
			// than a CCommException.
			CPoolEntries entries = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
			if (entries == null)
			{
				string message = java.lang.String.format("Unable to retrieve the poolEntries [%s]",new object[]{aPoolEntriesId} );
				throw new java.lang.RuntimeException(message);
			}
			return entries;
		}
		public virtual CLornetroPoolDefs getPoolDefs()
		{
			return pPoolDefs;
		}
		public virtual CPoolEntries getPoolEntries(string aId)
		{
			return pPoolEntriesMap.getPoolEntries(aId);
		}

		/// <exception cref="CException"> </exception>
		public virtual string getShowableSerializedDef()
		{
			return pPoolDefs.getShowableSerializedDef();
		}
		[System.Obsolete]
		public virtual bool getStatus()
		{
			return true;
		}
		/// <exception cref="CCommException"> </exception>
		public virtual bool hasStartPending(string aPoolEntriesId)
		{
			// A null or unknown id throws a CCommException before the state is read.
			// isEntriesStarted and isEntriesStopped follow the same rule.
			pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
			return pPoolEntriesMap.getPoolEntries(aPoolEntriesId).hasStartPending();
		}
		/// <exception cref="CCommException"> </exception>
		public virtual bool isEntriesStarted(string aPoolEntriesId)
		{
			pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
			return pPoolEntriesMap.getPoolEntries(aPoolEntriesId).isStarted();
		}
		/// <exception cref="CCommException"> </exception>
		public virtual bool isEntriesStopped(string aPoolEntriesId)
		{
			pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
			return pPoolEntriesMap.getPoolEntries(aPoolEntriesId).isStopped();
		}
		/// <exception cref="CException"> </exception>
		public virtual void logBadDefErr(string aError)
		{
			// The label ends with '§'. The error text is traced on a new line after it and logged
			// as the error detail.
			string logKey = new java.lang.StringBuilder().append(getPoolResources().getLabel("log.pool.bad.def")).append('§').toString();
			this.getTracer().trace(this, new java.lang.StringBuilder().append(logKey).append('\n').append(aError).toString());
			pLogger.logErr(this, logKey, aError);
		}
		/// <exception cref="java.lang.Exception">  
		///  </exception>
		protected internal virtual void logPassphraseOK()
		{
			logPoolActionWithXml("Check Passphrase ok", "");
		}
		/// <exception cref="CCommException">  
		///  </exception>
		public virtual CLornetroPoolReply recupHDat(string aPoolEntriesAlias, string aRequestId, string aWebServiceId, string aHorDat)
		{
			// Same request pattern as the call overloads, and the value read back from the request
			// is copied into the reply.
			CPoolRequestRecupHorDat request = new CPoolRequestRecupHorDat(this, aRequestId, aWebServiceId, aHorDat);
			try
			{
				this.sendActionCallRemote(aPoolEntriesAlias, request);
			}
			catch (CCommException e)
			{
				request.getPoolReply().setStatusNOTOK(e);
			}
			CLornetroPoolReply reply = request.getPoolReply();
			reply.setPoolRequestDuration(request.getLifeDuration());
			reply.setHorDat(request.getHdat());
			return reply;
		}
		/// <exception cref="CException">  
		///  </exception>
		public virtual void reinitAllPoolEntries()
		{
			// The definitions are not reloaded. The entries are rebuilt from the current pPoolDefs
			// with the cloned log configuration.
			logPoolDispose();
			disposeAllPoolEntries();
			logPoolNew();
			createAllDefinedPoolEntries(pPoolEntriesLogCfg);
		}
		private void throwUnknownPoolEntries(string aMethodName, string aMess, ITraceDescriber aTraceDescriber)
		{
			// Always throws CCommException UNKNOWN_POOLID; the trace at level 9 is optional and
			// adds the describer when one is given.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendMethodName(aMethodName);
				tb.append(aMess);
				if (aTraceDescriber != null)
				{
					aTraceDescriber.addDescrInTB(tb);
				}
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
			throw new CCommException(CCommException.UNKNOWN_POOLID, aMess);
		}
		
		/// <summary>
		/// Returns the identifiers of the aliases of the pool (concatened with ',' char separator).
		/// </summary>
		/// <returns> the identifiers of the aliases of the pool </returns>
		public virtual string getAllEntriesAliases()
		{
			return pPoolEntriesMap.getAllEntriesAliases();
		}
		public override int getLengthOfDescr()
		{
			// Initial capacity of the description builder, not a limit on its length.
			return 256;
		}
		/// <param name="aSB"> </param>
		/// <returns> <code>aSB</code> </returns>
		/// <exception cref="CException"> </exception>
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);

			CStringFacilities.addInStringDescr(aSB, LABEL_LANG, pLang);
			CStringFacilities.addInStringDescr(aSB, LABEL_RESLANG, getPoolResources().getCurrentAdonxiLang());

			CStringFacilities.addInStringDescr(aSB, LABEL_DEFS, pPoolDefs);
			return aSB;
		}

		/// <summary>
		/// The Hashtable itself maps id to entries, and pPoolAliasesMap maps alias to the same
		/// objects. Both must be changed together, and as java.util.Hashtable rejects null keys, an
		/// entries with a null id or alias cannot be put.
		/// </summary>
		public class CPoolEntriesMap : java.util.Hashtable
		{
			private const long serialVersionUID = -1640756497038228189L;

			internal java.util.Hashtable pPoolAliasesMap;
			internal ITracer pTracer;
			internal CLornetroPool pPool;
			/// <exception cref="CCommException"> </exception>
			internal virtual void validPoolEntriesIdExists(string aPoolEntriesId)
			{
				// A null id is reported with the "id null" text. An unknown id makes the pool
				// throw, with the list of known aliases in the message.
				validPoolEntriesIdNotNull(aPoolEntriesId);
				if (pPool.pPoolEntriesMap.containsEntries(aPoolEntriesId) == false)
				{
					pPool.throwUnknownPoolEntriesId(CLornetroPool.LIB_METHOD_VALIDEXISTS, aPoolEntriesId, null);
				}
			}
			/// <exception cref="CCommException"> </exception>
			internal virtual void validPoolEntriesIdNotNull(string aPoolEntriesId)
			{
				if (aPoolEntriesId == null)
				{
					pPool.throwUnknownPoolEntriesId(CLornetroPool.LIB_METHOD_VALIDNOTNULL, CLornetroPool.LABEL_ID_NULL, null);
				}
			}
			/// <param name="aPoolEntriesId"> </param>
			/// <returns> <code>true</code> if contains a poolentries identifier </returns>
			public virtual bool containsEntries(string aPoolEntriesId)
			{
				return this.containsKey(aPoolEntriesId);
			}
			internal CPoolEntriesMap(CLornetroPool aPool, ITracer aTracer)
			{
				this.pPool = aPool;
				pPoolAliasesMap = new java.util.Hashtable();
				pTracer = aTracer;
			}
			/// <seealso cref= Hashtable#clear() </seealso>
			public override void clear()
			{
				// Clears the alias index too, so no alias is left pointing at disposed entries.
				base.clear();
				pPoolAliasesMap.clear();
			}
			/// <param name="aPoolEntriesAlias"> </param>
			/// <returns> <code>true</code> if contains a poolentries alias </returns>
			internal virtual bool containsAlias(string aPoolEntriesAlias)
			{
				return pPoolAliasesMap.containsKey(aPoolEntriesAlias);
			}
			/// <summary>
			/// Comma-separated aliases in Hashtable enumeration order, which is not sorted. For
			/// example, aliases A and B give "A,B" or "B,A"; an empty map gives "".
			/// </summary>
			internal virtual string getAllEntriesAliases()
			{
				java.lang.StringBuilder allEntriesAlias = new java.lang.StringBuilder();
				if (pPoolAliasesMap.size() > 0)
				{
					int i = 0;
					java.util.Enumeration en = pPoolAliasesMap.elements();
					while (en.hasMoreElements())
					{
						CPoolEntries entries = (CPoolEntries)en.nextElement();
						if (i > 0)
						{
							allEntriesAlias.append(',');
						}
						allEntriesAlias.append(entries.getAlias());
						i++;
					}
				}
				return allEntriesAlias.ToString();
			}
			internal virtual CPoolEntries getByAlias(string aPoolEntriesAlias)
			{
				return (CPoolEntries) pPoolAliasesMap.get(aPoolEntriesAlias);
			}
			/// <summary>
			/// Returns "???" for an unknown id instead of null.
			/// </summary>
			internal virtual string getEntriesAlias(string aPoolEntriesId)
			{
				CPoolEntries entries = (CPoolEntries) this.get(aPoolEntriesId);
				return (entries == null) ? "???" : entries.getAlias();
			}
			internal virtual string[] getEntriesAliases()
			{
				// Sized to the alias map, so two entries sharing one alias yield one name.
				string[] names = new string[pPoolAliasesMap.size()];
				if (names.Length > 0)
				{
					int idx = 0;
					java.util.Enumeration en = pPoolAliasesMap.elements();
					while (en.hasMoreElements())
					{
						CPoolEntries entries = (CPoolEntries)en.nextElement();
						names[idx] = entries.getAlias();
						idx++;
					}
				}
				return names;
			}
			internal virtual string[] getEntriesIds()
			{
				// Sized from the id count, so the array has one slot per id.
				string[] names = new string[pPool.getNbEntries()];
				if (names.Length > 0)
				{
					int idx = 0;
					java.util.Enumeration en = pPool.pPoolEntriesMap.elements();
					while (en.hasMoreElements())
					{
						CPoolEntries entries = (CPoolEntries)en.nextElement();
						names[idx] = entries.getId();
						idx++;
					}
				}
				return names;
			}
			public virtual CPoolEntries getPoolEntries(string aPoolEntriesId)
			{
				return (CPoolEntries) this.get(aPoolEntriesId);
			}
			/// <summary>
			/// An existing mapping for the same id or alias is replaced silently; nothing is
			/// disposed here.
			/// </summary>
			internal virtual CPoolEntries putPoolEntries(CPoolEntries aPoolEntries)
			{
				this.put(aPoolEntries.getId(), aPoolEntries);
				pPoolAliasesMap.put(aPoolEntries.getAlias(), aPoolEntries);
				return aPoolEntries;
			}
			internal virtual CPoolEntries removePoolEntries(string aPoolEntriesId)
			{
				// The alias key is taken from the removed entries itself, so the caller only needs
				// the id.
				CPoolEntries removed = (CPoolEntries) this.remove(aPoolEntriesId);
				if (removed != null)
				{
					pPoolAliasesMap.remove(removed.getAlias());
				}
				return removed;
			}
			/// <summary>
			/// Only the alias index changes; the id map already holds the same object.
			/// </summary>
			internal virtual CPoolEntries updateOnePoolEntriesAlias(CPoolEntries aPoolEntries, string aOldAlias)
			{
				pPoolAliasesMap.remove(aOldAlias);
				pPoolAliasesMap.put(aPoolEntries.getAlias(), aPoolEntries);
				return aPoolEntries;
			}
			/// <exception cref="CCommException"> </exception>
			internal virtual void validPoolEntriesIdAvailable(string aPoolEntriesId)
			{
				// The "all" id is accepted without a check. Any other id must be non-null and
				// known.
				if (CPoolEntries.isAllPoolEntriesId(aPoolEntriesId) == false)
				{
					validPoolEntriesIdExists(aPoolEntriesId);
				}
			}
		}
	}

}
