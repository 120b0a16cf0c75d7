/*
 * Holds a window's id, function id and timestamp text, set once in the constructor and read
 * through getters.
 */
using IKVM.Attributes;
using java.lang;
using Object = java.lang.Object;

namespace com.lornetro.x3.comm.client.lornetro
{
    public class CLornetroWindow : Object
    {
        private string pFunctionId;
        private string pWindowId;
        private string pTimeStamp;

        [LineNumberTable(new byte[] { 159, 136, 130, 105, 104, 104, 104 })]
        internal CLornetroWindow(string aWindowId, string aFunctionId, string aTimeStamp)
        {
            this.pFunctionId = aFunctionId;
            this.pWindowId = aWindowId;
            this.pTimeStamp = aTimeStamp;
        }

        [LineNumberTable(36)]
        public virtual string getId() => this.pWindowId;

        [LineNumberTable(43)]
        public virtual string getTimeStampInString() => this.pTimeStamp;

        [LineNumberTable(50)]
        public virtual string getFunctionId() => this.pFunctionId;
    }
}
