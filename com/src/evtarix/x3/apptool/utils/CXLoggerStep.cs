/*
 * Holds one nested logging step: its depth level, its text and an indentation prefix of spaces
 * built once at construction, two spaces per level. A second prefix, one level shallower, is built
 * on each call for begin and end markers. Step boundaries therefore sit two spaces left of the
 * lines logged inside the step.
 */
using System;
using java.util;


using CStringFacilities = com.lornetro.util.CStringFacilities;
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;

namespace evtarix.x3.apptool.utils
{
    public class CXLoggerStep : java.lang.Object
    {
        private int pLevel;

        private string pLine;

        private string pPrefixLevel;

        public virtual bool isLevelZero()
        {
            return this.pLevel == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CXLoggerStep(int aLevel, string aLine)
        {
            this.pLevel = aLevel;
            this.pLine = aLine;
            this.pPrefixLevel = CStringFacilities.buildStringFromChar(' ', aLevel * LEVEL_SIZE);
        }

        public virtual string getPrefixLevel()
        {
            return this.pPrefixLevel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getPrefixBeginEnd()
        {
            // Example: level 3 gives (3 - 1) * 2 = 4 spaces here, while getPrefixLevel holds 6.
            return CStringFacilities.buildStringFromChar(' ', (this.pLevel - 1) * LEVEL_SIZE);
        }

        public virtual string getLine()
        {
            return this.pLine;
        }

        public virtual int getLevel()
        {
            return this.pLevel;
        }

        static CXLoggerStep()
        {
            LEVEL_SIZE = 2;
        }
        private static int LEVEL_SIZE;
    }


}
