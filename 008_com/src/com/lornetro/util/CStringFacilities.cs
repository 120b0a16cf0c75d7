namespace com.lornetro.util {
public class CStringFacilities : java.lang.Object {
}
}
