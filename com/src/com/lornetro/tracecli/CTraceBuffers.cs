/*
 * Keeps a stack-based pool of reusable CTraceBuffer objects so that callers can borrow a buffer
 * and hand it back instead of allocating one each time. The constructor stocks the pool,
 * popTraceBuffer lends a buffer, and pushTraceBuffer empties a buffer and returns it to the stack.
 * A caller should pop, fill, then push back. Each step reports pool sizes to the injected tracer
 * at level 9.
 */
namespace com.lornetro.tracecli {
[System.Serializable()]
[IKVM.Attributes.Signature("Ljava/util/Stack<Lcom/lornetro/tracecli/CTraceBuffer;>;")]
 public class CTraceBuffers : java.util.Stack {
    
    //
    //--- Champs ---
    private const long serialVersionUID = 3257009851862561593L;
    /// <summary>
    /// Used only for level 9 diagnostics; those messages use their own new 128 buffers, never
    /// pooled ones, so tracing leaves the reported sizes unchanged.
    /// </summary>
    private ITracer pLocalTracer;

    public CTraceBuffers(ITracer aLocalTracer):
        base() {
        pLocalTracer = aLocalTracer;
        // Four buffers are stocked up front, so the first four pops need no allocation.
        this.push((object) new CTraceBuffer(1024));
        this.push((object) new CTraceBuffer(1024));
        this.push((object) new CTraceBuffer(1024));
        this.push((object) new CTraceBuffer(1024));
	if (pLocalTracer.traceLevelFilter(9)) {
	    CTraceBuffer ltrace_buffer = new CTraceBuffer(128);
	    ltrace_buffer.appendMethodName("<init>");
	    ltrace_buffer.appendDescrRightAligned("size ", this.size(), 5);
	    pLocalTracer.trace(this, 9, ltrace_buffer);
	}        
    }


    public virtual CTraceBuffer popTraceBuffer() {
	CTraceBuffer ltrace_buffer = null;
	try {
	    if (this.size() > 0) {
		ltrace_buffer = (CTraceBuffer) base.pop();
	    }
	}
	catch (java.util.EmptyStackException ) {
	}
	// An empty stack yields a new buffer; it joins the pool only when pushed back. Five pops then
	// five pushes leave size 5.
	if (ltrace_buffer == null) {
	    if (pLocalTracer.traceLevelFilter(9)) {
		CTraceBuffer trace_buffer = new CTraceBuffer(128);
		trace_buffer.appendMethodName("popTraceBuffer");
		trace_buffer.appendDescrRightAligned("size before pop", this.size(), 5);
		trace_buffer.appendDescrRightAligned("instanciate a new buffer ! BufferLength", 1024, 5);
		pLocalTracer.trace(this, 9, trace_buffer);
	    }
	    ltrace_buffer = new CTraceBuffer(1024);
	}
	else {
	    if (pLocalTracer.traceLevelFilter(9)) {
		CTraceBuffer trace_buffer = new CTraceBuffer(128);
		trace_buffer.appendMethodName("popTraceBuffer");
		trace_buffer.appendDescrRightAligned("size before pop", this.size(), 5);
		trace_buffer.append(" get an existing TraceBuffer");
		pLocalTracer.trace(this, 9, trace_buffer);
	    }
	}
	return ltrace_buffer;
    }
    
    
    public virtual void pushTraceBuffer(CTraceBuffer aTraceBuffer) {
        // Taken before the delete so the trace can show how much of the buffer was used.
        int wOldLength = aTraceBuffer.length();
	aTraceBuffer.delete(); // empty buffer before storing
	base.push(aTraceBuffer);
	if (pLocalTracer.traceLevelFilter(9)) {
	    CTraceBuffer trace_buffer = new CTraceBuffer(128);
	    trace_buffer.appendMethodName("pushTraceBuffer");
	    trace_buffer.appendDescrRightAligned("wOldLength", wOldLength, 5);
	    trace_buffer.appendDescrRightAligned("Length after delete", aTraceBuffer.length(), 5);
	    trace_buffer.appendDescrRightAligned("size after push", this.size(), 5);
	    
	    pLocalTracer.trace(this, 9, trace_buffer);
	}
    }

    [IKVM.Attributes.HideFromJava]
    protected CTraceBuffers(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
    }
   
}
}
