namespace com.lornetro.util {
public class CTraverser : java.lang.Object {
}
}
