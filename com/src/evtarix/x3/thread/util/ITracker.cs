/*
 * Tracker that takes a message and renders itself as a DOM Element of a given Document.
 */
using System;

namespace evtarix.x3.thread.util
{
    public interface ITracker
    {
        #region Methodes
        void setMessage(String message);
        org.w3c.dom.Element toXml(org.w3c.dom.Document document);
        #endregion
    }
}
