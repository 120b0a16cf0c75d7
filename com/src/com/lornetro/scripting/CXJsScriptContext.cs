/*
 * Implements the javax.script ScriptContext over two binding maps and keeps script output in
 * memory: output goes to a PrintWriter over a StringWriter buffer, while the error writer, its
 * buffer and the reader are created only on first request. Attribute lookups check the engine
 * scope before the global scope, which may be null and then acts as empty. A CXJsTimer-like
 * CXTimer plus an action label let callers time a run with start and stop and report it.
 * resetWriter replaces the output buffer and clears the error side, so a later run can begin with
 * empty output.
 */
using com.lornetro.util;
using java.io;
using java.lang;
using java.util;
using javax.script;

namespace com.lornetro.scripting
{
	public class CXJsScriptContext : Object, ScriptContext
	{
		protected internal Writer writer;

		protected internal Writer errorWriter;

		protected internal Reader reader;

		protected internal Bindings engineScope;

		protected internal Bindings globalScope;

		/// <summary>
		/// Backing store for the default writer; getBuffer and descrToString read from it, so text
		/// sent to a writer installed with setWriter does not show up here.
		/// </summary>
		private StringWriter pBuffer;

		/// <summary>
		/// Stays null until getErrBuffer creates it, and descrToString skips the error section
		/// while it is null.
		/// </summary>
		private StringWriter pErrBuffer;

		private CXTimer pTimer;

		private string pAction;

		/// <summary>
		/// Initial capacity, in chars, of each new output buffer.
		/// </summary>
		private int pInitSize;

		public CXJsScriptContext(int aInitSize)
		{
			this.pTimer = new CXTimer();
			this.globalScope = null;
			// Non-positive sizes fall back to 8192, so 0 or -5 both give a buffer with 8192 chars
			// of initial capacity.
			this.pInitSize = aInitSize <= 0 ? 8192 : aInitSize;
			this.engineScope = new SimpleBindings();
			this.resetWriter();
		}

		public virtual CXTimer getTimer()
		{
			return this.pTimer;
		}

		public virtual void resetWriter()
		{
			this.pBuffer = new StringWriter(this.pInitSize);
			this.writer = new PrintWriter(this.pBuffer);
			this.reader = null;
			this.errorWriter = null;
			this.pErrBuffer = null;
		}

		public virtual bool isRunning()
		{
			return this.pTimer.isCounting();
		}

		public virtual CXJsScriptContext start(string aAction)
		{
			// Delegates with a time reference of 0.
			return this.start(aAction, 0L);
		}

		public virtual CXJsScriptContext start(string aAction, long aTimeRef)
		{
			this.pAction = aAction;
			this.pTimer.start(aTimeRef);
			return this;
		}

		public virtual CXJsScriptContext stop()
		{
			this.pTimer.stop();
			return this;
		}

		public virtual string getDurationStrMs()
		{
			return new StringBuilder(this.pAction).append(" - ").append(this.pTimer.getDurationStrMs()).toString();
		}

		public virtual long getDurationNs()
		{
			return this.pTimer.getDurationNs();
		}

		public virtual string getTimerInfo()
		{
			return new StringBuilder().append(this.pAction).append(" - StartAt[").append(this.pTimer.getStartAtSecStr()).append("] - StopAt[").append(this.pTimer.getStopAtSecStr()).append("] - Duration[").append(this.pTimer.getDurationStrMs()).append("]").toString();
		}

		public virtual string descrToString()
		{
			StringBuilder builder = new StringBuilder(1024);
			CXDescrUtil.descrAddLine(builder, "Output buffer - Size", this.pBuffer.getBuffer().length());
			CXDescrUtil.descrAddIndent(builder, this.pBuffer.getBuffer().toString());
			if (this.pErrBuffer != null)
			{
				CXDescrUtil.descrAddLine(builder, "Error buffer - Size", this.pErrBuffer.getBuffer().length());
				CXDescrUtil.descrAddIndent(builder, this.pErrBuffer.getBuffer().toString());
			}
			return builder.toString();
		}

		public virtual StringWriter getBuffer()
		{
			return this.pBuffer;
		}

		public virtual object getAttribute(string name, int scope)
		{
			// 100 and 200 are the ScriptContext ENGINE_SCOPE and GLOBAL_SCOPE values; any other
			// scope throws, while an absent global scope just reads as null.
			switch (scope)
			{
				case 100:
					return this.engineScope.get(name);
				case 200:
					if (this.globalScope != null)
					{
						return this.globalScope.get(name);
					}
					return null;
				default:
					throw new IllegalArgumentException("Illegal scope value.");
			}
		}

