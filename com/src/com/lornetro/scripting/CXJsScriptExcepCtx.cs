/*
 * Holds a script failure together with its main source and the location where it occurred, and
 * formats them into a readable report. Getters tolerate a missing main source or location by
 * returning null, -1 or "Unknown". descrToBuilder writes a header naming the script and language,
 * then the message, the action, an excerpt of the source around the failing line when known, and
 * the messages of the cause chain.
 */
using com.lornetro.util;
using java.lang;

namespace com.lornetro.scripting
{
	public class CXJsScriptExcepCtx : CXDescrUtil
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureClassInit()
		{
		}

		private CXJsSource.CXJsSourceLocalization pWhere;

		private CXJsSourceMain pSrcMain;

		private CXJsException pExcep;

		public CXJsScriptExcepCtx(CXJsException aExcep, CXJsSourceMain aSrcMain, CXJsSource.CXJsSourceLocalization aWhere)
		{
			this.pWhere = aWhere;
			this.pSrcMain = aSrcMain;
			this.pExcep = aExcep;
		}

		public virtual CXJsException geExcep()
		{
			return this.pExcep;
		}

		public virtual CXJsSource getWhereSrc()
		{
			return this.pWhere == null ? null : this.pWhere.getSrc();
		}

		public virtual int getWhereLineNum()
		{
			return this.pWhere == null ? -1 : this.pWhere.getSourceLineNum();
		}

		public virtual string getWhereSourceName()
		{
			return this.pWhere == null ? "Unknown" : this.pWhere.getSourceName();
		}

		public virtual CXJsSourceMain getMainSource()
		{
			return this.pSrcMain;
		}

		public virtual string getMainSourceName()
		{
			return this.pSrcMain == null ? "Unknown" : this.pSrcMain.getSourceName();
		}

		public virtual string getLanguage()
		{
			return this.pSrcMain == null ? "Unknown" : this.pSrcMain.getLanguage();
		}

		public override StringBuilder descrToBuilder(StringBuilder aSB)
		{
			aSB = base.descrToBuilder(aSB);
			CXDescrUtil.descrAddLine(aSB, "Error running script - Name[" + this.getMainSourceName() + "] - Language[" + this.getLanguage() + "]");
			StringBuilder builder = new StringBuilder(1024);
			string message = this.pExcep.getMessage();
			CXDescrUtil.descrAddLine(builder, "Message", message);
			CXDescrUtil.descrAddLine(builder, "Action", this.pExcep.getAction());
			// The code excerpt is added only when the location carries a source.
			if (this.getWhereSrc() != null)
			{
				CXDescrUtil.descrAddLine(builder, "Error occured line[" + this.getWhereLineNum() + "] in " + this.getWhereSourceName() + " module");
				CXDescrUtil.descrAddLine(builder, "Code :");
				CXDescrUtil.descrAddIndent(builder, this.getWhereSrc().getText(this.getWhereLineNum(), 4, "--> "));
			}
			if (Throwable.instancehelper_getCause(this.pExcep) != null)
			{
				System.Exception cause = Throwable.instancehelper_getCause(this.pExcep);
				// Walks the cause chain until it ends or comes back to the top exception. A cause
				// message is skipped when it already contains the top message, so top "bad input"
				// with cause "bad input at x" adds nothing; when the top message is null, every
				// non-null cause message is listed.
				while (!(cause == null || (object)cause == (object)this.pExcep))
				{
					if (Throwable.instancehelper_getMessage(cause) != null && (message == null || java.lang.String.instancehelper_indexOf(Throwable.instancehelper_getMessage(cause), message) == -1))
					{
						CXDescrUtil.descrAddLine(builder, "Cause", Throwable.instancehelper_getMessage(cause));
					}
					cause = Throwable.instancehelper_getCause(cause);
				}
			}
			// The collected detail lines are indented under the header line.
			CXDescrUtil.descrAddIndent(aSB, builder);
			return aSB;
		}
	}
}
