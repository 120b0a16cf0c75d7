namespace com.lornetro.util.xml {
public class CTraverser : java.lang.Object {
}
}
