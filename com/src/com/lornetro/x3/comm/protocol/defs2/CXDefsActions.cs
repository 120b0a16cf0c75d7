/*
 * Holds action definitions in an integer-keyed element collection and maps the ids callers use
 * onto stored ids by subtracting a fixed offset.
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
    [Implements(new string[] { "com.lornetro.x3.comm.protocol.defs.IDefsActions" })]
    [Serializable]
    public class CXDefsActions : CDefsElemsIntId, IDefsActions
    {
        // Caller ids sit this far above stored ids.
        private const int ACTION_ID_OFFSET = 1024;
        private const long serialVersionUID = 1;

        public CXDefsActions()
            : base()
        { }

        protected CXDefsActions(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public virtual void addActionDefinition(CDefAction actionDefinition)
        {
            this.add(actionDefinition);
        }
        public virtual CDefAction findAction(int id)
        {
            // For example, findAction(1030) searches for stored id 6.
            int mIdToFind = id - ACTION_ID_OFFSET;
            return (CDefAction)this.findDich(java.lang.Integer.valueOf(mIdToFind));
        }
    }
}
