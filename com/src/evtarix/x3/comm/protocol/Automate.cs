/*
 * Tracks where one communication client stands in a protocol state machine and moves it on as
 * segments are read and written. The constructor names the state list from the client's class
 * hierarchy, fetches the shared CListOfState for that name and the client's remote protocol
 * number, and starts at that list's start state. Each read segment is first handed to the client's
 * listenSegment and then the state steps to its next state. Each written segment steps the state
 * the same way, and changeState steps along a named condition. Segments to send go to the
 * connection given through setConnection, which must be set before askWriteSegment is used.
 * releaseRefs drops the state, connection and list, after which no method that steps the state may
 * be called.
 */
namespace evtarix.x3.comm.protocol
{
	public class Automate : global::java.lang.Object, global::evtarix.x3.comm.protocol.IAutomate
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.lornetro.x3.comm.util.ICommClient commClient;

		/// <summary>
		/// Only set through setConnection; it stays null until a connection of the IX3Connection
		/// kind is given.
		/// </summary>
		private global::evtarix.x3.comm.protocol.client.IX3Connection connection;

		/// <summary>
		/// Exceptions gathered through addException; isHasException reports whether any are held
		/// and resetException empties the list.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Ljava/lang/Exception;>;")]
		internal global::java.util.List listException;

		/// <summary>
		/// Shared by every Automate whose client has the same list name and protocol number,
		/// because CListOfState caches its lists.
		/// </summary>
		private global::evtarix.x3.comm.protocol.CListOfState listState;

