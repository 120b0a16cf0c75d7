/*
 * Defines five message type codes, 0 to 4, each with a plain label and a full string made of the
 * code, "|MESS_" and the label. It also maps a numeric code to its full string.
 */
namespace com.lornetro.x3.comm.client.lornetro
{
    public class CLornetro : java.lang.Object
    {
        /// <summary>
        /// Separator and prefix that sits between the numeric code and the label in each *_FULL
        /// string.
        /// </summary>
        public const System.String LIB_MSG_ = "|MESS_";
        public const int MSG_INFORMATION = 0;
        public const System.String LIB_MSG_INFORMATION = "INFORMATION";
        public const System.String LIB_MSG_INFORMATION_FULL = "0|MESS_INFORMATION";
        public const int MSG_ERROR = 3;
        public const System.String LIB_MSG_ERROR = "ERROR";
        public const System.String LIB_MSG_ERROR_FULL = "3|MESS_ERROR";
        public const System.String LIB_MSG_QUESTION = "QUESTION";
        public const System.String LIB_MSG_QUESTION_FULL = "2|MESS_QUESTION";
        public const int MSG_QUESTION = 2;
        public const System.String LIB_MSG_STOP = "STOP";
        public const System.String LIB_MSG_STOP_FULL = "4|MESS_STOP";
        public const int MSG_STOP = 4;
        public const System.String LIB_MSG_WARNING = "WARNING";
        public const System.String LIB_MSG_WARNING_FULL = "1|MESS_WARNING";
        public const int MSG_WARNING = 1;
        public const System.String LIB_MSG_XXX = "|MESS_???";
        public CLornetro()
        : base()
        {}
        /// <summary>
        /// Switches over the five known codes. Any other value, such as 7 or -1, is built from the
        /// number followed by LIB_MSG_XXX, so 7 gives "7|MESS_???".
        /// </summary>
        internal static System.String typeMessToString(int aTypeMess)
        {
            switch(aTypeMess){
                case MSG_INFORMATION: return LIB_MSG_INFORMATION_FULL;
                case MSG_WARNING: return LIB_MSG_WARNING_FULL;
                case MSG_QUESTION: return LIB_MSG_QUESTION_FULL;
                case MSG_ERROR: return LIB_MSG_ERROR_FULL;
                case MSG_STOP: return LIB_MSG_STOP_FULL;
                default: return new java.lang.StringBuilder().append(aTypeMess).append(LIB_MSG_XXX).toString();}
        }
    }
}
