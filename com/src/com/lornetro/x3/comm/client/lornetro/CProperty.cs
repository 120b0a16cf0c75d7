/*
 * Pairs an id with a value, both strings, fixed when the object is built.
 */
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.x3.comm.client.lornetro
{
    [SourceFile("CLornetroCallUiReply.java")]
    internal class CProperty : Object
    {
        /// <summary>
        /// Both fields are internal and not readonly, so code in the same assembly can read or
        /// change them without the getters.
        /// </summary>
        internal string pId;
        internal string pValue;

        [LineNumberTable(new byte[] { 159, 84, 98, 105, 104, 104 })]
        internal CProperty(string aId, string aValue)
        {
            this.pId = aId;
            this.pValue = aValue;
        }

        [LineNumberTable(243)]
        internal virtual string getId() => this.pId;

        [LineNumberTable(251)]
        internal virtual string getValue() => this.pValue;
    }
}
