namespace com.lornetro.util.json {
public class JSONObject : java.lang.Object {
}
}
