/*
 * Extends IXLogBase with a log that is opened and closed. It writes text files, titles and
 * label-value pairs, and reports its name and info as text or appended to a DOM Element.
 */
using System;
using org.w3c.dom;

namespace com.lornetro.util
{
    public interface IXLog: IXLogBase
    {
        #region Methodes
        bool logOpen();
        void logWrite(CXFileText cxft);
        void logWriteTitle(String title);
        String logGetInfo();
        String logGetName();
        Element logAppendInfo(Element e);
        void logClose();
        String logGetInfo(String extraFileName);
        void logWriteDescr(String label, bool value);
        void logWriteDescr(String label, int value);
        void logWriteDescr(String label, long value);
        void logWriteDescr(String label, String value);
        #endregion
    }
}
