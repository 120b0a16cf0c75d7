/*
 * Keeps the open trace connections of one CTraceCli in a Hashtable keyed by "host:port", and
 * records its own actions through that client's local tracer at level 9. addOneConn stores a
 * connection only if it opened. Every insertion goes through the typed put, which remembers the
 * first stored connection in pFirstTraceCliConn so that writeMess can skip enumeration when
 * exactly one connection exists. closeOneConn ends and removes a connection and moves that pointer
 * to another remaining entry, or to null. clear also resets the pointer.
 */
using System;
using System.Runtime.Serialization;
using java.lang;
using java.util;

namespace com.lornetro.tracecli
{
    [Serializable]
    public class CTraceCliConns : java.util.Hashtable
    {
        private const long serialVersionUID = 3258415044868911410L;
        private CTraceCliConn pFirstTraceCliConn;
        private ITracer pLocalTracer;
        private CTraceCli pTraceCli;

        internal CTraceCliConns(CTraceCli aTraceCli)
        {
            pTraceCli = aTraceCli;
            pLocalTracer = pTraceCli.getLocalTracer();
            // The constructor traces only when level 9 passes the tracer's filter, and the
            // reported size is that of the still empty table.
            if (!(pLocalTracer.traceLevelFilter(9)))
                return;
            CTraceBuffer traceBuffer = new CTraceBuffer(128);
            traceBuffer.appendMethodName("<init>");
            traceBuffer.appendDescrRightAligned("size ", size(), 5);
            pLocalTracer.trace(this, 9, traceBuffer);
        }

        internal virtual bool hasDefaultConnOpened(string aDefaultHost, int aDefaultPort)
        {
            // For example, host "localhost" and port 5000 look up the key "localhost:5000".
            return !isEmpty() && containsKey(CTraceCliConns.buildConnKey(aDefaultHost, aDefaultPort));
        }

        internal virtual void addOneConn(string aHost, int aPort)
        {
            // Tracing runs before validation, so rejected calls are recorded too. The buffer is
            // taken from the tracer and handed back afterwards for reuse.
            if (pTraceCli.isLocalTraceFileOn())
            {
                CTraceBuffer traceBuffer = pLocalTracer.popTraceBuffer();
                traceBuffer.appendMethodName("addOneConn");
                traceBuffer.appendDescr("aHost", aHost);
                traceBuffer.appendDescr("aPort", aPort);
                pLocalTracer.trace(this, 9, traceBuffer);
                pLocalTracer.pushTraceBuffer(traceBuffer);
            }
            // A null host or a port of zero or less is ignored without error. An existing key is
            // also left alone, so a duplicate call never replaces or reopens a connection.
            if (aHost == null || aPort <= 0)
                return;
            string key = CTraceCliConns.buildConnKey(aHost, aPort);
            if (containsKey(key))
                return;
            CTraceCliConn cTraceCliConn = new CTraceCliConn(pTraceCli, key, aHost, aPort);
            // A connection that failed to open is dropped, so the table holds only opened
            // connections.
            if (!cTraceCliConn.isOpened())
                return;
            put(key, cTraceCliConn);
        }

        internal virtual void closeOneConn(string aHost, int aPort)
        {
            if (aHost == null || aPort <= 0)
                return;
            string key = CTraceCliConns.buildConnKey(aHost, aPort);
            // get returns null for an unknown key, and the private overload then only traces "???"
            // as the key.
            closeOneConn((CTraceCliConn)base.get(key));
        }

        internal virtual void closeAllConns()
        {
            if (isEmpty())
                return;
            Enumeration enumeration = elements();
            while (enumeration.hasMoreElements())
                closeOneConn((CTraceCliConn)enumeration.nextElement());
        }