		public virtual Bindings getBindings(int scope)
		{
			if (scope == 100)
			{
				return this.engineScope;
			}
			if (scope == 200)
			{
				return this.globalScope;
			}
			throw new IllegalArgumentException("Illegal scope value.");
		}

		public virtual void setBindings(Bindings bindings, int scope)
		{
			// Only the engine scope refuses null; passing null for 200 detaches the global scope,
			// after which global reads give null and global writes are dropped.
			switch (scope)
			{
				case 100:
					if (bindings == null)
					{
						throw new NullPointerException("Engine scope cannot be null.");
					}
					this.engineScope = bindings;
					return;
				case 200:
					this.globalScope = bindings;
					return;
				default:
					throw new IllegalArgumentException("Invalid scope value.");
			}
		}

		public virtual object getAttribute(string name)
		{
			// containsKey is used so that a name mapped to null in the engine scope still hides a
			// global value of the same name.
			if (this.engineScope.containsKey(name))
			{
				return this.getAttribute(name, 100);
			}
			if (this.globalScope != null && this.globalScope.containsKey(name))
			{
				return this.getAttribute(name, 200);
			}
			return null;
		}

		public virtual object removeAttribute(string name, int scope)
		{
			switch (scope)
			{
				case 100:
					// Removing from an absent global scope returns null instead of failing.
					return this.getBindings(100) == null ? null : this.getBindings(100).remove(name);
				case 200:
					return this.getBindings(200) == null ? null : this.getBindings(200).remove(name);
				default:
					throw new IllegalArgumentException("Illegal scope value.");
			}
		}

		public virtual void removeAttrEngine(string name)
		{
			this.removeAttribute(name, 100);
		}

		public virtual void removeAttrGlobal(string name)
		{
			this.removeAttribute(name, 200);
		}

		public virtual void setAttribute(string name, object value, int scope)
		{
			switch (scope)
			{
				case 100:
					this.engineScope.put(name, value);
					return;
				case 200:
					// Without a global scope the value is silently discarded.
					if (this.globalScope != null)
					{
						this.globalScope.put(name, value);
					}
					return;
				default:
					throw new IllegalArgumentException("Illegal scope value.");
			}
		}

		public virtual void setAttrEngine(string name, object value)
		{
			this.setAttribute(name, value, 100);
		}

		public virtual void setAttrGlobal(string name, object value)
		{
			this.setAttribute(name, value, 200);
		}

		public virtual StringWriter getErrBuffer()
		{
			// The first call creates the error buffer; later calls return that same buffer until
			// resetWriter clears it.
			if (this.pErrBuffer == null)
			{
				this.pErrBuffer = new StringWriter();
			}
			return this.pErrBuffer;
		}

		public virtual Writer getWriter()
		{
			return this.writer;
		}

		public virtual Reader getReader()
		{
			if (this.reader == null)
			{
				// Falls back to wrapping standard input when no reader has been set.
				this.reader = new InputStreamReader(java.lang.System.@in);
			}
			return this.reader;
		}

		public virtual void setReader(Reader reader)
		{
			this.reader = reader;
		}

		public virtual void setWriter(Writer writer)
		{
			this.writer = writer;
		}

		public virtual Writer getErrorWriter()
		{
			// The default error writer prints into the lazily created error buffer, which makes
			// descrToString include error output from then on.
			if (this.errorWriter == null)
			{
				this.errorWriter = new PrintWriter(this.getErrBuffer());
			}
			return this.errorWriter;
		}

		public virtual void setErrorWriter(Writer writer)
		{
			this.errorWriter = writer;
		}

		public virtual int getAttributesScope(string name)
		{
			// Same lookup order as getAttribute, returning -1 when neither scope has the name.
			if (this.engineScope.containsKey(name))
			{
				return 100;
			}
			if (this.globalScope != null && this.globalScope.containsKey(name))
			{
				return 200;
			}
			return -1;
		}

		public virtual List getScopes()
		{
			return CXJsScriptContext.scopes;
		}

		static CXJsScriptContext()
		{
			// Builds the shared list of supported scopes once and wraps it read-only, so callers
			// of getScopes cannot change it.
			CXJsScriptContext.scopes = new ArrayList(2);
			CXJsScriptContext.scopes.add(new Integer(100));
			CXJsScriptContext.scopes.add(new Integer(200));
			CXJsScriptContext.scopes = Collections.unmodifiableList(CXJsScriptContext.scopes);
		}

		private static List scopes;

		public const string ACT_EVAL = "eval";

		public const string ACT_EVAL_COMPILED = "evalCompiled";

		public const string ACT_INVOKE_FUNC = "invokeFunc";

		public const string ACT_INVOKE_METH = "invokeMeth";
	}
}
