namespace com.lornetro.util.reply {
public class CReply : java.lang.Object {
}
}