        internal virtual void writeMess(int aCanalId, int aLevel, char aVerbe, object aObjet, CTraceBuffer aLine)
        {
            int ch = (int)aVerbe;
            // The shortcut depends on pFirstTraceCliConn being the single entry, which put and
            // closeOneConn maintain. An empty table falls through to an enumeration that writes
            // nothing.
            if (size() == 1)
            {
                pFirstTraceCliConn.writeMess(aCanalId, aLevel, (char)ch, aObjet, aLine);
            }
            else
            {
                Enumeration enumeration = elements();
                while (enumeration.hasMoreElements())
                    ((CTraceCliConn)enumeration.nextElement()).writeMess(aCanalId, aLevel, (char)ch, aObjet, aLine);
            }
        }

        internal virtual StringBuilder addInfos(StringBuilder aText, int aKind)
        {
            // With aKind 2, each connection becomes "<li>connection [n]</li>" followed by its own
            // details wrapped in "<ul>...</ul>". The numbering starts at 1.
            CTraceCli.addInfoInLine(aText, aKind, "NbConnections", java.lang.String.valueOf(size()));
            Enumeration enumeration = elements();
            int connectionNumber = 0;
            while (enumeration.hasMoreElements())
            {
                if (aKind == 2)
                    aText.append("<li>");
                ++connectionNumber;
                aText.append("connection [").append(connectionNumber).append(']');
                if (aKind == 2)
                    aText.append("</li>");
                if (aKind == 2)
                    aText.append("<ul>");
                ((CTraceCliConn)enumeration.nextElement()).addInfos(aText, aKind);
                if (aKind == 2)
                    aText.append("</ul>");
            }
            return aText;
        }

        internal static string buildConnKey(string aHost, int aPort)
        {
            // For example, ("srv", 4000) gives "srv:4000". A null host is appended as text by the
            // StringBuilder.
            return new StringBuilder(32).append(aHost).append(':').append(java.lang.String.valueOf(aPort)).toString();
        }

        public virtual CTraceCliConn put(string aKey, CTraceCliConn aTraceCliConn)
        {
            // Only the first insertion sets the pointer. Later puts, including ones that replace
            // an existing key, leave it unchanged.
            if (pFirstTraceCliConn == null)
                pFirstTraceCliConn = aTraceCliConn;
            return (CTraceCliConn)base.put(aKey, aTraceCliConn);
        }

        private void closeOneConn(CTraceCliConn aTraceCliConn)
        {
            if (pTraceCli.isLocalTraceFileOn())
            {
                CTraceBuffer traceBuffer = pLocalTracer.popTraceBuffer();
                traceBuffer.appendMethodName("closeOneConn");
                traceBuffer.appendDescr("Key", aTraceCliConn == null ? "???" : aTraceCliConn.getName());
                pLocalTracer.trace(this, 9, traceBuffer);
                pLocalTracer.pushTraceBuffer(traceBuffer);
            }
            if (aTraceCliConn != null)
            {
                aTraceCliConn.end();
                remove(aTraceCliConn.getKey());
            }
            // Closing any connection other than the first leaves the pointer as it is. Otherwise
            // the pointer moves to whichever entry the Hashtable enumerates first.
            if (aTraceCliConn != pFirstTraceCliConn)
                return;
            if (isEmpty())
                pFirstTraceCliConn = null;
            else
                pFirstTraceCliConn = (CTraceCliConn)elements().nextElement();
        }

        public override void clear()
        {
            base.clear();
            pFirstTraceCliConn = null;
        }

        internal virtual CTraceCliConn getFirstTraceCliConn()
        {
            return pFirstTraceCliConn;
        }

        /// <summary>
        /// Routes the untyped Hashtable put through the typed one so that the first-connection
        /// pointer stays current. A key that is not a string, or a value that is not a
        /// CTraceCliConn, fails the cast.
        /// </summary>
        public override object put(object aKey, object aValue)
        {
            return put((string)aKey, (CTraceCliConn)aValue);
        }

        /// <summary>
        /// Used by .NET serialization to rebuild the table contents from the serialized data.
        /// </summary>
        protected CTraceCliConns(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
