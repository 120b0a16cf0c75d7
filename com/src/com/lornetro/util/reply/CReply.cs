using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using java.lang;

namespace com.lornetro.util.reply
{
	/// <summary>
	/// The reply to an order: the order id, an OK / NOT OK status, the messages gathered while
	/// the order ran and, for a failed order, the exception that stopped it.
	/// </summary>
	public class CReply : java.lang.Object
	{
		public const int STATUS_NOTOK = 0;

		public const int STATUS_OK = 1;

		public const int ORDER_UNKNOWN = -1;

		internal const string LIB_ORDER = "Order";

		internal const string LIB_STATUS = "Status";

		internal const string LIB_THROWABLE = "Throwable";

		private const string TAG_ORDER = "ORDER";

		private const string TAG_STATUS = "STATUS";

		protected internal int pOrderId;

		protected internal int pStatus;

		protected internal CReplyMessages pMessages;

		protected internal System.Exception pThrowable;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply()
			: this(ORDER_UNKNOWN, STATUS_OK)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply(int aStatus)
			: this(ORDER_UNKNOWN, aStatus)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply(int aOrderId, int aStatus)
		{
			pOrderId = aOrderId;
			pStatus = aStatus;
			pMessages = new CReplyMessages();
			pThrowable = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply(int aOrderId, int aStatus, CReplyMessages aReplyMessages)
			: this(aOrderId, aStatus)
		{
			if (aReplyMessages != null)
			{
				pMessages = aReplyMessages;
			}
		}

		/// <summary>
		/// A failed reply: NOT OK, the exception kept and its messages added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply(int aOrderId, System.Exception e)
			: this(aOrderId, STATUS_NOTOK)
		{
			pThrowable = e;
			if (e != null)
			{
				pMessages.addException(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply(System.Exception e)
			: this(ORDER_UNKNOWN, e)
		{
		}

		/// <summary>
		/// A copy of aReply; the messages are copies too.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply(CReply aReply)
			: this(aReply.pOrderId, aReply.pStatus)
		{
			pThrowable = aReply.pThrowable;
			pMessages.addMessages(aReply.pMessages);
		}

		/// <summary>
		/// A copy of aReply followed by copies of aReplyMessages.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReply(CReply aReply, CReplyMessages aReplyMessages)
			: this(aReply)
		{
			if (aReplyMessages != null)
			{
				pMessages.addMessages(aReplyMessages);
			}
		}

		public virtual int getOrderId()
		{
			return pOrderId;
		}

		public virtual void setOrderId(int aOrderId)
		{
			pOrderId = aOrderId;
		}

		public virtual string orderToString()
		{
			return java.lang.String.valueOf(pOrderId);
		}

		public virtual int getStatus()
		{
			return pStatus;
		}

		public virtual bool isOk()
		{
			return pStatus == STATUS_OK;
		}

		public virtual string statusToString()
		{
			return isOk() ? "OK" : "NOTOK";
		}

		public virtual void setStatusOK()
		{
			pStatus = STATUS_OK;
		}

		/// <summary>
		/// OK with aMessage added as an info message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStatusOK(string aMessage)
		{
			pStatus = STATUS_OK;
			if (aMessage != null)
			{
				pMessages.addMessageInfo(aMessage);
			}
		}

		public virtual void setStatusNOTOK()
		{
			pStatus = STATUS_NOTOK;
		}

		/// <summary>
		/// NOT OK because of e: the exception is kept and its messages added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStatusNOTOK(System.Exception e)
		{
			pStatus = STATUS_NOTOK;
			pThrowable = e;
			if (e != null)
			{
				pMessages.addException(e);
			}
		}

		/// <summary>
		/// NOT OK with aMessage added as an error message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStatusNOTOK(string aMessage)
		{
			pStatus = STATUS_NOTOK;
			if (aMessage != null)
			{
				pMessages.addMessageError(aMessage);
			}
		}

		public virtual bool hasThrowable()
		{
			return pThrowable != null;
		}

		public virtual System.Exception getThrowable()
		{
			return pThrowable;
		}

		public virtual CReplyMessages getMessages()
		{
			return pMessages;
		}

		public virtual bool hasMessages()
		{
			return pMessages.hasMessages();
		}

		public virtual int getNbMessages()
		{
			return pMessages.getNbMessages();
		}

		/// <summary>
		/// The text of message aIdx without its surrounding blanks and line ends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getCleanMess(int aIdx)
		{
			string mess = pMessages.getMess(aIdx);
			return (mess != null) ? mess.Trim() : "";
		}

		/// <summary>
		/// All the messages, one a line; without message, the message of the exception, else "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getMessage()
		{
			if (pMessages.hasMessages())
			{
				return pMessages.getAllMess();
			}
			if (pThrowable != null)
			{
				return CException.eMiniInString(pThrowable);
			}
			return "";
		}

		protected internal virtual java.lang.StringBuilder addDescrMiniInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LIB_ORDER, orderToString());
			CStringFacilities.addInStringDescr(aSB, LIB_STATUS, statusToString());
			return aSB;
		}

		protected internal virtual CTraceBuffer addDescrMiniInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LIB_ORDER, new string[] { orderToString() });
			aTB.appendDescr(LIB_STATUS, new string[] { statusToString() });
			return aTB;
		}

		public virtual java.lang.StringBuilder addMessagesInSB(java.lang.StringBuilder aSB, char aSeparator)
		{
			return pMessages.addMessagesInSB(aSB, aSeparator);
		}

		public virtual CTraceBuffer addMessagesInTB(CTraceBuffer aTB, char aSeparator)
		{
			return pMessages.addMessagesInTB(aTB, aSeparator);
		}

		/// <summary>
		/// Order and status, the exception if any, then the messages one a line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrFullInSB(java.lang.StringBuilder aSB)
		{
			addDescrMiniInSB(aSB);
			if (hasThrowable())
			{
				CStringFacilities.addInStringDescr(aSB, LIB_THROWABLE, CException.eMiniInString(pThrowable));
			}
			aSB.append('\n');
			return addMessagesInSB(aSB, '\n');
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrFullInTB(CTraceBuffer aTB)
		{
			addDescrMiniInTB(aTB);
			if (hasThrowable())
			{
				aTB.appendDescr(LIB_THROWABLE, pThrowable);
			}
			aTB.append('\n');
			return addMessagesInTB(aTB, '\n');
		}

		public virtual string toStringDescr()
		{
			return addDescrFullInSB(new java.lang.StringBuilder(256)).toString();
		}

		public override string toString()
		{
			return toStringDescr();
		}

		/// <summary>
		/// &lt;ORDER&gt;, &lt;STATUS&gt; then the &lt;MESSAGES&gt; of the reply.
		/// </summary>
		protected internal virtual java.lang.StringBuilder addXmlInSB(java.lang.StringBuilder aSB)
		{
			aSB.append(CXmlFacilities.genXmlOneTagFlow(TAG_ORDER, java.lang.String.valueOf(pOrderId)));
			aSB.append(CXmlFacilities.genXmlOneTagFlow(TAG_STATUS, java.lang.String.valueOf(pStatus)));
			aSB.append(pMessages.buildXml());
			return aSB;
		}

		protected internal virtual string buildXml()
		{
			return addXmlInSB(new java.lang.StringBuilder(256)).toString();
		}
	}
}
