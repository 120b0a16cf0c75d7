/*
 * Base class for scripting errors, holding the main source module, the action being performed, and
 * a line number that stays -1 unless the line-number constructor sets it. getExcepCtx combines
 * these with the source found at that line to build a context object for reporting.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.scripting;
using IKVM.Attributes;

namespace com.lornetro.scripting
{
	[Serializable]
	public class CXJsException : global::java.lang.Exception
	{
		[LineNumberTable(new byte[] { 159, 132, 66, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getMessage()
		{
			string message = base.getMessage();
			// Never returns null, so subclasses can lowercase or compare the message without a
			// check.
			return (message != null) ? message : "No error message";
		}

		[HideFromJava]
		protected CXJsException(SerializationInfo info, StreamingContext context) : base(info, context)
		
		{
			
		}

		/// <summary>
		/// Takes its message from aExcep and keeps aExcep as the cause; the line number is set
		/// after the shared constructor has set it to -1.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 137, 98, 114, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsException(CXJsSourceMain aMainSrc, global::System.Exception aExcep, string aAction, int aLineNum) : this(aMainSrc, global::java.lang.Throwable.instancehelper_getMessage(aExcep), aExcep, aAction)
		{
			
			this.pLineNumber = aLineNum;
		}

		[LineNumberTable(new byte[] { 159, 127, 130, 126 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXJsScriptExcepCtx getExcepCtx()
		{
			// Without a main source no lookup is done, and a null localization is passed to the
			// context.
			CXJsSource.CXJsSourceLocalization cxjsSourceLocalization = (this.pMainSrc != null) ? this.pMainSrc.findSource(this.getLineNumber()) : null;
			CXJsScriptExcepCtx.ensureClassInit();
			return new CXJsScriptExcepCtx(this, this.pMainSrc, cxjsSourceLocalization);
		}

		[LineNumberTable(47)]
		public virtual CXJsSourceMain getModuleMain()
		{
			return this.pMainSrc;
		}

		[LineNumberTable(52)]
		public virtual string getAction()
		{
			return this.pAction;
		}

		[LineNumberTable(57)]
		public virtual int getLineNumber()
		{
			return this.pLineNumber;
		}

		[LineNumberTable(new byte[] { 159, 136, 162, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsException(CXJsSourceMain aMainSrc, string aMessage, string aAction) : this(aMainSrc, aMessage, null, aAction)
		{
			
		}

		[LineNumberTable(new byte[] { 159, 134, 66, 235, 46, 232, 83, 104, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsException(CXJsSourceMain aMainSrc, string aMessage, global::System.Exception aExcep, string aAction) : base(aMessage, aExcep)
		{
			
			this.pLineNumber = -1;
			this.pMainSrc = aMainSrc;
			this.pAction = aAction;
		}

		private const long serialVersionUID = 1L;

		private CXJsSourceMain pMainSrc;

		private string pAction;

		private int pLineNumber;
	}
}
