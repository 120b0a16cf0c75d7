/*
 * Manages one group of pool entries bound to a host and port taken from a CPoolEntriesDef, with an
 * int lifecycle state read and written only through synchronized accessors. The constructor sets
 * the state to created, then initPoolEntries builds the config, the CEntries list, a supervisor
 * and a distributor, and calls start(), since isAutoStart returns true. start and stop set this
 * object's own state, then hand over to the supervisor; startSynchrone and stopSynchrone then
 * block on a CStateWaiter. askSadfsq checks the state and entry count, then passes the request to
 * the distributor. The nested CEntries wraps a Vector and runs ITraverser helpers over it to
 * describe, dispose, flag or purge entries.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.util;
using System.Runtime.CompilerServices;

using java.lang;
using java.util;

#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.sadfsq.pool
{
  public partial class CPoolEntries : CPoolObjectBase, IDescriber, ITraceDescriber
  {
    internal const string CHANEL_CNX = "POOLCN";
    /// <summary>
    /// A pool entries id whose first character is this one means all pool entries (see
    /// isAllPoolEntriesId); ID_ALL_POOLENTRIES holds it as a one-character string, built in the
    /// static constructor.
    /// </summary>
    internal const char CHAR_ALL_POOLENTRIES = '*';
    internal static readonly string ID_ALL_POOLENTRIES;
    internal const string LABEL_ISSTARTED = "isStarted";
    internal const string LABEL_HOST = "Host";
    internal const string LABEL_PORT = "Port";
    private static int sEntriesCounter;
    /// <summary>
    /// Only some of these codes have a label in stateToString; pausing (5), paused (6) and
    /// continuing (7) fall to its default branch, so state 6 is shown as "6_???".
    /// </summary>
    internal const int STATE_CONTINUING = 7;
    internal const int STATE_CREATED = 11;
    internal const int STATE_DELETED = 13;
    internal const int STATE_PAUSED = 6;
    internal const int STATE_PAUSING = 5;
    internal const int STATE_STARTED = 2;
    internal const int STATE_STARTING = 1;
    internal const int STATE_STOPING = 3;
    internal const int STATE_STOPPED = 4;
    internal const int STATE_UNAVAILABLE = 31;
    internal const int STATE_UPDATED = 12;
    internal const string TAG_LISTENTRIES = "listentries";
    internal const string TAG_POOLENTRIES = "poolentries";
    /// <summary>
    /// stopSynchrone waits with the same value, written there as the literal 60000L.
    /// </summary>
    internal const long TIMEOUT_ADM_ACTIONS = 60000;
    /// <summary>
    /// States handed to CStateWaiter by startSynchrone: started (2) and stopped (4).
    /// </summary>
    internal static readonly int[] WANTED_STATES_START;
    private CPoolThreadDistributor pDistributor;
    private CPoolEntries.CEntries pEntries;
    private CPoolEntriesConfig pEntriesConfig;
    private CSadfsqPool pPool;
    /// <summary>
    /// Lifecycle code, one of the STATE_ constants; starts at 11 (created) in the constructor.
    /// </summary>
    private int pState;
    internal CPoolThreadSupervisor pSupervisor;
    internal CPoolEntriesDef pPoolEntriesDef;

    /// <summary>
    /// Runs once before first use of the type, so the two static readonly fields are set before any
    /// instance reads them.
    /// </summary>
    static CPoolEntries()
    {
      ID_ALL_POOLENTRIES = java.lang.String.valueOf(CHAR_ALL_POOLENTRIES);
      sEntriesCounter = 0;
      WANTED_STATES_START = new int[] { 2, 4 };
    }

    /// <summary>
    /// Called from the constructor after pPool and pPoolEntriesDef are assigned, because the config
    /// reads the pool config and host and port come from the definition. The supervisor must exist
    /// before the final start(), which calls pSupervisor.setStateStarted().
    /// </summary>
    private void initPoolEntries()
    {
      this.pEntriesConfig = new CPoolEntriesConfig(this, this.getId(), (CConfigBase) this.pPool.getPoolConfig());
      this.pEntriesConfig.setHost(this.getHost());
      this.pEntriesConfig.setPort(this.getPort());
      this.pEntriesConfig.setTraceOn(true);
      this.pEntries = new CPoolEntries.CEntries(this, this, this.getId());
      this.pSupervisor = new CPoolThreadSupervisor(this, this.getId());
      this.pDistributor = new CPoolThreadDistributor(this, this.getId());
      // isAutoStart returns true here, so each new instance moves to starting (1) at once unless a
      // subclass overrides it.
      if (this.isAutoStart())
        this.start();
    }

    /// <summary>
    /// Synchronized on an instance method locks on this object, so getState and setState never
    /// interleave.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal virtual int getState()
    {
      return this.pState;
    }

    internal virtual string getStateInString()
    {
      return this.stateToString(this.pState);
    }

    /// <summary>
    /// Any exception from the definition gives an empty string, so descriptions built with it never
    /// throw.
    /// </summary>
    internal virtual string getHostSecure()
    {
      try
      {
        return this.getHost();
      }
      catch (System.Exception)
      {
        return "";
      }
    }

    /// <summary>
    /// Same pattern as getHostSecure, with -1 as the failure value.
    /// </summary>
    internal virtual int getPortSecure()
    {
      try
      {
        return this.getPort();
      }
      catch (System.Exception)
      {
        return -1;
      }
    }

    internal virtual bool isStarted()
    {
      return this.isState(2);
    }

    /// <summary>
    /// Same test as isStarted: only state 2 counts as available; starting, stopping or unavailable
    /// all return false.
    /// </summary>
    internal virtual bool isAvailable()
    {
      return this.isState(2);
    }

    internal virtual CPoolEntries.CEntries getEntries()
    {
      return this.pEntries;
    }

    internal virtual int getInitialNbEntries()
    {
      return this.pPoolEntriesDef.getNbEntries();
    }

    /// <summary>
    /// Unlike stop(), checks no state first: sets stopping (3), then asks the supervisor to stop,
    /// and always returns true. dispose relies on this to stop from any state.
    /// </summary>
    internal virtual bool stopAlways()
    {
      this.setStateStoping();
      this.pSupervisor.setStateStopped();
      return true;
    }

    internal virtual void setStateDeleted()
    {
      this.setState(13);
    }

    internal virtual string getHost()
    {
      return this.pPoolEntriesDef.getHost();
    }

    internal virtual int getPort()
    {
      return this.pPoolEntriesDef.getPort();
    }

    /// <summary>
    /// Adds a TAG_POOLENTRIES element with the numeric state and its label, then one child element
    /// per entry through CEntries.
    /// </summary>
    public override CLDomElement addDescrInDOM(CLDomElement aDescrElement)
    {
      CLDomElement clDomElement = base.addDescrInDOM(aDescrElement, TAG_POOLENTRIES);
      clDomElement.setAttribute(ATTR_STATE, this.getState());
      clDomElement.setAttribute(ATTR_STATELIB, this.getStateInString());
      this.pEntries.addDescrInDOM(clDomElement);
      return clDomElement;
    }

    /// <summary>
    /// Maps a state code to a localized label from the pool resources; codes with no case, such as
    /// 5, come back as "5_???".
    /// </summary>
    internal virtual string stateToString(int aState)
    {
      switch (aState)
      {
        case 1:
          return this.getPoolResources().getLabel("state.starting");
        case 2:
          return this.getPoolResources().getLabel("state.started");
        case 3:
          return this.getPoolResources().getLabel("state.stoping");
        case 4:
          return this.getPoolResources().getLabel("state.stopped");
        case 11:
          return this.getPoolResources().getLabel("state.created");
        case 12:
          return this.getPoolResources().getLabel("state.updated");
        case 13:
          return this.getPoolResources().getLabel("state.deleted");
        case 31:
          return this.getPoolResources().getLabel("state.unavailable");
        default:
          return new java.lang.StringBuilder().append(aState).append("_???").toString();
      }
    }

    internal virtual bool isAutoStart()
    {
      return true;
    }

    /// <summary>
    /// No state check here; startSynchrone checks for stopped first, while the constructor path
    /// calls this directly from created.
    /// </summary>
    internal virtual bool start()
    {
      this.setStateStarting();
      this.pSupervisor.setStateStarted();
      return true;
    }

    /// <summary>
    /// Goes through the synchronized getState, so each comparison reads one consistent value.
    /// </summary>
    internal virtual bool isState(int aState)
    {
      return this.getState() == aState;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    internal virtual void setState(int aState)
    {
      this.pState = aState;
    }

    internal virtual void setStateStarting()
    {
      this.setState(1);
    }

    internal virtual CPoolEntriesConfig getConfig()
    {
      return this.pEntriesConfig;
    }

    internal virtual void setStateStoping()
    {
      this.setState(3);
    }

    /// <summary>
    /// Only allowed from started (2); any other state throws CCommException with ERR_CONFIG and a
    /// message carrying this id.
    /// </summary>
    internal virtual bool stop()
    {
      if (!this.isState(2))
      {
        string message = this.getPoolResources().getMessage("error.adm.cant.stop", new object[1]
        {
          (object) this.getId()
        });
        throw new CCommException(CCommException.ERR_CONFIG, message);
      }
      return this.stopAlways();
    }

    /// <summary>
    /// Tests only the first character: "*" and "*X" give true; null and "" give false.
    /// </summary>
    internal static bool isAllPoolEntriesId(string aPoolEntriesId)
    {
      return aPoolEntriesId != null && aPoolEntriesId.Length > 0 && aPoolEntriesId[0] == CHAR_ALL_POOLENTRIES;
    }

    /// <summary>
    /// State is set to created (11) before initPoolEntries so the auto start can move it to
    /// starting; sEntriesCounter counts instances built in this process.
    /// </summary>
    internal CPoolEntries(CSadfsqPool aPool, string aId, CPoolEntriesDef aPoolEntriesDef)
      : base((CPoolObjectBase) aPool, aId)
    {
      this.pState = 11;
      this.pPoolEntriesDef = aPoolEntriesDef;
      this.pPool = aPool;
      CPoolEntries.sEntriesCounter = CPoolEntries.sEntriesCounter + 1;
      this.initPoolEntries();
      this.traceEndConstructor();
    }

    /// <summary>
    /// Uses the Secure getters so a broken definition still yields a description, with "" for host
    /// or -1 for port.
    /// </summary>
    public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
    {
      base.addDescrInSB(aSB);
      CStringFacilities.addInStringDescr(aSB, "Host", this.getHostSecure());
      CStringFacilities.addInStringDescr(aSB, "Port", this.getPortSecure());
      CStringFacilities.addInStringDescr(aSB, "isStarted", this.isStarted());
      this.pEntries.addDescrInSB(aSB);
      return aSB;
    }

    public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
    {
      base.addDescrInTB(aTB);
      aTB.appendDescr("isStarted", this.isStarted());
      this.pEntries.addDescrInTB(aTB);
      return aTB;
    }

    /// <summary>
    /// Availability is checked before emptiness. A started group with 0 entries gets the noentries
    /// error, which reports the initial count from the definition; a group that is not started gets
    /// the unavailable error, which reports the current list size. Only when both pass does the
    /// request wait for its reply from the distributor.
    /// </summary>
    internal virtual CSadfsqPoolReply askSadfsq(CPoolRequest aPoolRequest)
    {
      if (!this.isAvailable())
      {
        string message = this.getPoolResources().getMessage("error.pool.entries.unavailable", new object[4]
        {
          (object) aPoolRequest.getOrderLib(),
          (object) this.getId(),
          (object) this.getStateInString(),
          (object) java.lang.String.valueOf(this.getEntries().size())
        });
        throw new CCommException(CCommException.CANT_LAUNCH, message);
      }
      if (this.getEntries().size() == 0)
      {
        string message = this.getPoolResources().getMessage("error.pool.entries.noentries", new object[4]
        {
          (object) aPoolRequest.getOrderLib(),
          (object) this.getId(),
          (object) this.getStateInString(),
          (object) java.lang.String.valueOf(this.getInitialNbEntries())
        });
        throw new CCommException(CCommException.CANT_LAUNCH, message);
      }
      return aPoolRequest.waitReplyFrom(this.pDistributor);
    }

    /// <summary>
    /// Order matters: stop first, then dispose the distributor, supervisor and entries, mark
    /// deleted (13), and only then drop the references.
    /// </summary>
    internal override void dispose()
    {
      base.traceStartDispose();
      this.stopAlways();
      this.pDistributor.dispose();
      this.pSupervisor.dispose();
      this.pEntries.dispose();
      this.setStateDeleted();
      this.pSupervisor = (CPoolThreadSupervisor) null;
      this.pDistributor = (CPoolThreadDistributor) null;
      this.pEntries = (CPoolEntries.CEntries) null;
      this.pEntriesConfig = (CPoolEntriesConfig) null;
      base.endOfDispose();
    }

    internal virtual void disposeOneEntry(CPoolEntry aEntry)
    {
      this.pEntries.disposeOneEntry(aEntry);
    }

    internal virtual CSadfsqPool getFatherPool()
    {
      return (CSadfsqPool) this.getFatherBase();
    }

    /// <summary>
    /// Size estimate for a description: the base length plus 32 characters for this class's added
    /// fields.
    /// </summary>
    public override int getLengthOfDescr()
    {
      return base.getLengthOfDescr() + 32;
    }

    internal virtual ITracer getSadfsqClientTracer()
    {
      return this.pTracer;
    }

    /// <summary>
    /// Returns the definition's DOM; at trace level 9 it also writes a formatted serialization of
    /// it, taking a trace buffer from the tracer and pushing it back afterwards.
    /// </summary>
    internal virtual CLDomDocument getDefDom()
    {
      CLDomDocument dom = this.pPoolEntriesDef.getDom();
      if (this.pTracer.traceLevelFilter(9))
      {
        CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
        traceBuffer.appendMethodName("getDefDom");
        traceBuffer.append(new CXmlFormater().format(((CLDomNode) dom).serialize(CLDomOutputFormat.getOutputFormatForSubTree())));
        this.pTracer.trace(this, 9, traceBuffer);
        this.pTracer.pushTraceBuffer(traceBuffer);
      }
      return dom;
    }

    /// <summary>
    /// Builds a fresh document whose root is a TAG_DESCR element and fills it through
    /// addDescrInDOM.
    /// </summary>
    internal virtual CLDomDocument getInfosDom()
    {
      CLDomDocument clDomDocument = new CLDomDocument();
      clDomDocument.appendChild((CLDomNode) clDomDocument.createElement(TAG_DESCR));
      this.addDescrInDOM(clDomDocument.getDocumentElement());
      return clDomDocument;
    }

    internal virtual bool hasFatherPool()
    {
      return this.hasFather();
    }

    /// <summary>
    /// True when started (2) or starting (1).
    /// </summary>
    internal virtual bool isGoingToStart()
    {
      return this.isStarted() || this.isState(1);
    }

    internal virtual bool isStopped()
    {
      return this.isState(4);
    }

    internal virtual bool isUnAvailable()
    {
      return this.isState(31);
    }

    /// <summary>
    /// Traces the entry count at level 9, then marks every entry on error, last to first.
    /// </summary>
    internal virtual void setOnError()
    {
      if (this.pTracer.traceLevelFilter(9))
      {
        CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
        traceBuffer.appendMethodName("setOnError");
        traceBuffer.appendDescr("nbEntries", this.getEntries().size());
        this.pTracer.trace(this, 9, traceBuffer);
        this.pTracer.pushTraceBuffer(traceBuffer);
      }
      this.getEntries().setOnError();
    }

    internal virtual void setStateStopped()
    {
      this.setState(4);
    }

    internal virtual void setStateUnavailable()
    {
      this.setState(31);
    }

    internal virtual int size()
    {
      return this.pEntries.size();
    }

    /// <summary>
    /// Only allowed from stopped (4); a freshly built instance is already starting, so this applies
    /// after a stop. The wait time scales with the definition: for example 5 entries with a
    /// sequence timeout of 2000 give 10000, computed as a long; 0 entries give 0.
    /// </summary>
    internal virtual bool startSynchrone()
    {
      if (this.pTracer.traceLevelFilter(9))
      {
        CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
        traceBuffer.appendMethodName("startSynchrone");
        traceBuffer.appendDescr(ATTR_STATE, this.getStateInString());
        this.pTracer.trace(this, 9, traceBuffer);
        this.pTracer.pushTraceBuffer(traceBuffer);
      }
      if (!this.isState(4))
      {
        string message = this.getPoolResources().getMessage("error.adm.cant.start", new object[1]
        {
          (object) this.getId()
        });
        throw new CCommException(CCommException.ERR_CONFIG, message);
      }
      this.start();
      long poolSequenceTimeOut = this.getConfig().getPoolSequenceTimeOut();
      int initialNbEntries = this.getInitialNbEntries();
      long timeOut = (long) initialNbEntries * poolSequenceTimeOut;
      CStateWaiter cstateWaiter = new CStateWaiter(this, CPoolEntries.WANTED_STATES_START, timeOut);
      cstateWaiter.execWaiting();
      if (this.pTracer.traceLevelFilter(9))
      {
        CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
        traceBuffer.appendMethodName("startSynchrone");
        traceBuffer.appendDescr("duration", cstateWaiter.getDuration());
        traceBuffer.appendDescr("timeOut", timeOut);
        traceBuffer.appendDescr("initialNbEntries", initialNbEntries);
        traceBuffer.appendDescr("SequenceTimeOut", poolSequenceTimeOut);
        this.pTracer.trace(this, 9, traceBuffer);
        this.pTracer.pushTraceBuffer(traceBuffer);
      }
      return true;
    }

    /// <summary>
    /// stop() throws unless started, so no waiting happens in that case; otherwise this waits for
    /// stopped (4) with a 60000 limit.
    /// </summary>
    internal virtual bool stopSynchrone()
    {
      if (this.pTracer.traceLevelFilter(9))
      {
        CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
        traceBuffer.appendMethodName("stopSynchrone");
        traceBuffer.appendDescr(ATTR_STATE, this.getStateInString());
        this.pTracer.trace(this, 9, traceBuffer);
        this.pTracer.pushTraceBuffer(traceBuffer);
      }
      this.stop();
      CStateWaiter cstateWaiter = new CStateWaiter(this, 4, 60000L);
      cstateWaiter.execWaiting();
      if (this.pTracer.traceLevelFilter(9))
      {
        CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
        traceBuffer.appendMethodName("stopSynchrone");
        traceBuffer.appendDescr("duration", cstateWaiter.getDuration());
        this.pTracer.trace(this, 9, traceBuffer);
        this.pTracer.pushTraceBuffer(traceBuffer);
      }
      return true;
    }

    /// <summary>
    /// Gives the admin action that would change the given state: started gives the stop label,
    /// stopped gives the start label, any other state gives "".
    /// </summary>
    internal virtual string wantedStateToActionLabel(int aState)
    {
      switch (aState)
      {
        case 2:
          return this.getPoolResources().getLabel("adm.stop");
        case 4:
          return this.getPoolResources().getLabel("adm.start");
        default:
          return "";
      }
    }

    internal partial class CEntries : CPoolObjectBase, ITraversable
    {
      public const string LABEL_LIST = "list";
      public const string LABEL_SIZE = "size";
      /// <summary>
      /// Entries list; traversal, add and remove lock on this Vector.
      /// </summary>
      private Vector pEntries;
      internal CPoolEntries pOwner;

      // The list of the entries of aOwner, empty at first.
      internal CEntries(CPoolEntries aOwner, CPoolObjectBase aFather, string aId) : base(aFather, aId)
      {
        this.pOwner = aOwner;
        this.pEntries = new Vector();
      }

      internal virtual int size()
      {
        return this.pEntries.size();
      }

      /// <summary>
      /// Walks first to last under the lock, using a count taken once, and stops at the first true
      /// from the traverser. Returns that true, or the last result (false), or false when the list
      /// is empty.
      /// </summary>
      public virtual bool traverseChilds(ITraverser aTraverser)
      {
        bool result = false;
        lock (this.pEntries)
        {
          int count = this.pEntries.size();
          int index = 0;
          while (index < count)
          {
            object value = this.pEntries.elementAt(index);
            result = aTraverser.doWhenTraverse(value, index);
            if (result)
              break;
            ++index;
          }
        }
        return result;
      }

      /// <summary>
      /// Walks last to first, so a traverser that removes the current element leaves the lower
      /// indices still to visit unchanged. For example, removing index 3 of 5 still visits 2, 1, 0
      /// correctly. The Vector lock can be taken again by remove() from the same thread.
      /// </summary>
      public virtual bool traverseValuesReverse(ITraverser aTraverser)
      {
        bool result = false;
        lock (this.pEntries)
        {
          int index = this.pEntries.size() - 1;
          while (index > -1)
          {
            object value = this.pEntries.elementAt(index);
            result = aTraverser.doWhenTraverse(value, index);
            if (result)
              break;
            --index;
          }
        }
        return result;
      }

      /// <summary>
      /// Holds both the CEntries monitor and the Vector lock, appends at the end, and returns the
      /// new size, for example 3 after adding to a list of 2.
      /// </summary>
      [MethodImpl(MethodImplOptions.Synchronized)]
      internal virtual int add(CPoolEntry aPoolEntry)
      {
        int nbEntries = -1;
        lock (this.pEntries)
        {
          this.pEntries.addElement((object) aPoolEntry);
          nbEntries = this.pEntries.size();
        }
        return nbEntries;
      }

      public override CLDomElement addDescrInDOM(CLDomElement aDescrElement)
      {
        CLDomElement clDomElement = base.addDescrInDOM(aDescrElement, CPoolEntries.TAG_LISTENTRIES);
        clDomElement.setAttribute(LABEL_SIZE, this.size());
        // Each entry adds its own element under the listentries element, in list order.
        this.traverseChilds((ITraverser) new CPoolEntries.CEntries.CEntriesDescriberInDOM(this, clDomElement));
        return clDomElement;
      }

      public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
      {
        base.addDescrInSB(aSB);
        CStringFacilities.addInStringDescr(aSB, LABEL_SIZE, this.size());
        return aSB;
      }

      public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
      {
        base.addDescrInTB(aTB);
        aTB.appendDescr(LABEL_SIZE, this.size());
        return aTB;
      }

      /// <summary>
      /// Disposes each entry in forward order, then empties the Vector.
      /// </summary>
      internal override void dispose()
      {
        base.traceStartDispose();
        this.traverseChilds((ITraverser) new CPoolEntries.CEntries.CEntriesDestroyer(this));
        this.pEntries.removeAllElements();
        base.endOfDispose();
      }

      /// <summary>
      /// Disposes the entry before taking it out of the list; the removal here does not take the
      /// Vector lock.
      /// </summary>
      internal virtual void disposeOneEntry(CPoolEntry aEntry)
      {
        aEntry.dispose();
        this.pEntries.removeElement((object) aEntry);
      }

      internal virtual CPoolEntry get(int aIndex)
      {
        return (CPoolEntry) this.pEntries.elementAt(aIndex);
      }

      /// <summary>
      /// Removes every entry that reports isOnError, walking in reverse so the removals do not
      /// shift the entries still to visit, and returns how many went.
      /// </summary>
      internal virtual int purgeOnErrorEntries()
      {
        CPoolEntries.CEntries.CEntriesPurger iter = new CPoolEntries.CEntries.CEntriesPurger(this, this);
        this.traverseValuesReverse((ITraverser) iter);
        return iter.getNbPurgedEntries();
      }

      /// <summary>
      /// Removes the first matching element and returns the size afterwards; an entry not in the
      /// list leaves the size unchanged.
      /// </summary>
      internal virtual int remove(CPoolEntry aPoolEntry)
      {
        int nbEntries = -1;
        lock (this.pEntries)
        {
          this.pEntries.removeElement((object) aPoolEntry);
          nbEntries = this.pEntries.size();
        }
        return nbEntries;
      }

      /// <summary>
      /// Reverse walk calling setOnError on each entry; no entry is removed.
      /// </summary>
      internal virtual void setOnError()
      {
        CPoolEntries.CEntries.CEntriesOnErrorSetter entriesOnErrorSetter = new CPoolEntries.CEntries.CEntriesOnErrorSetter(this);
        this.traverseValuesReverse((ITraverser) entriesOnErrorSetter);
      }

      /// <summary>
      /// Traverser that appends each entry's DOM description to one parent element.
      /// </summary>
      internal class CEntriesDescriberInDOM : java.lang.Object, ITraverser
      {
        internal CLDomElement pDescrElement;
        internal CPoolEntries.CEntries pOwner;

        internal CEntriesDescriberInDOM(
          CPoolEntries.CEntries aOwner,
          CLDomElement aDescrElement)
          : base()
        {
          this.pOwner = aOwner;
          this.pDescrElement = aDescrElement;
        }

        public virtual bool doWhenTraverse(object aValue, int aIdx)
        {
          ((CPoolEntry) aValue).addDescrInDOM(this.pDescrElement);
          // Returning false keeps the traversal going, so every entry is described.
          return false;
        }

        /// <summary>
        /// The When argument is ignored; this overload behaves like the two-argument one.
        /// </summary>
        public virtual bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen)
        {
          return this.doWhenTraverse(aValue, aIdx);
        }
      }

      /// <summary>
      /// Traverser that disposes each entry; removing them from the list is left to
      /// CEntries.dispose.
      /// </summary>
      internal class CEntriesDestroyer : java.lang.Object, ITraverser
      {
        internal CPoolEntries.CEntries pOwner;

        internal CEntriesDestroyer(CPoolEntries.CEntries aOwner)
          : base()
        {
          this.pOwner = aOwner;
        }

        public virtual bool doWhenTraverse(object aValue, int aIdx)
        {
          ((CPoolEntry) aValue).dispose();
          return false;
        }

        public virtual bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen)
        {
          return this.doWhenTraverse(aValue, aIdx);
        }
      }

      /// <summary>
      /// Traverser that calls setOnError on each entry and never stops early.
      /// </summary>
      internal class CEntriesOnErrorSetter : java.lang.Object, ITraverser
      {
        internal CPoolEntries.CEntries pOwner;

        internal CEntriesOnErrorSetter(CPoolEntries.CEntries aOwner)
          : base()
        {
          this.pOwner = aOwner;
        }

        public virtual bool doWhenTraverse(object aValue, int aIdx)
        {
          ((CPoolEntry) aValue).setOnError();
          return false;
        }

        public virtual bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen)
        {
          return this.doWhenTraverse(aValue, aIdx);
        }
      }

      /// <summary>
      /// Traverser that disposes and removes on-error entries from pEntries and counts them; meant
      /// for the reverse walk in purgeOnErrorEntries.
      /// </summary>
      internal class CEntriesPurger : java.lang.Object, ITraverser
      {
        internal CPoolEntries.CEntries pEntries;
        internal int pNbPurgedEntries;
        internal CPoolEntries.CEntries pOwner;

        internal CEntriesPurger(
          CPoolEntries.CEntries aOwner,
          CPoolEntries.CEntries aEntries)
          : base()
        {
          this.pOwner = aOwner;
          this.pNbPurgedEntries = 0;
          this.pEntries = aEntries;
        }

        internal virtual int getNbPurgedEntries()
        {
          return this.pNbPurgedEntries;
        }

        /// <summary>
        /// Entries not on error are skipped; for an entry on error, disposal comes before removal,
        /// and the counter grows by one per entry removed.
        /// </summary>
        public virtual bool doWhenTraverse(object aValue, int aIdx)
        {
          CPoolEntry cpoolEntry = (CPoolEntry) aValue;
          if (!cpoolEntry.isOnError())
            return false;
          cpoolEntry.dispose();
          this.pEntries.remove(cpoolEntry);
          this.pNbPurgedEntries = this.pNbPurgedEntries + 1;
          return false;
        }

        public virtual bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen)
        {
          return this.doWhenTraverse(aValue, aIdx);
        }
      }
    }
  }
}
