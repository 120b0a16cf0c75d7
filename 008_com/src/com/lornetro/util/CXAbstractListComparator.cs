namespace com.lornetro.util {
public class CXAbstractListComparator : java.lang.Object {
}
}
