/*
 * Holds unmarshalling function definitions in a collection keyed by string ids, adding through the
 * inherited add and finding through the inherited findDich.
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
    [Implements(new string[] { "com.lornetro.x3.comm.protocol.defs.IDefsUnMarshFuncs" })]
    [Serializable]
    public class CXDefsUnMarshFuncs : CDefElemsStringId, IDefsUnMarshFuncs
    {
        private const long serialVersionUID = 1;

        public CXDefsUnMarshFuncs()
            : base()
        { }

        protected CXDefsUnMarshFuncs(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public virtual CDefUnMarshFunc findDefUnMarshFunc(string aId)
        {
            // The id is passed straight to findDich. The C# cast throws InvalidCastException if
            // the element found is not a CDefUnMarshFunc.
            return (CDefUnMarshFunc)this.findDich(aId);
        }
        public virtual void addDefUnMarsh(CDefUnMarshFunc defsUnMarsh)
        {
            this.add(defsUnMarsh);
        }
    }   
}
