/*
 * Names the localized text keys used by the pool client and binds them to the CLornetroPool
 * resource bundle. Each constant is a key string, not display text. The keys cover labels for
 * administrative actions and states, log message keys, and error or action messages. The
 * constructor loads the bundle for the given language. All constants are internal, so only code in
 * the same assembly can use them. The new modifier makes them hide any same-named member inherited
 * from CResources.
 */
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	/// <summary>
	/// Inherits bundle lookup from CResources; this class adds only the key names and the fixed
	/// bundle name.
	/// </summary>
	public class CPoolResources : com.lornetro.util.CResources
	{
		/// <summary>
		/// Labels for administrative actions, all under the adm. prefix, from create through
		/// update.
		/// </summary>
		internal new const string KEYLABEL_ACTION_CREATE = "adm.create";

		internal new const string KEYLABEL_ACTION_DELETE = "adm.delete";

		internal new const string KEYLABEL_ACTION_GETINFOS = "adm.getinfos";

		internal new const string KEYLABEL_ACTION_LOCK = "adm.lock";

		internal new const string KEYLABEL_ACTION_READ = "adm.read";

		internal new const string KEYLABEL_ACTION_START = "adm.start";

		internal new const string KEYLABEL_ACTION_STATE = "adm.state";

		internal new const string KEYLABEL_ACTION_STOP = "adm.stop";

		internal new const string KEYLABEL_ACTION_UNLOCK = "adm.unlock";

		internal new const string KEYLABEL_ACTION_UPDATE = "adm.update";

		/// <summary>
		/// These two end with a dot, so each is a key prefix rather than a complete key and needs a
		/// suffix before lookup.
		/// </summary>
		internal new const string KEYLABEL_HORDAT_STATUS = "status.hordat.";

		internal new const string KEYLABEL_SPGM_STATUS = "status.spgm.";

		/// <summary>
		/// Labels for states under the state. prefix, covering settled states and transitional ones
		/// such as starting, stoping and locking.
		/// </summary>
		internal new const string KEYLABEL_STATE_CREATED = "state.created";

		internal new const string KEYLABEL_STATE_DELETED = "state.deleted";

		internal new const string KEYLABEL_STATE_LOCKED = "state.locked";

		internal new const string KEYLABEL_STATE_LOCKING = "state.locking";

		internal new const string KEYLABEL_STATE_STARTED = "state.started";

		internal new const string KEYLABEL_STATE_STARTING = "state.starting";

		internal new const string KEYLABEL_STATE_STOPING = "state.stoping";

		internal new const string KEYLABEL_STATE_STOPPED = "state.stopped";

		internal new const string KEYLABEL_STATE_UNAVAILABLE = "state.unavailable";

		internal new const string KEYLABEL_STATE_UNLOCKED = "state.unlocked";

		internal new const string KEYLABEL_STATE_UNLOCKING = "state.unlocking";

		internal new const string KEYLABEL_STATE_UPDATED = "state.updated";

		/// <summary>
		/// Kept under the state. prefix even though its constant name lacks STATE.
		/// </summary>
		internal new const string KEYLABEL_UNPUBLISHED = "state.unpublished";

		internal new const string KEYLABEL_STATE_INITED = "state.inited";

		/// <summary>
		/// Keys for log messages, all under the log. prefix: entries connecting and disconnecting,
		/// the pool alogger opening and closing, and the supervisor and distributor starting.
		/// </summary>
		internal new const string KEYLOG_CANT_CONNECT = "log.entry.cant.connect";

		internal new const string KEYLOG_CANT_DECONNECT = "log.entry.cant.deconnect";

		internal new const string KEYLOG_POOL_OPEN_ALOGGER = "log.pool.alogger.open";

		internal new const string KEYLOG_POOL_CLOSE_ALOGGER = "log.pool.alogger.close";

		internal new const string KEYLOG_SUPERVISOR_START = "log.supervisor.start";

		internal new const string KEYLOG_DISTRIBUTOR_START = "log.distributor.start";

		internal new const string KEYLOG_CLOSE_BY_SERVER = "log.entry.closed.by.server";

		internal new const string KEYLOG_CONNECT = "log.entry.connect";

		internal new const string KEYLOG_DECONNECT = "log.entry.deconnect";

		/// <summary>
		/// Outcomes of administration, distribution and supervision, and the creation or disposal
		/// of pools and entries, are logged under log.pool.
		/// </summary>
		internal new const string KEYLOG_POOL_ADMIN = "log.pool.admin";

		internal new const string KEYLOG_POOL_CANTADMIN = "log.pool.cant.admin";

		internal new const string KEYLOG_POOL_CANTDISTRIB = "log.pool.cant.distrib";

		internal new const string KEYLOG_POOL_CANTSUPERVIS = "log.pool.cant.supervis";

		internal new const string KEYLOG_POOL_DISPOSE = "log.pool.dispose";

		internal new const string KEYLOG_POOL_NEW = "log.pool.new";

		internal new const string KEYLOG_POOL_BAD_DEF = "log.pool.bad.def";

		internal new const string KEYLOG_ENTRIES_NEW = "log.pool.entries.new";

		/// <summary>
		/// Generic exception logging and the purge of entries on error have their own keys. The
		/// log.superv key has a pool.superv counterpart among the messages below.
		/// </summary>
		internal new const string KEYLOG_EXCEPTION = "log.exception";

		internal new const string KEYLOG_PURGE_ON_ERROR = "log.purge.entries.on.error";

		internal new const string KEYLOG_STOP_TRY_OPEN = "log.superv.stop.try.open";

		/// <summary>
		/// Message keys follow: most errors sit under error. or error.pool., actions under action.,
		/// and informational texts under pool. or result.
		/// </summary>
		internal new const string KEYMESS_CHANGE_LOGIN = "action.change.login";

		internal new const string KEYMESS_ERR_ACTION_TOOLONG = "error.pool.action.too.long";

		internal new const string KEYMESS_ERR_ADM_CANT_LOCK = "error.adm.cant.lock";

		internal new const string KEYMESS_ERR_ADM_CANT_START = "error.adm.cant.start";

		internal new const string KEYMESS_ERR_ADM_UNPUBLISHED = "error.adm.not.unpublished";

		internal new const string KEYMESS_ERR_ADM_CANT_STOP = "error.adm.cant.stop";

		internal new const string KEYMESS_ERR_ADM_CANT_UNLOCK = "error.adm.cant.unlock";

		internal new const string KEYMESS_ERR_ALREADY_FLUSHADX = "error.already.flush.adx";

		internal new const string KEYMESS_ERR_ALREADY_RESIGN = "error.already.resign.entry";

		internal new const string KEYMESS_ERR_CANT_DISTRIBUTE = "error.cant.distribute";

		/// <summary>
		/// Three keys separate a null configuration path, a path that does not exist, and a path
		/// that is not a directory.
		/// </summary>
		internal new const string KEYMESS_ERR_CONFIGPATH_DOESNOT_EXIST = "error.pool.configpath.doesnt.exist";

		internal new const string KEYMESS_ERR_CONFIGPATH_NOT_DIR = "error.pool.configpath.not.dir";

		internal new const string KEYMESS_ERR_CONFIGPATH_NULL = "error.pool.configpath.null";

		internal new const string KEYMESS_ERR_CONNEXION_CLOSE = "error.entry.server.close.connection";

		internal new const string KEYMESS_ERR_DISTRIB_CANT_START = "error.pool.distrib.cant.start";

		internal new const string KEYMESS_ERR_EXEC_UNCACHED = "error.pool.exec.uncached";

		/// <summary>
		/// Keys for a missing result and for a bad result code, both under error.pool.spgm.
		/// </summary>
		internal new const string KEYMESS_ERR_INVALID_NO_RESULT = "error.pool.spgm.no.result";

		internal new const string KEYMESS_ERR_INVALID_RESULT_CODE = "error.pool.spgm.result.code";

		internal new const string KEYMESS_ERR_NO_ANONYMOUS_REQUEST = "error.pool.no.anonymous.request";

		internal new const string KEYMESS_ERR_NO_ENTRIES = "error.pool.entries.noentries";

		/// <summary>
		/// The only key in this class with no dotted prefix.
		/// </summary>
		internal new const string KEYMESS_ERR_NO_MESSAGE_AVAILABLE = "no.server.message";

		internal new const string KEYMESS_ERR_NO_NDRESULT = "error.no.ndresult";

		internal new const string KEYMESS_ERR_OPEN_WIN = "error.open.win";

		internal new const string KEYMESS_ERR_POOL_UNKNOWN_POOLALIAS = "error.pool.unknown.poolalias";

		internal new const string KEYMESS_ERR_POOL_UNKNOWN_POOLID = "error.pool.unknown.poolid";

		internal new const string KEYMESS_ERR_SEQUENCE_CANT_START = "error.pool.sequence.cant.start";

		internal new const string KEYMESS_ERR_SUPERV_CANT_START = "error.pool.superv.cant.start";

		internal new const string KEYMESS_ERR_UNAVAILABLE = "error.pool.entries.unavailable";

		internal new const string KEYMESS_ERR_UNPUBLISHED = "error.pool.entries.unpublished";

		internal new const string KEYMESS_ERR_UNKNOWN_REQUEST = "error.pool.distrib.unknown.request";

		internal new const string KEYMESS_SGBD_CLOSED = "error.sgbd.closed";

		internal new const string KEYMESS_FLUSH_ADX = "action.flush.adx";

		internal new const string KEYMESS_FOUND_ENTRY = "pool.found.entry";

		internal new const string KEYMESS_RECUP_HORDAT = "action.recup.hordat";

		internal new const string KEYMESS_RESULT_ADM = "result.adm";

		/// <summary>
		/// Three numbered variants of the same key, each a separate entry in the bundle.
		/// </summary>
		internal new const string KEYMESS_STOP_TRY_OPEN = "pool.superv.stop.try.open";

		internal new const string KEYMESS_STOP_TRY_OPEN2 = "pool.superv.stop.try.open.2";

		internal new const string KEYMESS_STOP_TRY_OPEN3 = "pool.superv.stop.try.open.3";

		/// <summary>
		/// Error keys without the pool segment, such as a duplicated alias and an executor or
		/// logger that fails to start.
		/// </summary>
		internal new const string KEYMESS_ERR_DOCONNECT_BY_SERVER = "error.deconnect.by.server";

		internal new const string KEYMESS_ERR_ALIAS_DOUBLE = "error.alias.double";

		internal new const string KEYMESS_CANT_START_EXECUTOR = "error.cant.start.executor";

		internal new const string KEYMESS_CANT_OPEN_LOGGER = "error.cant.open.logger";

		/// <summary>
		/// Base name of the bundle. It is the same literal the constructor passes to CResources, so
		/// changing one without the other would make them name different bundles.
		/// </summary>
		internal const string RESOURCE_BUNDLE_NAME = "com.lornetro.x3.comm.client.lornetro.pool.CLornetroPool";

		/// <summary>
		/// aLang selects the locale of the CLornetroPool bundle.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			71,
			162,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CPoolResources(string aLang) : base("com.lornetro.x3.comm.client.lornetro.pool.CLornetroPool", aLang)
		{
		}
	}
}
