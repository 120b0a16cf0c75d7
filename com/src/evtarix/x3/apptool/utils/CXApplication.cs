/*
 * Base for applications that subclasses build by implementing init, run and destroy. The base
 * holds launch arguments that start as null.
 */
using IKVM.Attributes;
using java.lang;
using java.util;

namespace evtarix.x3.apptool.utils
{
    public abstract class CXApplication : CXObject
    {
        /// <summary>
        /// Stays null until setLaunchArgs stores a value. getLaunchArgs returns the last value
        /// stored.
        /// </summary>
        internal CXLaunchArgs pLaunchArgs;

        protected internal abstract void destroy();

        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        protected internal abstract void init(CXLaunchArgs cxla);

        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        protected internal abstract void run();

        [LineNumberTable(new byte[]
        {
            159, 139, 66, 233, 61, 200
        })]
        public CXApplication() => this.pLaunchArgs = (CXLaunchArgs) null;

        [LineNumberTable(18)]
        public virtual CXLaunchArgs getLaunchArgs() => this.pLaunchArgs;

        [LineNumberTable(new byte[] {159, 136, 130, 104})]
        protected internal virtual void setLaunchArgs(CXLaunchArgs aLaunchArgs) => this.pLaunchArgs = aLaunchArgs;
    }

}
