/*
 * Stack of logging steps where pushing a text creates a step one level deeper than the current
 * top, starting at level 1 on an empty stack.
 */
using System;
using System.Runtime.Serialization;
using java.util;


using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;

namespace evtarix.x3.apptool.utils
{
	[System.Serializable]
    public class CXLoggerStepStack : Stack
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public virtual CXLoggerStep push(string aLine)
        {
            // The method is synchronized, so reading the parent level and pushing the child happen
            // as one step. A top step at level 2 gives a new step at level 3.
            CXLoggerStep parent = this.isEmpty() ? null : (CXLoggerStep)this.peek();
            int level = parent == null ? 0 : parent.getLevel();
            return (CXLoggerStep)base.push(new CXLoggerStep(level + 1, aLine));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CXLoggerStepStack()
        {
        }

        [IKVM.Attributes.HideFromJava]
        protected CXLoggerStepStack(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        private const long serialVersionUID = 7086780682942773358L;
    }
}
