/*
 * Holds the pool's localized message texts, loaded under one fixed bundle id in the language given
 * at construction. The string constants are lookup keys grouped by prefix: KEYLABEL for action and
 * state labels, KEYLOG for log entries, and KEYMESS for error and status messages. CPoolObjectBase
 * reaches this class through getPoolResources and formats messages with getMessage.
 */
namespace com.lornetro.x3.comm.client.sadfsq.pool;
using java.lang;


using java.util;
using com.lornetro.util;

public class CPoolResources : CResources
{
	/// <summary>
	/// The bundle id is always RES_ID_12; instances differ only in aLang.
	/// </summary>
	internal CPoolResources(string aLang) : base(RES_ID_12, aLang)
	{
	}

	/// <summary>
	/// Keys for the labels of the two administrative actions; the state keys below label the states
	/// a pool object can report.
	/// </summary>
	internal const string KEYLABEL_ACTION_START = "adm.start";

	internal const string KEYLABEL_ACTION_STOP = "adm.stop";

	internal const string KEYLABEL_STATE_CREATED = "state.created";

	internal const string KEYLABEL_STATE_DELETED = "state.deleted";

	internal const string KEYLABEL_STATE_STARTED = "state.started";

	internal const string KEYLABEL_STATE_STARTING = "state.starting";

	internal const string KEYLABEL_STATE_STOPING = "state.stoping";

	internal const string KEYLABEL_STATE_STOPPED = "state.stopped";

	internal const string KEYLABEL_STATE_UNAVAILABLE = "state.unavailable";

	internal const string KEYLABEL_STATE_UPDATED = "state.updated";

	internal const string KEYLABEL_XXX = "sdfgsdgfs";

	/// <summary>
	/// Log keys for an entry's connection events: connect, disconnect, failures of each, and
	/// closure by the server.
	/// </summary>
	internal const string KEYLOG_CANT_CONNECT = "log.entry.cant.connect";

	internal const string KEYLOG_CANT_DECONNECT = "log.entry.cant.deconnect";

	internal const string KEYLOG_CLOSE_BY_SERVER = "log.entry.closed.by.server";

	internal const string KEYLOG_CONNECT = "log.entry.connect";

	internal const string KEYLOG_DECONNECT = "log.entry.deconnect";

	/// <summary>
	/// Log keys at pool level: distribution and supervision failures, creation and disposal, and
	/// purging entries on error.
	/// </summary>
	internal const string KEYLOG_POOL_CANTDISTRIB = "log.pool.cant.distrib";

	internal const string KEYLOG_POOL_CANTSUPERVIS = "log.pool.cant.supervis";

	internal const string KEYLOG_POOL_DISPOSE = "log.pool.dispose";

	internal const string KEYLOG_POOL_NEW = "log.pool.new";

	internal const string KEYLOG_PURGE_ON_ERROR = "log.purge.entries.on.error";

	internal const string KEYLOG_STOP_TRY_OPEN = "log.superv.stop.try.open";

	/// <summary>
	/// Error message keys; throwConfigException formats such a message with one value argument, so
	/// texts used there should expect exactly one.
	/// </summary>
	internal const string KEYMESS_ERR_ACTION_TOOLONG = "error.pool.action.too.long";

	internal const string KEYMESS_ERR_ADM_CANT_LOCK = "error.adm.cant.lock";

	internal const string KEYMESS_ERR_ADM_CANT_START = "error.adm.cant.start";

	internal const string KEYMESS_ERR_ADM_CANT_STOP = "error.adm.cant.stop";

	internal const string KEYMESS_ERR_CANT_DISTRIBUTE = "error.cant.distribute";

	internal const string KEYMESS_ERR_CONNEXION_CLOSE = "error.entry.server.close.connection";

	internal const string KEYMESS_ERR_DISTRIB_CANT_START = "error.pool.distrib.cant.start";

	internal const string KEYMESS_ERR_EXEC_UNCACHED = "error.pool.exec.uncached";

	internal const string KEYMESS_ERR_NO_ENTRIES = "error.pool.entries.noentries";

	internal const string KEYMESS_ERR_NO_MESSAGE_AVAILABLE = "no.server.message";

	internal const string KEYMESS_ERR_POOL_UNKNOWN_POOLID = "error.pool.unknown.poolid";

	internal const string KEYMESS_ERR_SEQUENCE_CANT_START = "error.pool.sequence.cant.start";

	internal const string KEYMESS_ERR_SUPERV_CANT_START = "error.pool.superv.cant.start";

	internal const string KEYMESS_ERR_UNAVAILABLE = "error.pool.entries.unavailable";

	/// <summary>
	/// Three distinct keys for stop-try-open messages, separate from the log key
	/// KEYLOG_STOP_TRY_OPEN, which adds the "log." prefix to a shortened form of the name.
	/// </summary>
	internal const string KEYMESS_STOP_TRY_OPEN = "pool.superv.stop.try.open";

	internal const string KEYMESS_STOP_TRY_OPEN2 = "pool.superv.stop.try.open.2";

	internal const string KEYMESS_STOP_TRY_OPEN3 = "pool.superv.stop.try.open.3";

	/// <summary>
	/// The bundle id names CSadfsqPool in this namespace rather than this class, so all keys are
	/// looked up in that bundle.
	/// </summary>
	internal const string RES_ID_12 = "com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPool";

	/// <summary>
	/// Sits outside the error groups above and carries no "error." prefix.
	/// </summary>
	internal const string KEYMESS_RESULT_ADM = "result.adm";
}
