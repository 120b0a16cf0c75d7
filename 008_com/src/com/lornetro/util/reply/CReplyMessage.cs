namespace com.lornetro.util.reply {
public class CReplyMessage : java.lang.Object {
}
}
