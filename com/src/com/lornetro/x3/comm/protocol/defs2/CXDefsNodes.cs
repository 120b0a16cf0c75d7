/*
 * Holds node definitions in an integer-keyed element collection. Nodes are added through add and
 * found through the inherited findDich lookup.
 */
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using IKVM.Attributes;
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace com.lornetro.x3.comm.protocol.defs2
{
    [Implements(new string[] { "com.lornetro.x3.comm.protocol.defs.IDefsNodes" })]
    [Serializable]
    public class CXDefsNodes : CDefsElemsIntId, IDefsNodes
    {
        private const long serialVersionUID = 1;

        public CXDefsNodes()
            : base()
        { }

        protected CXDefsNodes(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public virtual CDefNode findNodes(int aid)
        {
            // Unlike CXDefsActions, no offset is applied here: the id is boxed as
            // java.lang.Integer and passed straight to findDich.
            return (CDefNode)this.findDich(java.lang.Integer.valueOf(aid));
        }

        public virtual void addNodeDefinition(CDefNode defNode)
        {
            this.add(defNode);
        }
    }
}
