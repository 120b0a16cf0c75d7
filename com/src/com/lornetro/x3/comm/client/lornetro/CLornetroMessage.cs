using System;



using ikvm.runtime;
using com.lornetro.util;
using com.lornetro.tracecli;
using com.lornetro.util.reply;
using java.lang;

namespace com.lornetro.x3.comm.client.lornetro
{
	///
	/// <summary> * Title     : Lornetro sage class * Description    : This class contains all messages from
	/// * LornetroClient * to be used by clients.
	/// *
	/// </summary>
	/// 
	public class CLornetroMessage : CReplyMessage, IDescriber, ITraceDescriber
	{
		internal const System.String LABEL_TITLE = "Title";
		internal const System.String LABEL_DEFBTN = "DefBtn";
		internal const System.String LABEL_SLEEP = "Sleep";
		
		///
		/// <summary> Info sur l'action</summary>
		/// 
		protected internal System.String pTitle;
		
		///
		/// <summary> Interface user btn par default en cas d'abandon</summary>
		/// 
		protected internal int pBtn;
		
		///
		/// <summary> Timer si time out reply</summary>
		/// 
		protected internal int pSleep;
		
		///
		/// <summary> No de choix dans le contexte de la reponse</summary>
		/// 
		protected internal int pChx;
		
		
		///
		/// <summary> Flag auto reply du message</summary>
		/// 
		internal bool pReplyAuto = false;
		
		/// <summary>
		/// Kept for tracing; only stored by the constructors, never read in this class.
		/// </summary>
		protected internal com.lornetro.tracecli.ITracer pTracer;
		
		#region constructeurs
		///
		/// <summary> Constructeur les 3 infos de base post message</summary>
		/// <param name="aType">type
		/// CLornetroMessage.typInfo..typStop>
		/// <param name="aMessage">texte du message
		/// <param name="aTracer">le tracer
		/// 
		/// </param>
		public CLornetroMessage(com.lornetro.tracecli.ITracer aTracer, int aType, System.String aMessage):base(aType, aMessage)
		{
			pTracer = aTracer;
			pReplyAuto = false;
			// Computed while the base constructor has already set the type and text; an abort or
			// web-server message is marked as auto-replied and needs no user answer.
			pReplyAuto = isAbortMessage() || isWebServerMessage() ? true : false;
			return ;
		}
		
		/// <param name="aTracer">le tracer</param>
		/// <param name="aType">type du message</param>
		/// <param name="aText">texte du message</param>
		/// <param name="aTitle">titre</param>
		/// <param name="aBtn">btn par default</param>
		/// <param name="aSleep">timeout</param>
		/// <param name="aChx">no de choix</param>
		protected internal CLornetroMessage(com.lornetro.tracecli.ITracer aTracer, int aType, System.String aText, System.String aTitle, int aBtn, int aSleep, int aChx):this(aTracer, aType, aText)
		{
			// The chained constructor has already set the tracer and the auto-reply flag; only
			// title, default button, timeout and choice number are new here.
			pTracer = aTracer;
			pTitle = aTitle;
			pBtn = aBtn;
			pSleep = aSleep;
			pChx = aChx;
			return ;
		}
		
		/// <param name="aTracer">le tracer</param>
		/// <param name="aType">type du message</param>
		public CLornetroMessage(com.lornetro.tracecli.ITracer aTracer, int aType):this(aTracer, aType, "NOMESS")
		{
			return ;
		}
		#endregion
		
        #region Methods
        
		///
		/// <param name="aSeparator">le separator :@return: le titre + le separator + le
		/// message
		/// 
		/// </param>
		public virtual System.String getFullMess(char aSeparator)
		{
			// A null title is appended by the Java builder as the text "null".
			return new java.lang.StringBuilder().append(pTitle).append(aSeparator).append(getMess()).toString();
		}
		
		///
		/// <summary> calcule la longeur d'une section pour tostring</summary>
		/// <seealso cref="CMessage#getLengthOfDescr"></seealso>
		/// 
		public override int getLengthOfDescr()
		{
			// Reserves 64 extra characters for the default button, sleep and title entries this
			// class adds on top of the base description.
			return 64 + base.getLengthOfDescr();
		}
		
