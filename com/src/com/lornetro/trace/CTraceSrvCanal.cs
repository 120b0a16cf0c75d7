/*
 * Represents one named trace channel on the server. The constructor looks up the channel's
 * configuration using the part of its name before the first underscore. Depending on that
 * configuration, it fills pMergers with a view merger, a file merger, both, or none. Each incoming
 * line goes through addLine or addText into doAddLine, which parses the level and time, adds the
 * text length to a running size and passes the line to every merger in pMergers. Through
 * pLastCall, each line carries the milliseconds since the previous line. close frees the channel's
 * colour and hands each merger back to the server main.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using com.lornetro.tracecli;

namespace com.lornetro.trace
{
	public class CTraceSrvCanal : java.lang.Object
	{
		public virtual void setColor(int aColor)
		{
			pColor = aColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getPrefixName()
		{
			// Only the first underscore counts, so "SQL_main_2" gives "SQL". A name without an
			// underscore is returned whole.
			int underscorePos = pCanalName.IndexOf('_');
			string result;
			if (underscorePos > -1)
			{
				result = pCanalName.Substring(0, underscorePos);
			}
			else
			{
				result = pCanalName;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Name, id, filter level and memo flag are always passed in this order, so a format
			// set through setStringFormat fills its slots in this order.
			CPrintfFormat cPrintfFormat = new CPrintfFormat(this.pStringFormat);
			object[] args = new object[]
			{
				this.pCanalName,
				java.lang.String.valueOf(this.pCanalId),
				java.lang.String.valueOf(this.pLevel),
				java.lang.String.valueOf(this.pMemoTrame)
			};
			return cPrintfFormat.sprintf(args);
		}

		/// <summary>
		/// Reads use the same instance lock as addTraceSize.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private long getTraceSize()
		{
			return this.pTraceSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void doAddLine(string aLevel, string aTime, string aText, int aNbLine)
		{
			// The size counts only the characters of the text, not the level or time strings.
			this.addTraceSize(aText.Length);
			// An unparsable level becomes 9 and an unparsable time becomes 0. A time of 0 makes
			// the delta negative and resets pLastCall to 0. For example, a previous time of 5000
			// followed by a bad time gives -5000, and a next line at 6000 then gets 6000.
			int level = this.level2int(aLevel);
			long millis = this.time2long(aTime);
			long delta = this.getDeltaTime(millis);

			var enumVectorMergers = this.pMergers.elements();
			while (enumVectorMergers.hasMoreElements())
			{
				var merger = (CTraceMerger)enumVectorMergers.nextElement();
				// The delta is computed once per line, so every merger receives the same interval.
				merger.addLine(this.pCanalName, level, millis, delta, aText, this.pColor, aNbLine);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void addTraceSize(long aSize)
		{
			this.pTraceSize += aSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int level2int(string aLevel)
		{
			// Falls back to 9, the value the constructor also gives pLevel, when the level text is
			// not an integer.
			try
			{
				return Integer.parseInt(aLevel);
			}
			catch (NumberFormatException)
			{
				return 9;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private long time2long(string aTraceTime)
		{
			try
			{
				return java.lang.Long.parseLong(aTraceTime);
			}
			catch (NumberFormatException)
			{
				return 0L;
			}
		}

		/// <summary>
		/// Each call moves pLastCall forward, so it must run exactly once per line. For example,
		/// with pLastCall at 1000, a line at 1250 returns 250 and a next line at 1300 returns 50.
		/// </summary>
		private long getDeltaTime(long aTraceTime)
		{
			long result = aTraceTime - this.pLastCall;
			this.pLastCall = aTraceTime;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceSrvCanal(CTraceSrvMain aServerMain, string aClientName, string aNameSuffix, string aName, int aCanalId, string aMergerKind)
		{
			this.pLastCall = 0L;
			this.pMergers = new Vector();
			this.pLevel = 9;
			this.pColor = 0;
			this.pTraceSize = 0L;
			this.pMemoTrame = false;
			this.pStringFormat = "Name=[%s] Id=[%s] Filter level=[%s] Record segments=[%s]";
			this.pServerMain = aServerMain;
			this.pTracer = aServerMain.getTracer();
			this.pCanalName = aName;
			this.pCanalId = aCanalId;
			// This overwrites the 0 set above, so the first line's delta is measured from channel
			// creation.
			this.pLastCall = java.lang.System.currentTimeMillis();
			// The colour taken here is given back by close through freeColor.
			this.setColor(CTraceUtil.assignColor(this));
			CTraceBuffer cTraceBuffer = new CTraceBuffer(128);
			cTraceBuffer.appendConstructorName();
			cTraceBuffer.appendDescr("ClientName", new string[]
			{
				aClientName
			});
			cTraceBuffer.appendDescr("Suffix", new string[]
			{
				aNameSuffix
			});
			cTraceBuffer.appendDescr("CanalName", new string[]
			{
				this.pCanalName
			});
			cTraceBuffer.appendDescr("CanalId", this.pCanalId);
			cTraceBuffer.appendDescr("MergerKind", new string[]
			{
				aMergerKind
			});
			this.pTracer.trace(this, 1, cTraceBuffer);
			this.pServerMain.printLn(this.pServerMain, 1, cTraceBuffer.toString());
			CTraceConfig traceConfig = aServerMain.getTraceConfig();
			// A null result means the prefix has no configuration, and the channel then gets only
			// a view merger.
			CTraceConfigChanel traceConfigChanel = traceConfig.getTraceConfigChanel(this.getPrefixName());
			if (traceConfigChanel != null)
			{
				// A hidden channel gets no view, and a file merger is added only when the client
				// name has a file id. A hidden channel without a file id therefore has no mergers:
				// its lines still add to the size but reach no merger.
				if (!traceConfigChanel.getHidden())
				{
					this.pMergers.addElement(this.pServerMain.openMergerView("VIEW", traceConfig));
				}
				if (traceConfigChanel.hasFileId(aClientName))
				{
					CTraceMergerFile cTraceMergerFile = this.pServerMain.openMergerFile(traceConfigChanel.getFileId(aClientName), aNameSuffix, traceConfig);
					this.pMergers.addElement(cTraceMergerFile);
					CTraceBuffer fileTraceBuffer = new CTraceBuffer(128);
					fileTraceBuffer.appendConstructorName();
					fileTraceBuffer.appendDescr("NewMergerFile", new string[]
					{
						cTraceMergerFile.toStringDescr()
					});
					this.pServerMain.printLn(this.pServerMain, 1, fileTraceBuffer);
				}
				// Only a found configuration can set pMemoTrame; otherwise it stays false.
				this.pMemoTrame = traceConfigChanel.getMemoTrame();
			}
			else
			{
				this.pMergers.addElement(this.pServerMain.openMergerView("VIEW", traceConfig));
			}
			this.pTracer.trace(this, 1, traceConfig.toString());
			this.pTracer.trace(this, 1, this.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			// The colour is freed and then reset to 0, the same value the constructor starts from.
			CTraceUtil.freeColor(this);
			this.setColor(0);

			var enumVectorMergers = this.pMergers.elements();
			while (enumVectorMergers.hasMoreElements())
			{
				var merger = (CTraceMerger)enumVectorMergers.nextElement();
				// Each merger is closed through the server main rather than by the channel itself.
				// pMergers is not emptied here.
				this.pServerMain.closeMerger(merger);
			}
		}

		public virtual string getName()
		{
			return this.pCanalName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toTreeInfos()
		{
			return this.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStringFormat(string aStringFormat)
		{
			// A null or empty format restores the default.
			if (aStringFormat != null && aStringFormat.Length > 0)
			{
				this.pStringFormat = aStringFormat;
			}
			else
			{
				this.pStringFormat = "Name=[%s] Id=[%s] Filter level=[%s] Record segments=[%s]";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			StringBuilder stringBuilder = new StringBuilder(512);
			stringBuilder.append(" name:[").append(this.pCanalName).append(']');
			stringBuilder.append(" Id:[").append(this.pCanalId).append(']');
			stringBuilder.append(" MemoTrame:[").append(this.pMemoTrame).append(']');
			stringBuilder.append(" Color:[").append(this.pColor).append(']');
			stringBuilder.append(" size:[").append(this.getTraceSize()).append(']');
			stringBuilder.append(" MERGERS:");

			var enumVectorMergers = this.pMergers.elements();
			while (enumVectorMergers.hasMoreElements())
			{
				var merger = (CTraceMerger)enumVectorMergers.nextElement();
				stringBuilder.append("\n - ").append(merger.ToString());
			}

			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addLine(string aLevel, string aTime, string aText)
		{
			// addLine passes 1 and addText passes 0 as the line count given to each merger;
			// otherwise the two methods are identical.
			this.doAddLine(aLevel, aTime, aText, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addText(string aLevel, string aTime, string aText)
		{
			this.doAddLine(aLevel, aTime, aText, 0);
		}

		public virtual void flush()
		{
		}

		private const string STRING_FORMAT = "Name=[%s] Id=[%s] Filter level=[%s] Record segments=[%s]";

		private CTraceSrvMain pServerMain;

		private com.lornetro.tracecli.ITracer pTracer;

		private string pCanalName;

		private int pCanalId;

		private long pLastCall;

		private Vector pMergers;

		private int pLevel;

		private int pColor;

		private long pTraceSize;

		private bool pMemoTrame;

		private string pStringFormat;
	}
}
