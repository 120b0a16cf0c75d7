/*
 * Formats trace lines from one or more channels into text and passes them to output that
 * subclasses supply by overriding open, close, flushLine, flushText and the view switches. A
 * channel count drives the lifecycle: the first addOneCanal calls open with the id, and
 * removeOneCanal calls close once the count falls below one. addLine and setText wrap their
 * arguments in a CTraceLine and hand it to flushLine or flushText, which do nothing here.
 * buildText turns a line into a prefix of time, optional delta, level and channel name, then the
 * optional object and the message.
 */
using System;
using System.Runtime.CompilerServices;

using Debug = System.Diagnostics.Debug;

namespace com.lornetro.trace
{
    
    public class CTraceMerger : Object
    {
        override public System.String ToString()
        {
            return toStringDescr();
        }
        
		private const System.String EMPTY = "";
        /// <summary>
        /// Twenty spaces appended by stripString before cutting, so a short name is padded to the
        /// requested width.
        /// </summary>
        private const System.String SPACES = "                    ";
        /// <summary>
        /// Nine zeros prepended by stripNumString before keeping the last digits, so a number is
        /// left-padded with zeros.
        /// </summary>
        private const System.String ZEROS = "000000000";
        
        private System.String pId;

        private int pNbCanaux;
        public CTraceMerger(System.String aId)
        {
            pId = new System.String(aId.ToCharArray());
        }
        public virtual System.String getId()
        {
            return pId;
        }
        protected internal virtual void  addOneCanal()
        {
			
            pNbCanaux++;

            // Opens only on the change from zero to one channel; later channels write to the
            // output that is already open.
            if (pNbCanaux == 1)
            {
                open(pId);
            }
        }
        protected internal virtual void  removeOneCanal()
        {
			
            pNbCanaux --;

            // Closes when the count drops below one; while it stays below one, each further call
            // invokes close again.
            if (pNbCanaux < 1)
            {
                close();
            }
        }
        protected internal virtual void  open(System.String aId)
        {
        }
        protected internal virtual void  close()
        {
        }
        public virtual bool hasCanal()
        {
			
            return (pNbCanaux > 0);
        }
        public virtual void  addLine(System.String aCanalName, int aLevel, long aTime, long aDeltaTime, System.String aString, int aColor, int aNbLine)
        {
			
            flushLine(new CTraceLine(aCanalName, aLevel, aTime, aDeltaTime, aString, aColor, aNbLine));
        }
        public virtual void  setText(System.String aString, int aColor)
        {
			
            // Empty channel name, level 1, zero times and a line count of 0, so buildText writes a
            // single space instead of the time prefix.
            flushText(new CTraceLine(CTraceMerger.EMPTY, 1, 0, 0, aString, aColor, 0));
        }
        protected internal virtual void  flushLine(CTraceLine aLine)
        {
        }
        protected internal virtual void  flushText(CTraceLine aLine)
        {
        }
        internal virtual System.String buildText(CTraceLine aLine)
        {
			
            System.Text.StringBuilder buf = new System.Text.StringBuilder();

            // A positive line count selects the full prefix. For example, a time giving 05:07:042,
            // delta 12, level 3 and channel "net" build "05:07:042~00012|3|net   >" before the
            // message.
            if (aLine.pNbLine > 0)
            {
                buf.Append(formatTraceTime(aLine.pTime));

                if (getViewDelta())
                {
                    buf.Append(formatDeltaTime(aLine.pDeltaTime));
                }

                if (getViewLevel())
                {
                    buf.Append('|');
                    buf.Append(aLine.pLevel);
                }

                if (getViewName())
                {
                    buf.Append('|');
                    buf.Append(stripString(aLine.pCanalName, 6));
                }

                buf.Append('>');
            }
            else
            {
                buf.Append(' ');
            }

            // The object text is added only when the line has one and the view switch allows it,
            // followed by two spaces.
            if (aLine.pObjet != null)
            {
                if (getViewObj())
                {
                    buf.Append(aLine.getFormatedObject()).Append("  ");
                }
            }

            buf.Append(aLine.pString);

            return buf.ToString();
        }
        protected internal virtual System.String formatTraceTime(long aTime)
        {
			
            System.DateTime traceTime = System.DateTime.Now;
            // aTime counts milliseconds since the Unix epoch and is shown in local time as
            // minutes, seconds and milliseconds only; subclasses can add more fields.
            traceTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds(aTime).ToLocalTime();

            System.Text.StringBuilder buf = new System.Text.StringBuilder();

            buf.Append(stripNumString(traceTime.Minute, 2));
            buf.Append(':');
            buf.Append(stripNumString(traceTime.Second, 2));
            buf.Append(':');
            buf.Append(stripNumString(traceTime.Millisecond, 3));

            return buf.ToString();
        }
        protected internal virtual bool getViewDelta()
        {
			
            return true;
        }
        private System.String formatDeltaTime(long aDeltaTime)
        {
			
            System.Text.StringBuilder buf = new System.Text.StringBuilder();

            buf.Append('~');
            // The delta keeps its last five digits, e.g. 12 gives ~00012 and 123456 gives ~23456.
            buf.Append(stripNumString((int) aDeltaTime, 5));

            return buf.ToString();
        }
        protected internal virtual bool getViewLevel()
        {
			
            return true;
        }
        protected internal virtual bool getViewName()
        {
			
            return true;
        }
        protected internal virtual int getFilterLevel()
        {
			
            // Only CTraceMergerView in this document compares line levels against the filter
            // level.
            return 9;
        }
        protected internal virtual bool getViewObj()
        {
			
            return true;
        }
        private static System.String stripString(System.String aString, int aLong)
        {
			
            // Pads with spaces, then cuts to aLong characters, e.g. "net" with 6 gives "net   "
            // and "network" gives "networ".
            if (aString.Length < aLong)
                aString = aString + SPACES;
            if (aString.Length > aLong)
                aString = aString.Substring(0, (aLong) - (0));

            return aString;
        }
        private System.String stripNumString(int aValue, int aLong)
        {
			
            System.String number;
            number = System.Convert.ToString(aValue);
            // Pads with zeros, then keeps the last aLong digits, e.g. 7 with 2 gives "07" and 1234
            // with 3 gives "234".
            if (number.Length < aLong)
                number = ZEROS + number;
            if (number.Length > aLong)
                number = number.Substring(number.Length - aLong);

            return number;
        }
        public virtual System.String toStringDescr()
        {
			
            System.Text.StringBuilder buf = new System.Text.StringBuilder(128);

            CTraceUtil.addInStringDescr(buf, "Id", pId);
            CTraceUtil.addInStringDescr(buf, "NbCanaux", pNbCanaux);

            return buf.ToString();
        }
    }
}