		///
		/// <seealso cref="IDescriber#addDescrInSB"></seealso>
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			// Default button and sleep are written before the base fields and the title after
			// them; the trace form keeps the same order.
			CStringFacilities.addInStringDescr(aSB, LABEL_DEFBTN, pBtn);
			CStringFacilities.addInStringDescr(aSB, LABEL_SLEEP, pSleep);
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, LABEL_TITLE, pTitle);
			return aSB;
		}
		
		/// <returns> le titre
		/// </returns>
		public virtual System.String getpTitle()
		{
			return pTitle;
		}
		
		///
		/// <seealso cref="ITraceDescriber#addDescrInTB"></seealso>
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABEL_DEFBTN, pBtn);
			aTB.appendDescr(LABEL_SLEEP, pSleep);
			base.addDescrInTB(aTB);
			// The title goes in as a one-element array, so a null title still produces an entry.
			aTB.appendDescr(LABEL_TITLE, new System.String[]{pTitle});
			return aTB;
		}
		
		/// <returns> the btn
		/// </returns>
		public virtual System.String getDefBtn()
		{
			// Button and sleep are returned as decimal text, for example 30 becomes "30".
			return System.Convert.ToString(pBtn);
		}

		
		/// <returns> le timeout sleep pour l'erreur
		/// </returns>
		public virtual System.String getUserMaxSleep()
		{
			return System.Convert.ToString(pSleep);
		}
		
		/// <returns> le titre</returns>
		public virtual System.String getTitle()
		{
			return pTitle;
		}
		
		///
		/// <param name="aSeparator">separateur pour reconstituer l'erreur (=<=' ' pour NORMAL ou ':') :@return: le
		/// titre + le separateur + le message
		/// 
		/// </param>
		public virtual System.String getFullMess(System.String aSeparator)
		{
			// With a null separator the title and text are joined directly, so title "T" and text
			// "M" give "TM".
			if (aSeparator != null)
				return new java.lang.StringBuilder().append(pTitle).append(aSeparator).append(getMess()).toString();
			else
				return new java.lang.StringBuilder().append(pTitle).append(getMess()).toString();
		}
		
		///
		/// <returns> le message d'erreur plus le titre
		/// </returns>
		public virtual System.String getFullMess()
		{
			// A single space is the default separator, so title "T" and text "M" give "T M".
			return getFullMess(' ');
		}
		
		/// <returns> chx
		/// 
		/// </returns>
		public virtual int getChx()
		{
			return pChx;
		}
		
		/// <returns> le pReplyAuto
		/// </returns>
		public virtual bool hasReplyAuto()
		{
			return pReplyAuto;
		}
		
		///
		/// <returns> vrai si erreur
		/// 
		/// </returns>
		public override bool isErrorMessage()
		{
			// Type codes here: 0 info, 1 warning, 2 question, 3 error, 4 stop.
			return isTyp(3);
		}
		///
		/// <returns> vrai si infto message
		/// 
		/// </returns>
		public virtual bool isInfoMessage()
		{
			return isTyp(0);
		}
		
		///
		/// <returns> vrai si stop
		/// </returns>
		public virtual bool isStopMessage()
		{
			return isTyp(4);
		}
		
		/// <returns> vrai si question
		/// 
		/// </returns>
		public virtual bool isQuestionMessage()
		{
			return isTyp(2);
		}
		
		/// <returns> vrai si warning msg
		/// 
		/// </returns>
		public virtual bool isWarningMessage()
		{
			return isTyp(1);
		}

		
		public override System.String toStringDescr()
		{
			// The builder is sized from getLengthOfDescr so the usual description fits without
			// growing.
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
		
		
		/// <summary>
		/// Lets the message be switched to auto-reply after construction; nothing here switches it
		/// back.
		/// </summary>
		internal virtual void  setReplyAuto()
		{
			pReplyAuto = true;
		}
		
		///
		/// <summary> Renvoie le type du message en chaine</summary>
		/// 
		public override System.String getTypeInString()
		{
			// A null result means the client mapping does not know this type, so the base class
			// name is used instead.
			System.String res = CLornetro.typeMessToString(getTyp());
			if (res != null)
				return res;
			
			// pas trouve, on renvoie le type super
			return base.getTypeInString();
		}
		
		public virtual void  setpTitle(System.String pTitle)
		{
			this.pTitle = pTitle;
		}
		#endregion
	}
}
