/*
 * Holds a reply to a client order together with the extra data it can carry: changed session
 * settings, a target structure, a result object, splash data, execution arguments, the last pushed
 * window and a few flags. Setters such as setChangedLornetroProfileId split an id from a timestamp
 * at the first '^' character. They keep the parts in their own fields and also record them through
 * setOneSessionSetting, which creates the nested CSessionSettings list on first use. That list
 * stores each setting as a two-element string array of id and value, preloaded with six ids whose
 * values are null, and only entries with a value appear in descriptions and traversals.
 * Descriptions go to a StringBuilder or a trace buffer by appending the base reply's text first,
 * then the settings, target and result.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.reply;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.util;
using IKVM.Runtime;
using java.lang;
using java.util;
using Serializable = System.SerializableAttribute;

namespace com.lornetro.x3.comm.client.lornetro
{
	#region Class definition
	/// <summary>
	/// Every constructor passes its arguments to the matching base constructor, then sets the same
	/// fields to null or false and stores the tracer. setOneSessionSetting, addMessage and
	/// setSplashInfos call the tracer unconditionally, so it must not be null when they run.
	/// </summary>
	public class CLornetroReply: CCommReply, IDescriber, ITraceDescriber
	#endregion
	{
		internal const string ID_CHG_DATE = "date";
		internal const string ID_CHG_FOLDER_SRC = "foldersrc";
		internal const string ID_CHG_LANG = "lang";
		internal const string ID_CHG_MONTH_LIBS = "months";
		internal const string ID_CHG_PROFILE = "profil";
		internal const string ID_CHG_PROFILE_TSTAMP = "profiltstamp";
		internal const string ID_CHG_STYLES = "styles";
		internal const string ID_CHG_STYLES_TSTAMP = "styleststamp";
		internal const string ID_CHG_USER = "user";
		/// <summary>
		/// Ids preloaded into every new CSessionSettings. Date and the two timestamp ids are not in
		/// it, so they only appear once a value is put for them.
		/// </summary>
		internal static string[] IDS_CHG;

		#region class CSessionSettings
		/// <summary>
		/// Ordered list of string pairs: index 0 holds the id and index 1 the value, written as 1 -
		/// 1 and 2 - 1 throughout.
		/// </summary>
		[Serializable]
		internal class CSessionSettings: ArrayList
		{
			/// <summary>
			/// Starts with one entry per id in IDS_CHG, each with a null value, so lookups of these
			/// ids succeed before any value is set.
			/// </summary>
			internal CSessionSettings(CLornetroReply aReply) : base()
			{
				pOwnerReply = aReply;
				int i = IDS_CHG.Length;
				for (int index = 0; index < i; index++)
					base.add(instanciateEntry(IDS_CHG[index], null));
			}

			private const long serialVersionUID = -3069212967006499804L;

			internal virtual string[] instanciateEntry(string aId, string aValue)
			{
				var result = new string[2];
				result[1 - 1] = aId;
				result[2 - 1] = aValue;
				return result;
			}

			/// <summary>
			/// Linear, case-insensitive search by id that returns the stored array itself, so
			/// writing to it changes the setting; returns null when nothing matches. Since put
			/// reuses a matching entry, no id is ever stored twice.
			/// </summary>
			internal virtual string[] get(string aId)
			{
				int i = size();
				for (int index = 0; index < i; index++)
				{
					var result = (string[]) base.get(index);
					if (String.instancehelper_equalsIgnoreCase(result[1 - 1], aId))
						return (string[]) result;
				}

				return null;
			}

			/// <summary>
			/// Skips entries whose value is null, so preloaded ids only show up after a value is
			/// set for them.
			/// </summary>
			internal virtual StringBuilder addDescrInSB(StringBuilder aSB)
			{
				int i = size();
				for (int index = 0; index < i; index++)
				{
					var arrayOfString = (string[]) base.get(index);
					if (arrayOfString[2 - 1] != null)
						CStringFacilities.addInStringDescr(aSB, arrayOfString[1 - 1], arrayOfString[2 - 1]);
				}

				return aSB;
			}

			/// <summary>
			/// Same filter as addDescrInSB, but writes one line per setting to the trace buffer.
			/// </summary>
			internal virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
			{
				int i = size();
				for (int index = 0; index < i; index++)
				{
					var arrayOfString = (string[]) base.get(index);
					if (arrayOfString[2 - 1] != null)
					{
						aTB.appendDescr(arrayOfString[1 - 1], new [] {arrayOfString[2 - 1]});
						aTB.append('\n');
					}
				}

				return aTB;
			}

			/// <summary>
			/// True for any preloaded id even while its value is still null; getProperty tells
			/// whether a value was actually set.
			/// </summary>
			internal virtual bool containsProperty(string aId)
			{
				return get(aId)!=null;
			}

			internal virtual string getProperty(string aId)
			{
				var arrayOfString = get(aId);
				return arrayOfString!=null?arrayOfString[2 - 1]:null;
			}

			/// <summary>
			/// Replaces the value in place when the id exists, matched ignoring case and keeping
			/// the stored spelling; otherwise appends a new pair at the end. Storing null hides the
			/// entry from descriptions and traversals again.
			/// </summary>
			internal virtual void put(string aId, string aValue)
			{
				var arrayOfString = get(aId);
				if (arrayOfString != null)
				{
					arrayOfString[2 - 1] = aValue;
					return;
				}
				base.add(instanciateEntry(aId, aValue));
			}

			/// <summary>
			/// Calls the traverser once for each pair that has a value, passing the list index,
			/// which also counts skipped null entries. Stops and returns true at the first call
			/// that returns true, and returns false if none does.
			/// </summary>
			public virtual bool traverseValues(ITraverser aTraverser)
			{
				bool i = true; 
                int j = size();
				for (int index = 0; index < j; index++)
				{
					var arrayOfString = (string[]) base.get(index);
					if (arrayOfString[2 - 1] != null)
						if (aTraverser.doWhenTraverse(arrayOfString, index) == i)
							return true;
				}

				return false;
			}

			internal CLornetroReply pOwnerReply;
		}
		#endregion

		//-------------------------------------------------------------------
		private const string LIB_METHOD_SETONESET = "setOneSessionSetting";
		private const string LIB_SPGMRESULT = "SpgmResult";
		private const string LIB_TARGETIST = "TargetIst";

		internal CLornetroWindow pLornetroWindow;

		protected internal bool pAskCloseSession;

		/// <summary>
		/// The order of this array sets the order of the preloaded entries, which is the order in
		/// which descriptions and traversals visit them.
		/// </summary>
		static CLornetroReply()
		{
			IDS_CHG = (new[] {
							   ID_CHG_FOLDER_SRC,
							   ID_CHG_LANG,
							   ID_CHG_MONTH_LIBS,
							   ID_CHG_PROFILE,
							   ID_CHG_STYLES,
							   ID_CHG_USER
						   });
		}

		/// <summary>
		/// The latest changed language, profile and styles parts are kept here as well as in the
		/// session settings; a null field means no change was set.
		/// </summary>
		private string pChangedLornetroLang;

		private string pChangedLornetroProfileId;

		private string pChangedLornetroProfileTStamp;

		private string pChangedLornetroStylesFileName;

		private string pChangedLornetroStylesTStamp;

		private bool pEndNodeReceived;

		private CLornetroExecIstArgs pExecIstArgs;

		private CSessionSettings pSessionSettings;

		internal CLornetroSpgmResult pSpgmResult;

		private CSplashInfos pSplashInfos;

		private bool pStayInCommandMode;

		private CStructIst pTargetIst;

		protected internal ITracer pTracer;

		public CLornetroReply(ITracer aTracer, int aOrderId, int aStatus)
			: base(aOrderId, aStatus)
		{
			pChangedLornetroLang = null;
			pChangedLornetroProfileId = null;
			pChangedLornetroProfileTStamp = null;
			pChangedLornetroStylesFileName = null;
			pChangedLornetroStylesTStamp = null;
			pEndNodeReceived = false;
			pExecIstArgs = null;
			pSessionSettings = null;
			pSpgmResult = null;
			pSplashInfos = null;
			pStayInCommandMode = false;
			pTargetIst = null;
			pLornetroWindow = null;
			pTracer = aTracer;
		}

		public override string toStringDescr()
		{
			// The length from getLengthOfDescr is only the initial capacity; the builder grows if
			// the text is longer.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		public virtual bool hasSplashInfos()
		{
			return pSplashInfos != null;
		}

		public virtual CSplashInfos getSplashInfos()
		{
			return pSplashInfos;
		}

		/// <summary>
		/// Unlike the StringBuilder variant, ends the target and result parts with a newline each.
		/// </summary>
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			if (hasSessionSettings())
				pSessionSettings.addDescrInTB(aTB);
			if (pTargetIst != null)
			{
				aTB.append(LIB_TARGETIST).append(':');
				pTargetIst.addDescrInTB(aTB);
				aTB.append('\n');
			}

			if (hasSpgmResult())
			{
				aTB.append(LIB_SPGMRESULT).append(':');
				pSpgmResult.addDescrInTB(aTB);
				aTB.append('\n');
			}

			return aTB;
		}

		public virtual string toStringDescrFull()
		{
			return addDescrFullInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		public virtual CLornetroSpgmResult getLornetroSpgmResult()
		{
			return pSpgmResult;
		}

		internal virtual void setChangedLornetroFolderSource(string aLornetroFolderSource)
		{
			setOneSessionSetting(ID_CHG_FOLDER_SRC, aLornetroFolderSource);
		}

		/// <summary>
		/// Example: "st1^20" stores st1 as the styles id and 20 as the timestamp. When the input
		/// has no timestamp, the earlier timestamp field and setting are kept rather than cleared.
		/// </summary>
		internal virtual void setChangedStylesFileName(string aChangedStylesFileName)
		{
			var str = extractId(aChangedStylesFileName);
			pChangedLornetroStylesFileName = str;
			setOneSessionSetting(ID_CHG_STYLES, str);
			str = extractTimeStamp(aChangedStylesFileName);
			if (str != null)
			{
				pChangedLornetroStylesTStamp = str;
				setOneSessionSetting(ID_CHG_STYLES_TSTAMP, str);
			}
		}

		internal virtual void setChangedLornetroUserId(string aLornetroUserId)
		{
			setOneSessionSetting(ID_CHG_USER, aLornetroUserId);
		}

		internal virtual void setChangedLornetroLang(string aChangedLornetroLang)
		{
			pChangedLornetroLang = aChangedLornetroLang;
			setOneSessionSetting(ID_CHG_LANG, aChangedLornetroLang);
		}

		/// <summary>
		/// Splits exactly like setChangedStylesFileName; an input without a timestamp leaves the
		/// previous profile timestamp in place.
		/// </summary>
		internal virtual void setChangedLornetroProfileId(string aLornetroProfileId)
		{
			var str = extractId(aLornetroProfileId);
			pChangedLornetroProfileId = str;
			setOneSessionSetting(ID_CHG_PROFILE, str);
			str = extractTimeStamp(aLornetroProfileId);
			if (str != null)
			{
				pChangedLornetroProfileTStamp = str;
				setOneSessionSetting(ID_CHG_PROFILE_TSTAMP, str);
			}
		}

		internal virtual void setChangedLornetroDate(string aLornetroDate)
		{
			setOneSessionSetting(ID_CHG_DATE, aLornetroDate);
		}

		/// <summary>
		/// Delegates to the reply's message list with type code 4.
		/// </summary>
		internal virtual bool hasMessagesStop()
		{
			return getMessages().hasTypOfMessage(4);
		}

		/// <summary>
		/// Returns the same order id that orderToString turns into text.
		/// </summary>
		public virtual int getActionId()
		{
			return getOrderId();
		}

		public virtual bool hasEndNodeReceived()
		{
			return pEndNodeReceived;
		}

		/// <summary>
		/// The int step has no other effect; the result is a plain assignment of the flag that
		/// hasAskCloseSession reads back.
		/// </summary>
		public virtual void setAskCloseSession(bool aAskCloseSession)
		{
			int i;
			if (aAskCloseSession)
				i = 1; 
            else
				i = 0;
			pAskCloseSession = i != 0;
		}

		/// <summary>
		/// Every setting change goes through here: the list is created on first use, then the value
		/// is inserted or replaced. The trace buffer popped from the tracer is pushed back after
		/// tracing, so the pop and push must stay paired if this code changes.
		/// </summary>
		public virtual void setOneSessionSetting(string aId, string aValue)
		{
			initSessionSettings();
			pSessionSettings.put(aId, aValue);
			if (!pTracer.isTraceDebugOn())
				return;
			var tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_SETONESET);
			tb.appendDescr(aId, new [] {aValue});
			pTracer.trace(this, 9, tb);
			pTracer.pushTraceBuffer(tb);
		}

		/// <summary>
		/// Once created, the list holds at least the six preloaded entries. This is therefore true
		/// after any setOneSessionSetting call and false before the first one.
		/// </summary>
		public virtual bool hasSessionSettings()
		{
			return pSessionSettings != null && pSessionSettings.size() > 0;
		}

		public virtual bool hasSpgmResult()
		{
			return pSpgmResult != null;
		}

		/// <summary>
		/// Shared by the short and full descriptions, which differ only in the base class part.
		/// Appends settings that have values, then the target and the result when present.
		/// </summary>
		private StringBuilder addCommonDescrInSB(StringBuilder aSB)
		{
			if (hasSessionSettings())
				pSessionSettings.addDescrInSB(aSB);
			if (pTargetIst != null)
			{
				aSB.append(LIB_TARGETIST).append(':');
				pTargetIst.addDescrInSB(aSB);
			}

			if (hasSpgmResult())
			{
				aSB.append(LIB_SPGMRESULT).append(':');
				pSpgmResult.addDescrInSB(aSB);
			}

			return aSB;
		}

		public virtual void addMessage(CLornetroMessage aLornetroMessage)
		{
			getMessages().addMessage(aLornetroMessage);
		}

		/// <summary>
		/// Builds the message and, with debug tracing on, traces it together with the reply's OK
		/// state. It then adds the message to the reply's messages and returns it to the caller.
		/// </summary>
		protected internal virtual CLornetroMessage addMessage(int aType, int aAction, string aMessage, string aTitre, int aDefBtn, int aSleep, int aChx)
		{
			var localCLornetroMessage = new CLornetroMessage(pTracer, aType, aMessage, aTitre, aDefBtn, aSleep, aChx);
			if (pTracer.isTraceDebugOn())
			{
				var localCTraceBuffer = pTracer.popTraceBuffer();
				localCTraceBuffer.appendMethodName("addMessage");
				localCTraceBuffer.appendDescr("OK", isOk());
				localCLornetroMessage.addDescrInTB(localCTraceBuffer);
				pTracer.trace(this, 9, localCTraceBuffer);
				pTracer.pushTraceBuffer(localCTraceBuffer);
			}

			addMessage(localCLornetroMessage);
			return localCLornetroMessage;
		}

		/// <summary>
		/// Returns the text before the first '^', or the whole string when there is none; null
		/// stays null. Example: "P7^1234" gives P7, and "P7" gives P7.
		/// </summary>
		private string extractId(string aCompositeId)
		{
			var i = aCompositeId == null ? -1 : String.instancehelper_indexOf(aCompositeId, '^');
			return i <= -1 ? aCompositeId : String.instancehelper_substring(aCompositeId, 0, i);
		}

		/// <summary>
		/// Returns the text after the first '^' only when at least one character follows it.
		/// Example: "P7^1234" gives 1234, while "P7^", "P7" and null give null.
		/// </summary>
		private string extractTimeStamp(string aCompositeId)
		{
			var i = aCompositeId == null ? -1 : String.instancehelper_indexOf(aCompositeId, '^');
			if (i > -1 && i < String.instancehelper_length(aCompositeId)-1)
				return String.instancehelper_substring(aCompositeId, i + 1);
			return null;
		}

		/// <summary>
		/// Lazy creation keeps replies without settings from building the preloaded list.
		/// </summary>
		private void initSessionSettings()
		{
			if (pSessionSettings != null)
				return;
			pSessionSettings = new CSessionSettings(this);
		}

		/// <summary>
		/// Adds 128 to the base estimate to make room for the settings, target and result text; the
		/// sum only sizes the initial buffer.
		/// </summary>
		public override int getLengthOfDescr()
		{
			return 128+(base.getLengthOfDescr());
		}

		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			addCommonDescrInSB(aSB);
			return aSB;
		}

		public override StringBuilder addDescrFullInSB(StringBuilder aSB)
		{
			base.addDescrFullInSB(aSB);
			addCommonDescrInSB(aSB);
			return aSB;
		}

		public virtual ITracer getTracer()
		{
			return pTracer;
		}

		public virtual void setTracer(ITracer tracer)
		{
			pTracer = tracer;
		}

		public CLornetroReply(ITracer aTracer, CReply aReply)
			: base(aReply)
		{
			pChangedLornetroLang = null;
			pChangedLornetroProfileId = null;
			pChangedLornetroProfileTStamp = null;
			pChangedLornetroStylesFileName = null;
			pChangedLornetroStylesTStamp = null;
			pEndNodeReceived = false;
			pExecIstArgs = null;
			pSessionSettings = null;
			pSpgmResult = null;
			pSplashInfos = null;
			pStayInCommandMode = false;
			pTargetIst = null;
			pLornetroWindow = null;
			pTracer = aTracer;
		}

		public CLornetroReply(ITracer aTracer, CReply aReply, CReplyMessages aReplyMessages)
			: base(aReply, aReplyMessages)
		{
			pChangedLornetroLang = null;
			pChangedLornetroProfileId = null;
			pChangedLornetroProfileTStamp = null;
			pChangedLornetroStylesFileName = null;
			pChangedLornetroStylesTStamp = null;
			pEndNodeReceived = false;
			pExecIstArgs = null;
			pSessionSettings = null;
			pSpgmResult = null;
			pSplashInfos = null;
			pStayInCommandMode = false;
			pTargetIst = null;
			pLornetroWindow = null;
			pTracer = aTracer;
		}

		public CLornetroReply(ITracer aTracer, int aStatus)
			: base(aStatus)
		{
			pChangedLornetroLang = null;
			pChangedLornetroProfileId = null;
			pChangedLornetroProfileTStamp = null;
			pChangedLornetroStylesFileName = null;
			pChangedLornetroStylesTStamp = null;
			pEndNodeReceived = false;
			pExecIstArgs = null;
			pSessionSettings = null;
			pSpgmResult = null;
			pSplashInfos = null;
			pStayInCommandMode = false;
			pTargetIst = null;
			pLornetroWindow = null;
			pTracer = aTracer;
		}

		public CLornetroReply(ITracer aTracer, int aOrderId, CCommException e)
			: base(aOrderId, e)
		{
			pChangedLornetroLang = null;
			pChangedLornetroProfileId = null;
			pChangedLornetroProfileTStamp = null;
			pChangedLornetroStylesFileName = null;
			pChangedLornetroStylesTStamp = null;
			pEndNodeReceived = false;
			pExecIstArgs = null;
			pSessionSettings = null;
			pSpgmResult = null;
			pSplashInfos = null;
			pStayInCommandMode = false;
			pTargetIst = null;
			pLornetroWindow = null;
			pTracer = aTracer;
		}

		public CLornetroReply(ITracer aTracer, int aOrderId, int aSTAT, CReplyMessages aReplyMessages)
			: base(aOrderId, aSTAT, aReplyMessages)
		{
			pChangedLornetroLang = null;
			pChangedLornetroProfileId = null;
			pChangedLornetroProfileTStamp = null;
			pChangedLornetroStylesFileName = null;
			pChangedLornetroStylesTStamp = null;
			pEndNodeReceived = false;
			pExecIstArgs = null;
			pSessionSettings = null;
			pSpgmResult = null;
			pSplashInfos = null;
			pStayInCommandMode = false;
			pTargetIst = null;
			pLornetroWindow = null;
			pTracer = aTracer;
		}

		public CLornetroReply(ITracer aTracer, System.Exception e)
			: base(e)
		{
			pChangedLornetroLang = null;
			pChangedLornetroProfileId = null;
			pChangedLornetroProfileTStamp = null;
			pChangedLornetroStylesFileName = null;
			pChangedLornetroStylesTStamp = null;
			pEndNodeReceived = false;
			pExecIstArgs = null;
			pSessionSettings = null;
			pSpgmResult = null;
			pSplashInfos = null;
			pStayInCommandMode = false;
			pTargetIst = null;
			pLornetroWindow = null;
			pTracer = aTracer;
		}

		public virtual CLornetroMessage addMessage(int aType, string aMessage)
		{
			return addMessage(aType, 0, aMessage, "", 0, 0, 0);
		}

		public virtual string getChangedLornetroLang()
		{
			return pChangedLornetroLang;
		}

		public virtual string getChangedLornetroProfileId()
		{
			return pChangedLornetroProfileId;
		}

		public virtual string getChangedLornetroProfileTStamp()
		{
			return pChangedLornetroProfileTStamp;
		}

		public virtual string getChangedLornetroStylesFileName()
		{
			return pChangedLornetroStylesFileName;
		}

		public virtual string getChangedLornetroStylesTStamp()
		{
			return pChangedLornetroStylesTStamp;
		}

		public virtual CLornetroExecIstArgs getExecIstArgs()
		{
			return pExecIstArgs;
		}

		public virtual CLornetroWindow getLastPushedWindow()
		{
			return pLornetroWindow;
		}

		/// <summary>
		/// Requires the list to exist: before any setting is stored pSessionSettings is null and
		/// this call fails. Returns the stored array, so changing it changes the setting.
		/// </summary>
		public virtual string[] getSessionSetting(string aSessionSettingId)
		{
			return pSessionSettings.get(aSessionSettingId);
		}

		/// <summary>
		/// Needs the list to exist, like getSessionSetting. Returns null both for an unknown id and
		/// for a preloaded id without a value.
		/// </summary>
		public virtual string getSessionSettingValue(string aSessionSettingId)
		{
			return pSessionSettings.getProperty(aSessionSettingId);
		}

		public virtual bool getStayInCommandMode()
		{
			return pStayInCommandMode;
		}

		public virtual CStructIst getTargetIst()
		{
			return pTargetIst;
		}

		public virtual bool hasAskCloseSession()
		{
			return pAskCloseSession;
		}

		public virtual bool hasChangedLornetroLang()
		{
			return pChangedLornetroLang != null;
		}

		public virtual bool hasChangedLornetroProfileId()
		{
			return pChangedLornetroProfileId != null;
		}

		public virtual bool hasChangedLornetroProfileTStamp()
		{
			return pChangedLornetroProfileTStamp != null;
		}

		public virtual bool hasChangedLornetroStylesFileName()
		{
			return pChangedLornetroStylesFileName != null;
		}

		public virtual bool hasChangedLornetroStylesTStamp()
		{
			return pChangedLornetroStylesTStamp != null;
		}

		public virtual bool hasExecIstArgs()
		{
			return pExecIstArgs != null;
		}

		public virtual bool hasPushedWindow()
		{
			return pLornetroWindow != null;
		}

		/// <summary>
		/// Checks hasSessionSettings first, so it can be called before any setting exists.
		/// Preloaded ids count as present even while their values are null.
		/// </summary>
		public virtual bool hasSessionSetting(string aSessionSettingId)
		{
			return hasSessionSettings() && pSessionSettings.containsProperty(aSessionSettingId);
		}

		/// <summary>
		/// Gives the same result as getStayInCommandMode.
		/// </summary>
		public virtual bool hasStayInCommandMode()
		{
			var i = true;
			return pStayInCommandMode == i;
		}

		public virtual bool hasTargetIst()
		{
			return pTargetIst != null;
		}

		/// <summary>
		/// Turns the inherited order id into text through CDefAction.
		/// </summary>
		public override string orderToString()
		{
			return CDefAction.actionToString(pOrderId);
		}

		/// <summary>
		/// The literal has the same value as ID_CHG_MONTH_LIBS, so it updates the preloaded months
		/// entry.
		/// </summary>
		public virtual void setChangedMonthLibs(string aMonthLibs)
		{
			setOneSessionSetting("months", aMonthLibs);
		}

		internal virtual void setEndNodeReceived(bool aEndNodeReceived)
		{
			int i;
			if (aEndNodeReceived)
				i = 1; 
            else
				i = 0;
			pEndNodeReceived = i != 0;
		}

		internal virtual void setExecIstArgs(CLornetroExecIstArgs aExecIst)
		{
			pExecIstArgs = aExecIst;
		}

		internal virtual void setLastPushedWindow(CLornetroWindow aLornetroWindow)
		{
			pLornetroWindow = aLornetroWindow;
		}

		internal virtual void setSpgmResult(CLornetroSpgmResult aSpgmResult)
		{
			pSpgmResult = aSpgmResult;
		}

		/// <summary>
		/// Builds a CSplashInfos from the raw bytes and the tracer, replacing any earlier one, then
		/// traces it when debug tracing is on.
		/// </summary>
		internal virtual void setSplashInfos(byte[] aData)
		{
			var localCSplashInfos = new CSplashInfos(pTracer, false, aData);
			pSplashInfos = localCSplashInfos;
			if (!pTracer.isTraceDebugOn())
				return;
			var localCTraceBuffer = pTracer.popTraceBuffer();
			localCTraceBuffer.appendMethodName("setSplashInfos");
			localCSplashInfos.addDescrInTB(localCTraceBuffer);
			pTracer.trace(this, 9, localCTraceBuffer);
			pTracer.pushTraceBuffer(localCTraceBuffer);
		}

		/// <summary>
		/// One-way: nothing in this class clears the flag once it is set.
		/// </summary>
		internal virtual void setStayInCommandMode()
		{
			pStayInCommandMode = true;
		}

		/// <summary>
		/// Stores the target that getTargetIst returns and that descriptions write under the
		/// TargetIst label.
		/// </summary>
		public virtual void setTargetAdxId(CStructIst aTargetIst)
		{
			pTargetIst = aTargetIst;
		}

		/// <summary>
		/// The result of traverseValues is dropped, so callers do not learn whether the traversal
		/// stopped early. Like getSessionSetting, this needs the settings list to exist.
		/// </summary>
		public virtual void traverseSessionSettings(ITraverser aTraverser)
		{
			pSessionSettings.traverseValues(aTraverser);
		}
	}
}