		/// <summary>
		/// Current position in the state machine; setState is the only method that moves it
		/// forward, and releaseRefs sets it back to null.
		/// </summary>
		private global::evtarix.x3.comm.protocol.State state;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 162, 233, 60, 136, 168, 104, 108, 110, 100, 147, 116 })]
		public Automate(global::com.lornetro.x3.comm.util.ICommClient aCommClient)
		{
			listState = null;
			state = null;
			commClient = aCommClient;
			listException = new global::java.util.ArrayList();
			// The list name is found from the client's runtime class, so a subclass can choose its
			// own state list by carrying an Auto annotation.
			string listName = getListOfStateName(global::java.lang.Object.instancehelper_getClass(aCommClient));
			if (listName != null)
			{
				listState = global::evtarix.x3.comm.protocol.CListOfState.getListOfState(aCommClient.getRemoteProtocolNum(), listName);
			}
			// The client starts at whichever state the list marks as start; setState throws if the
			// list has none.
			setState(listState.getStartState());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)Ljava/lang/String;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 162, 115, 103, 110, 153 })]
		public virtual string getListOfStateName(global::java.lang.Class c)
		{
			// The walk ends at Object, so a client with no Auto annotation anywhere in its
			// hierarchy uses the "ILornetroClient" list.
			if (global::java.lang.String.instancehelper_equals(c.getSimpleName(), "Object"))
			{
				return "ILornetroClient";
			}
			// The nearest class carrying an Auto annotation wins. For example, if class B extends
			// annotated class A and carries no annotation itself, the walk goes from B to A and
			// returns A's name.
			if (c.getAnnotation(global::ikvm.@internal.ClassLiteral<global::evtarix.x3.comm.protocol.Auto>.Value) != null)
			{
				return ((global::evtarix.x3.comm.protocol.Auto)(object)c.getAnnotation(global::ikvm.@internal.ClassLiteral<global::evtarix.x3.comm.protocol.Auto>.Value)).name();
			}
			return getListOfStateName(c.getSuperclass());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			159, 103, 162, 100, 120, 159, 6, 117, 114, 105,
			159, 16, 159, 11, 136
		})]
		public virtual void setState(global::evtarix.x3.comm.protocol.State vstate)
		{
			// A null next state means the current state has no successor for this step, so the
			// failure is reported with error code 40 and the name of the state that could not be
			// left.
			if (vstate == null)
			{
				throw new global::com.lornetro.x3.comm.util.CCommException(40, new global::java.lang.StringBuilder().append("can't find next state from automate OLD=[").append(state.getName()).append("]").toString());
			}
			// Tracing is on only when the system property debug.x3client is exactly "yes"; any
			// other value or no value prints nothing.
			if (global::java.lang.System.getProperty("debug.x3client") != null && global::java.lang.String.instancehelper_equals(global::java.lang.System.getProperty("debug.x3client"), "yes"))
			{
				if (state != null)
				{
					global::java.lang.System.@out.println(new global::java.lang.StringBuilder().append("old state ").append(state.getName()).toString());
				}
				global::java.lang.System.@out.println(new global::java.lang.StringBuilder().append("new state ").append(vstate.getName()).toString());
			}
			state = vstate;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 66, 110 })]
		public virtual void addException(global::java.lang.Exception aThrow)
		{
			listException.add(aThrow);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 131, 130, 111 })]
		public virtual void askWriteSegment(global::com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			// The segment is only queued on the connection; setWrittenSegment is what moves the
			// state once it has been written.
			connection.addSegmentToWrite(aSegment);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 129, 66, 117 })]
		public virtual void changeState(string condition)
		{
			// The current state picks its successor by the condition string, and setState throws
			// if it gives none.
			setState(state.getNext(condition));
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(57)]
		public virtual global::com.lornetro.x3.comm.util.ICommClient getCommClient()
		{
			return commClient;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(62)]
		public virtual global::evtarix.x3.comm.protocol.client.IConnection getConnection()
		{
			return connection;
		}

		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Ljava/lang/Exception;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(68)]
		public virtual global::java.util.List getListException()
		{
			return listException;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(72)]
		public virtual global::evtarix.x3.comm.protocol.CListOfState getListState()
		{
			return listState;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(87)]
		public virtual int getProtocolNum()
		{
			// Asks the client each time rather than storing the number, so it reflects the
			// client's current remote protocol number.
			return commClient.getRemoteProtocolNum();
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(92)]
		public virtual global::evtarix.x3.comm.protocol.State getState()
		{
			return state;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(98)]
		public virtual bool isHasException()
		{
			return listException.size() != 0;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(104)]
		public virtual bool isTraceOn()
		{
			// Always true, whatever the debug.x3client property says.
			return true;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 115, 130, 104, 104, 168 })]
		public virtual void releaseRefs()
		{
			// listException and commClient are kept, so collected exceptions stay readable after
			// the references are released.
			state = null;
			connection = null;
			listState = null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 112, 66, 110 })]
		public virtual void resetException()
		{
			listException.clear();
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 111, 98, 105, 141 })]
		public virtual void setConnection(global::evtarix.x3.comm.protocol.client.IConnection aConnect)
		{
			// A connection of any other kind is ignored and the previous connection, if any, stays
			// in place.
			if (aConnect is global::evtarix.x3.comm.protocol.client.IX3Connection)
			{
				connection = (global::evtarix.x3.comm.protocol.client.IX3Connection)aConnect;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 109, 98, 106, 142 })]
		public virtual void setReadedException(global::java.lang.Exception aExec)
		{
			new global::com.lornetro.x3.comm.util.CCommException(-2, (global::System.Exception)aExec);
			// The exception goes to the client's listenException only; it is not added to
			// listException.
			commClient.listenException(aExec);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			159, 107, 66, 117, 117, 112, 127, 11, 127, 11,
			109, 51, 167, 171, 110, 105, 148
		})]
		public virtual void setReadedSegment(global::com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			if (global::java.lang.System.getProperty("debug.x3client") != null && global::java.lang.String.instancehelper_equals(global::java.lang.System.getProperty("debug.x3client"), "yes"))
			{
				global::java.lang.System.@out.println("Read");
				global::java.lang.System.@out.println(new global::java.lang.StringBuilder().append("--->segment length").append(aSegment.getStreamLength()).toString());
				global::java.lang.System.@out.print(new global::java.lang.StringBuilder().append("--->segment content :").append((object)aSegment.getStream()).toString());
				for (int i = 0; i < aSegment.getStream().Length; i++)
				{
					// Each byte is printed as a signed value from -128 to 127, with no separator
					// between bytes.
					global::java.lang.System.@out.print((int)(sbyte)aSegment.getStream()[i]);
				}
				global::java.lang.System.@out.println();
			}
			// The client sees the segment before the state moves on, so while listenSegment runs,
			// getState still returns the state the segment arrived in.
			commClient.listenSegment(aSegment);
			// After releaseRefs the state is null, so a late segment still reaches the client but
			// the automaton stays put.
			if (state != null)
			{
				setState(state.getNext());
			}
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(177)]
		public virtual void setWaitState()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			159, 97, 98, 117, 117, 112, 127, 11, 127, 11,
			109, 51, 167, 171, 116
		})]
		public virtual void setWrittenSegment(global::com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			if (global::java.lang.System.getProperty("debug.x3client") != null && global::java.lang.String.instancehelper_equals(global::java.lang.System.getProperty("debug.x3client"), "yes"))
			{
				global::java.lang.System.@out.println("Write");
				global::java.lang.System.@out.println(new global::java.lang.StringBuilder().append("--->segment length").append(aSegment.getStreamLength()).toString());
				global::java.lang.System.@out.print(new global::java.lang.StringBuilder().append("--->segment content : ").append((object)aSegment.getStream()).toString());
				for (int i = 0; i < aSegment.getStream().Length; i++)
				{
					global::java.lang.System.@out.print((int)(sbyte)aSegment.getStream()[i]);
				}
				global::java.lang.System.@out.println();
			}
			// Stepping to the next state is the only effect apart from the trace output; the
			// written segment is not handed to the client.
			setState(state.getNext());
		}
	}
}
