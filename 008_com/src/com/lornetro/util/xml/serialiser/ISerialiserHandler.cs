namespace com.lornetro.util.xml.serialiser {
public interface ISerialiserHandler {
}
}
