/*
 * Keeps a process-wide registry of running sequences, and a background daemon thread sweeps it to
 * release references held by sequences. Sequences report their lifecycle through the static entry
 * points. These store, update or remove a descriptor keyed by the sequence's hash code in a
 * concurrent map. A running flag gates every change, so after end() nothing more is recorded.
 * Every 4 seconds the worker lists the descriptors that their own checks mark for finalizing. For
 * each one that also needs cleaning, it finds a live thread with the same name and, if that thread
 * is a sequence, calls releaseRefs on it. Errors and state go to an optional tracer or to standard
 * error, and the registry can be dumped as XML.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using java.lang;
using java.util;
using java.util.concurrent;
using org.w3c.dom;

namespace com.lornetro.x3.comm.util
{
	public class CSequenceCleaner : java.lang.Object, java.lang.Runnable
	{
		/// <summary>
		/// Attribute and tag names used by addXmlInfos to build the XML dump: nbcreated carries the
		/// total registration count, size the current map size and idx the position of each
		/// sequence element.
		/// </summary>
		internal const string ATTR_CREATED = "nbcreated";

		internal const string ATTR_IDX = "idx";

		internal const string ATTR_SIZE = "size";

		/// <summary>
		/// Size of the thread array used by findThread; only threads copied into that array are
		/// searched by name.
		/// </summary>
		internal const int MAX_THREAD = 100;

		/// <summary>
		/// Singleton created by the static constructor; every static entry point dereferences it,
		/// so the worker thread is already running before any sequence registers.
		/// </summary>
		private static CSequenceCleaner sSequenceCleaner;

		internal const string TAG_SCLEANER = "sequencecleaner";

		internal const string TAG_SEQUENCE = "sequence";

		internal const string TAG_SEQUENCES = "sequences";

		/// <summary>
		/// Prefix placed before the class name when the worker thread is named in buildThreadName.
		/// </summary>
		private const string THREAD_NAME_PREFIXE = "X3";

		/// <summary>
		/// Running flag, read and written only through synchronized accessors; once end() clears
		/// it, registrations, state changes and removals are only traced, and the worker loop exits
		/// at its next check.
		/// </summary>
		private bool pContinue;

		/// <summary>
		/// Current descriptors keyed by the boxed hash code of each sequence, so the same sequence
		/// object must be passed to every lifecycle call for its key to match. The concurrent map
		/// lets putNewSeq and setStateSeq update it without taking the instance lock that the sweep
		/// holds.
		/// </summary>
		[Signature("Ljava/util/concurrent/ConcurrentHashMap<Ljava/lang/Integer;Lcom/lornetro/x3/comm/util/CSequenceDescriptor;>;")]
		internal ConcurrentHashMap pDescriptors;

		/// <summary>
		/// Count of registrations since start; putNewSeq increments it and nothing decrements it,
		/// so it can differ from pDescriptors.size(), which drops on each removal.
		/// </summary>
		private int pNbSeq;

		/// <summary>
		/// When set, showError prints stack traces to standard error if call tracing is not active.
		/// </summary>
		private bool pStdErrOn;

		/// <summary>
		/// Worker daemon thread running run(); end() joins it.
		/// </summary>
		private Thread pThread;

		/// <summary>
		/// Optional tracer, null until initTracer is called; every trace helper checks for it
		/// before use.
		/// </summary>
		private ITracer pTracer;

		/// <summary>
		/// Registers a new sequence with state INITIALIZED; a second registration under the same
		/// key replaces the earlier descriptor and is reported through showError.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			98,
			115
		})]
		internal static void instanciateSeq(CSequence aSequence)
		{
			sSequenceCleaner.putNewSeq(aSequence, ESeqState.INITIALIZED);
		}

		/// <summary>
		/// Removes the sequence's descriptor once it finalizes, so the sweep no longer sees it; a
		/// key that is not present is reported as an error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			130,
			115
		})]
		internal static void finalizeSeq(CSequence aSequence)
		{
			sSequenceCleaner.removeSeq(aSequence, ESeqState.FINALIZED);
		}

		/// <summary>
		/// Changes the state of an existing descriptor and never adds one, so a sequence that was
		/// not registered first only produces an error report.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			115,
			162,
			115
		})]
		internal static void startSeq(CSequence aSequence)
		{
			sSequenceCleaner.setStateSeq(aSequence, ESeqState.STARTED);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			129,
			98,
			115
		})]
		internal static void endSeq(CSequence aSequence)
		{
			sSequenceCleaner.setStateSeq(aSequence, ESeqState.ENDED);
		}

		/// <summary>
		/// Looks up the descriptor by the sequence's hash code and changes its state in place. It
		/// is not synchronized and relies on the concurrent map, so it can run while the sweep
		/// iterates. An unknown sequence yields a formatted exception that is passed to showError,
		/// not thrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			24,
			130,
			108,
			125,
			100,
			104,
			144,
			127,
			5,
			141,
			99,
			159,
			26
		})]
		private void setStateSeq(CSequence aSequence, ESeqState aSeqState)
		{
			if (this.getContinue())
			{
				CSequenceDescriptor cSequenceDescriptor = (CSequenceDescriptor)this.pDescriptors.get(Integer.valueOf(aSequence.GetHashCode()));
				if (cSequenceDescriptor != null)
				{
					cSequenceDescriptor.setSeqState(aSeqState);
					this.trace("setStateSeq", aSequence, aSeqState);
				}
				else
				{
					string message = java.lang.String.format("Can't find the sequence [%s] to set state [%s]", new object[]
					{
						aSequence.getName(),
						aSeqState.name()
					});
					this.showError(new java.lang.Exception(message));
				}
			}
			else
			{
				this.traceFormated("setStateSeq", "DON'T SET STATE SEQ. getContinue=[%b] seq=[%s] state=[%s]", new object[]
				{
					Boolean.valueOf(this.getContinue()),
					aSequence.getName(),
					aSeqState.name()
				});
			}
		}

		/// <summary>
		/// Synchronized, so a removal waits for any sweep or XML listing in progress and never
		/// drops a descriptor while lookAtSequences or addXmlInfos walk the map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			33,
			98,
			108,
			125,
			100,
			123,
			109,
			107,
			142,
			99,
			159,
			26
		})]
		private void removeSeq(CSequence aSequence, ESeqState aSeqState)
		{
			if (this.getContinue())
			{
				// remove returns the prior descriptor, so null means the key was never registered
				// or was already removed, for example by a second finalize call.
				CSequenceDescriptor cSequenceDescriptor = (CSequenceDescriptor)this.pDescriptors.remove(Integer.valueOf(aSequence.GetHashCode()));
				if (cSequenceDescriptor == null)
				{
					string message = java.lang.String.format("Can't find the sequence [%s] to remove it.", new object[]
					{
						aSequence.getName()
					});
					this.showError(new java.lang.Exception(message));
				}
				else
				{
					if (this.isTraceCallsOn())
					{
						this.trace("removeSeq", aSequence, aSeqState);
					}
				}
			}
			else
			{
				this.traceFormated("removeSeq", "DON'T REMOVE SEQ. getContinue=[%b] seq=[%s] state=[%s]", new object[]
				{
					Boolean.valueOf(this.getContinue()),
					aSequence.getName(),
					aSeqState.name()
				});
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			19,
			66,
			104
		})]
		private void doSetTracer(ITracer aTracer)
		{
			this.pTracer = aTracer;
		}

		/// <summary>
		/// Builds a descriptor from the sequence name and the given state and stores it. put
		/// returns any descriptor already under that hash code; in that case the old one is
		/// overwritten and an error is shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			40,
			162,
			108,
			127,
			10,
			103,
			100,
			123,
			109,
			107,
			142,
			99,
			159,
			26
		})]
		private void putNewSeq(CSequence aSequence, ESeqState aSeqState)
		{
			if (this.getContinue())
			{
				CSequenceDescriptor descriptor = new CSequenceDescriptor(aSequence.getName(), aSeqState);
				CSequenceDescriptor dState = (CSequenceDescriptor)this.pDescriptors.put(Integer.valueOf(aSequence.GetHashCode()), descriptor);
				// The counter is bumped before the duplicate check, so a replacement still counts
				// as a new registration in nbSeq.
				this.addOneSeq();
				if (dState != null)
				{
					string message = java.lang.String.format("Can't find the sequence [%s] to remove it.", new object[]
					{
						aSequence.getName()
					});
					this.showError(new java.lang.Exception(message));
				}
				else
				{
					if (this.isTraceCallsOn())
					{
						this.trace("putNewSeq", aSequence, aSeqState);
					}
				}
			}
			else
			{
				this.traceFormated("putNewSeq", "DON'T STORE SEQ. getContinue=[%b] seq=[%s] state=[%s]", new object[]
				{
					Boolean.valueOf(this.getContinue()),
					aSequence.getName(),
					aSeqState.name()
				});
			}
		}

		/// <summary>
		/// One-way switch; nothing in this class clears pStdErrOn again.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			85,
			162,
			104
		})]
		private void doSetStdErrOn()
		{
			this.pStdErrOn = true;
		}

		/// <summary>
		/// Called from the constructor, so the worker starts during class initialization. As a
		/// daemon it does not keep the process alive, and the nanoTime suffix gives each start its
		/// own name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			62,
			98,
			141,
			109,
			114,
			110
		})]
		private void initThread()
		{
			this.pThread = new java.lang.Thread(this);
			this.pThread.setDaemon(true);
			this.pThread.setName(this.buildThreadName());
			this.pThread.start();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(314)]
		private int getNbSeq()
		{
			return this.pNbSeq;
		}

		/// <summary>
		/// Routes an error to the tracer when call tracing is on, otherwise prints its stack trace
		/// to standard error if enabled, otherwise drops it silently. It never rethrows, so callers
		/// carry on after reporting.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			18,
			130,
			105,
			112,
			105,
			105
		})]
		private void showError(System.Exception e)
		{
			if (this.isTraceCallsOn())
			{
				this.pTracer.trace(this, e);
			}
			else
			{
				if (this.isStdErrOn())
				{
					Throwable.instancehelper_printStackTrace(e);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(346)]
		private bool isTraceCallsOn()
		{
			return this.hasTracer() && this.pTracer.isTraceCallsOn();
		}

		/// <summary>
		/// Emits one debug record with the running total, the current map size, the sequence name
		/// and the state. The buffer popped from the tracer is pushed back after use so the tracer
		/// can reuse it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			3,
			130,
			124,
			109,
			105,
			115,
			120,
			119,
			124,
			112,
			143
		})]
		private void trace(string aMethod, string aSeqName, ESeqState aSeqState)
		{
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethod);
				cTraceBuffer.appendDescr("nbSeq", this.getNbSeq());
				cTraceBuffer.appendDescr("nbDescriptors", this.pDescriptors.size());
				cTraceBuffer.appendDescr("Sequence", new string[]
				{
					aSeqName
				});
				cTraceBuffer.appendDescr("aSeqState", new string[]
				{
					aSeqState.name()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		/// <summary>
		/// Returns the first enumerated thread whose name equals aName ignoring case, or null.
		/// Thread.enumerate copies the threads of the calling thread's group and its subgroups into
		/// a 100-slot array. Any exception during the search is reported and leaves the result
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			78,
			66,
			99,
			99,
			105,
			173,
			105,
			104,
			102,
			105,
			127,
			11,
			132,
			100,
			109,
			110,
			112,
			104,
			141,
			164,
			102,
			103,
			101,
			106,
			100,
			145,
			107,
			100,
			163,
			223,
			4,
			3,
			99,
			137,
			100,
			116,
			112,
			141
		})]
		private Thread findThread(string aName)
		{
			Thread result = null;
			CTraceBuffer cTraceBuffer = null;
			bool isTraceBufferOn = this.isTraceBufferOn();
			if (isTraceBufferOn)
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
			}
			try
			{
				Thread[] threads = new Thread[100];
				int nbThreads = Thread.enumerate(threads);
				if (nbThreads > 100)
				{
					if (this.isTraceCallsOn())
					{
						this.traceFormated("findThread", "Too much threads: [%b]>[%d]. Limit find !", new object[]
						{
							Integer.valueOf(nbThreads),
							Integer.valueOf(100)
						});
					}
					// nbThreads is capped to the array length, so the loop below never reads past the
					// copied entries.
					nbThreads = 100;
				}
				// The buffer first carries the thread count as a record of its own. It is then
				// cleared with delete() and restarted, so the per-thread names and the final Found
				// flag go into a second record.
				if (cTraceBuffer != null)
				{
					cTraceBuffer.appendMethodName("findThread");
					cTraceBuffer.appendDescr("NbThread", nbThreads);
					this.pTracer.trace(this, 9, cTraceBuffer);
					cTraceBuffer.delete();
					cTraceBuffer.appendMethodName("findThread");
				}
				int i = 0;
				while (i < nbThreads)
				{
					Thread thread = threads[i];
					if (thread != null)
					{
						string name = thread.getName();
						// Names are logged as they are scanned, so the trace lists every name
						// checked, up to and including the match.
						if (cTraceBuffer != null)
						{
							cTraceBuffer.appendDescr("Thread", i, name);
						}
						if (java.lang.String.instancehelper_equalsIgnoreCase(name, aName))
						{
							result = thread;
							break;
						}
					}
					i++;
				}
			}
			catch (System.Exception ex)
			{
				// Only java.lang.Exception types are handled here; anything the mapping does not
				// turn into one, such as an Error, is rethrown.
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				this.showError(mappedEx);
			}
			// The buffer is pushed back even when nothing matched, keeping the pop and push calls
			// paired.
			if (cTraceBuffer != null)
			{
				cTraceBuffer.appendDescr("Found", result != null);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(339)]
		private bool isTraceDebugOn()
		{
			return this.hasTracer() && this.pTracer.isTraceDebugOn();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			26,
			161,
			67,
			104
		})]
		private void setContinue(bool aContinue)
		{
			this.pContinue = aContinue;
		}

		/// <summary>
		/// Writes a method name and a String.format message as one debug record; formatting happens
		/// only when debug tracing is on, although callers build the argument array beforehand.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			254,
			98,
			118,
			109,
			105,
			106,
			111,
			112,
			143
		})]
		private void traceFormated(string aMethod, string aFormat, params object[] aArgs)
		{
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethod);
				cTraceBuffer.append(' ');
				cTraceBuffer.append(java.lang.String.format(aFormat, aArgs));
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(352)]
		private bool isTraceBufferOn()
		{
			return this.hasTracer() && this.pTracer.isTraceBufferOn();
		}

		/// <summary>
		/// Gives for example "X3CSequenceCleaner_123456789012", the last part being the nanoTime
		/// value at construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			97,
			162,
			135,
			141,
			115,
			106,
			109
		})]
		private string buildThreadName()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("X3");
			stringBuilder.append(this.getClass().getSimpleName());
			stringBuilder.append('_');
			stringBuilder.append(java.lang.System.nanoTime());
			return stringBuilder.toString();
		}

		[LineNumberTable(358)]
		private bool hasTracer()
		{
			return this.pTracer != null;
		}

		/// <summary>
		/// Marks the descriptor CLEANING before searching, so the state changes even when no
		/// matching thread exists. Only when a thread with the descriptor's name is found and is a
		/// CSequence are its references released and the state set to CLEANED; otherwise the state
		/// stays CLEANING.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			93,
			66,
			140,
			105,
			183,
			142,
			137,
			145,
			135,
			108,
			109,
			109,
			115,
			124,
			110,
			110,
			112,
			173,
			108,
			108,
			185
		})]
		private void clean(CSequenceDescriptor aDescriptor)
		{
			aDescriptor.setSeqState(ESeqState.CLEANING);
			if (this.isTraceCallsOn())
			{
				this.trace("clean", aDescriptor.getName(), ESeqState.CLEANING);
			}
			Thread thread = this.findThread(aDescriptor.getName());
			bool found = thread != null;
			bool isSequence = found && thread is CSequence;
			if (isSequence)
			{
				if (this.isTraceDebugOn())
				{
					CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("clean");
					cTraceBuffer.appendDescr("NbSeq", this.getNbSeq());
					cTraceBuffer.appendDescr("Name", new string[]
					{
						aDescriptor.getName()
					});
					cTraceBuffer.appendDescr("Found", found);
					cTraceBuffer.appendDescr("isSequence", isSequence);
					this.pTracer.trace(this, 9, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
				((CSequence)thread).releaseRefs();
				aDescriptor.setSeqState(ESeqState.CLEANED);
				// This record is gated only by the debug check inside trace, not by isTraceCallsOn
				// as the one above is.
				this.trace("clean", aDescriptor.getName(), ESeqState.CLEANED);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(308)]
		private bool getContinue()
		{
			return this.pContinue;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			98,
			111
		})]
		private void addOneSeq()
		{
			this.pNbSeq++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			5,
			98,
			113
		})]
		private void trace(string aMethod, CSequence aSequence, ESeqState aSeqState)
		{
			this.trace(aMethod, aSequence.getName(), aSeqState);
		}

		/// <summary>
		/// An interruption is caught and ignored, so run goes on to check the flag and sweep
		/// instead of stopping; only end() clearing the flag ends the worker.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			15,
			66,
			185,
			3,
			162
		})]
		private void sleep(long aTempo)
		{
			try
			{
				java.lang.Thread.sleep(aTempo);
			}
			catch (System.Exception ex)
			{
				ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
			}
		}

		/// <summary>
		/// Synchronized walk of the map. Each descriptor whose own check says it must be finalized
		/// is added to a summary, numbered and separated by " ;", and those also flagged for
		/// cleaning are cleaned in place. Two such descriptors give " 1&lt;descr&gt; ;
		/// 2&lt;descr&gt;". An exception is reported and ends this pass, so the remaining
		/// descriptors wait until the next sweep.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			51,
			162,
			178,
			103,
			99,
			108,
			119,
			105,
			101,
			101,
			113,
			106,
			137,
			137,
			108,
			173,
			108,
			110,
			110,
			116,
			121,
			111,
			101,
			125,
			113,
			223,
			3,
			3,
			99,
			137
		})]
		private void lookAtSequences()
		{
			try
			{
				Iterator iterator = this.pDescriptors.entrySet().iterator();
				StringBuilder stringBuilder = new StringBuilder();
				int nbDiedSeqs = 0;
				while (iterator.hasNext())
				{
					CSequenceDescriptor cSequenceDescriptor = (CSequenceDescriptor)((Map.Entry)iterator.next()).getValue();
					if (cSequenceDescriptor.mustBeFinalized())
					{
						// nbDiedSeqs counts only the descriptors that must be finalized, so it gives the
						// numbering in the trace, e.g. " 1 ... ; 2 ...", and not the position in
						// the map.
						nbDiedSeqs++;
						if (nbDiedSeqs > 1)
						{
							stringBuilder.append(' ').append(';');
						}
						stringBuilder.append(' ');
						stringBuilder.append(nbDiedSeqs);
						cSequenceDescriptor.addDescrInSB(stringBuilder);
						if (cSequenceDescriptor.mustBeCleaned())
						{
							this.clean(cSequenceDescriptor);
						}
					}
				}
				// One summary record per pass; the list of affected descriptors is added only when
				// at least one was found.
				if (this.isTraceDebugOn())
				{
					CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("lookAtSeq");
					cTraceBuffer.appendDescr("nbSeq", this.getNbSeq());
					cTraceBuffer.appendDescr("nbDescriptors", this.pDescriptors.size());
					cTraceBuffer.appendDescr("nbDiedSeqs", nbDiedSeqs);
					if (nbDiedSeqs > 0)
					{
						cTraceBuffer.appendDescr("DiedSeqs", new string[]
						{
							stringBuilder.toString()
						});
					}
					this.pTracer.trace(this, 9, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				this.showError(e);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(332)]
		private bool isStdErrOn()
		{
			return this.pStdErrOn;
		}

		/// <summary>
		/// Creates a document whose root element is sequencecleaner with a stamp attribute; when no
		/// tracer was set, a null-object tracer is used instead, so the document can still be
		/// built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			100,
			162,
			119,
			104,
			109,
			113,
			105
		})]
		private CLDomDocument buildDocReply()
		{
			ITracer tracer = (this.pTracer == null) ? CTracerNull.getInstance() : this.pTracer;
			CLDomDocument cLDomDocument = new CLDomDocument(tracer);
			CLDomElement cLDomElement = cLDomDocument.createElement("sequencecleaner");
			cLDomElement.setAttribute("stamp", CDuration.getStampInStr());
			cLDomDocument.appendChild(cLDomElement);
			return cLDomDocument;
		}

		/// <summary>
		/// Synchronized like the sweep, so removals and sweeps wait until the listing ends, while
		/// registrations and state changes can still land during it. With 5 registrations and 2
		/// still present it writes nbcreated="5" and size="2", then sequence children with idx 0
		/// and 1. An error is reported and leaves the elements built so far in the tree.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			98,
			114,
			105,
			119,
			156,
			178,
			99,
			105,
			119,
			115,
			106,
			115,
			105,
			101,
			184,
			3,
			99,
			137
		})]
		private void addXmlInfos(Element aCleanerElmt)
		{
			try
			{
				Element sequencesElmt = aCleanerElmt.getOwnerDocument().createElement("sequences");
				aCleanerElmt.appendChild(sequencesElmt);
				sequencesElmt.setAttribute("nbcreated", java.lang.String.valueOf(this.getNbSeq()));
				sequencesElmt.setAttribute("size", java.lang.String.valueOf(this.pDescriptors.size()));
				Iterator iterator = this.pDescriptors.entrySet().iterator();
				int idx = 0;
				while (iterator.hasNext())
				{
					CSequenceDescriptor cSequenceDescriptor = (CSequenceDescriptor)((Map.Entry)iterator.next()).getValue();
					Element sequenceElmt = aCleanerElmt.getOwnerDocument().createElement("sequence");
					sequencesElmt.appendChild(sequenceElmt);
					sequenceElmt.setAttribute("idx", java.lang.String.valueOf(idx));
					cSequenceDescriptor.addXmlInfos(sequenceElmt);
					idx++;
				}
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				this.showError(e);
			}
		}

		/// <summary>
		/// Builds the root first, then fills it under the lock, then serializes it in the requested
		/// format.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			12,
			66,
			136,
			141,
			137
		})]
		private string toFormatedXml(CLDomOutputFormat aFormat)
		{
			CLDomDocument cLDomDocument = this.buildDocReply();
			this.addXmlInfos(cLDomDocument.getDocumentElement());
			return cLDomDocument.serialize(aFormat);
		}

		/// <summary>
		/// Private, so only the static constructor creates the instance; the thread is started
		/// last, after the flag, map, switch and tracer fields are set for run to read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			130,
			233,
			48,
			136,
			204,
			200,
			232,
			71,
			105
		})]
		private CSequenceCleaner()
		{
			this.pContinue = true;
			this.pDescriptors = new ConcurrentHashMap();
			this.pStdErrOn = false;
			this.pTracer = null;
			this.initThread();
		}

		[LineNumberTable(73)]
		public static CSequenceCleaner getSequenceCleaner()
		{
			return CSequenceCleaner.sSequenceCleaner;
		}

		/// <summary>
		/// Can be called at any time; until then the trace helpers do nothing and showError can
		/// only fall back to standard error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			162,
			110
		})]
		public static void initTracer(ITracer aTracer)
		{
			CSequenceCleaner.sSequenceCleaner.doSetTracer(aTracer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			98,
			109
		})]
		public static void setStdErrOn()
		{
			CSequenceCleaner.sSequenceCleaner.doSetStdErrOn();
		}

		/// <summary>
		/// Clears the flag first, so later lifecycle calls stop changing the map and the loop ends
		/// at its next check. It then waits at most 5000 ms. The loop sleeps 4000 ms between
		/// checks, so the wait usually covers one sleep plus a sweep. A worker still alive after
		/// the timeout is left running and shows as isAlive=true in the trace, and an interruption
		/// while joining is swallowed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			83,
			130,
			136,
			110,
			191,
			10,
			3,
			162,
			105,
			159,
			11
		})]
		public virtual void end()
		{
			this.setContinue(false);
			try
			{
				if (this.pThread.isAlive())
				{
					this.pThread.join(5000L);
				}
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
			}
			if (this.isTraceCallsOn())
			{
				this.traceFormated("end", "ended isAlive=[%b]", new object[]
				{
					Boolean.valueOf(this.pThread.isAlive())
				});
			}
		}

		/// <summary>
		/// Checks the flag, sleeps 4 s and sweeps only when the map is not empty. The flag is
		/// checked before the sleep, so one more sweep can still run after end() clears it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			29,
			162,
			105,
			159,
			11,
			137,
			109,
			110,
			137
		})]
		public virtual void run()
		{
			if (this.isTraceCallsOn())
			{
				this.traceFormated("run", "started isAlive=[%b]", new object[]
				{
					Boolean.valueOf(this.pThread.isAlive())
				});
			}
			while (true)
			{
				if (!this.getContinue())
				{
					break;
				}
				this.sleep(4000L);
				if (!this.pDescriptors.isEmpty())
				{
					this.lookAtSequences();
				}
			}
		}

		/// <summary>
		/// toMultiLineXml and toXml return the same content and differ only in the output format
		/// passed to serialize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(533)]
		public virtual string toMultiLineXml()
		{
			return this.toFormatedXml(new CLDomOutputFormat(true, true));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(540)]
		public virtual string toXml()
		{
			return this.toFormatedXml(CLDomOutputFormat.getOutputFormatForSubTree());
		}

		/// <summary>
		/// Creating the singleton here starts the worker thread the first time the class is
		/// initialized.
		/// </summary>
		[LineNumberTable(34)]
		static CSequenceCleaner()
		{
			CSequenceCleaner.sSequenceCleaner = new CSequenceCleaner();
		}
	}
}
