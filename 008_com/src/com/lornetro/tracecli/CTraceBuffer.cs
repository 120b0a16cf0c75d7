namespace com.lornetro.tracecli {
public class CTraceBuffer : java.lang.Object {
}
}
