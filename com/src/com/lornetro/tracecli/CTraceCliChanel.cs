/*
 * Represents one named trace channel of a CTraceCli. It filters messages by level, formats them
 * into CTraceBuffer lines and hands them to getConns().writeMess, tagged with the channel id and a
 * verb character. openCanal and closeCanal send the 'O' and 'C' control messages and toggle the
 * opened flag. levelFilter requires that flag for every nonzero level, so leveled traces are
 * dropped until the channel is opened. Timer and buffer methods delegate to the owning CTraceCli,
 * and problems with the channel's own lines are reported to the CTraceCli local tracer.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;

namespace com.lornetro.tracecli
{
	public class CTraceCliChanel : java.lang.Object, ITracer
	{
		/// <summary>
		/// Ids accepted by getInfo and getInfos: 1 is the name, 2 the level and 3 the opened state.
		/// </summary>
		public const int INFO_ID = 1;

		public const int INFO_LEVEL = 2;

		public const int INFO_OPEN = 3;

		private CTraceCli pTraceCli = null;

		private string pCanalName = null;

		/// <summary>
		/// Set from this object's hashCode in the constructor and sent as the channel id with every
		/// message.
		/// </summary>
		private int pCanalID = 0;

		private bool pOpened = false;

		/// <summary>
		/// Highest level that levelFilter lets through; it starts at 9, and setLevel only changes
		/// it to a value from 1 to 10.
		/// </summary>
		private int pLevel = 9;

		private string pViewer = null;

		/// <summary>
		/// Local tracer of the CTraceCli, used by sendMess to report a line that contains a
		/// newline.
		/// </summary>
		private ITracer pTracer = null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceCliChanel(CTraceCli aTraceCli, string aCanalName, int aLevel, string aViewer, int aBufferSize)
		{
			this.pTraceCli = aTraceCli;
			// aTraceCli is dereferenced here, so it must not be null.
			this.pTracer = aTraceCli.getLocalTracer();
			this.pCanalName = aCanalName;
			// An aLevel outside 1..10 is ignored by setLevel, which leaves the default of 9.
			this.setLevel(aLevel);
			this.pViewer = aViewer;
			this.pCanalID = java.lang.Object.instancehelper_hashCode(this);
		}

		/// <summary>
		/// Short form that uses viewer "VIEW" and buffer size 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceCliChanel(CTraceCli aTraceCli, string aCanalName, int aLevel) : this(aTraceCli, aCanalName, aLevel, "VIEW", 0)
		{
		}

		/// <summary>
		/// Joins the name and suffix with '_', so ("MAIN", 2) gives "MAIN_2"; getCanalPrefixName
		/// cuts such a name back at its first '_'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string buildCanalName(string aCanalName, int aSuffix)
		{
			return new java.lang.StringBuilder(aCanalName).append('_').append(aSuffix).toString();
		}

		public virtual int getCanalId()
		{
			return this.pCanalID;
		}

		public virtual bool hasTraceCli()
		{
			return true;
		}

		public virtual CTraceCli getTraceCli()
		{
			return this.pTraceCli;
		}

		public virtual bool isOpened()
		{
			return this.pOpened;
		}

		/// <summary>
		/// The isTrace...On checks map to fixed levels: buffer 10, calls 1, debug 9, parameters 5.
		/// With the default level 9, every check except the buffer check passes once the channel is
		/// opened.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceBufferOn()
		{
			return this.levelFilter(10);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceCallsOn()
		{
			return this.levelFilter(1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceDebugOn()
		{
			return this.levelFilter(9);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isTraceParametersOn()
		{
			return this.levelFilter(5);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string isOpenedInString()
		{
			return java.lang.String.valueOf(this.pOpened);
		}

		public virtual int getLevel()
		{
			return this.pLevel;
		}

		/// <summary>
		/// Returns one getInfo result per id, in the same order; a null array gives an empty array,
		/// and unknown ids give null entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string[] getInfos(int[] aInfoIds)
		{
			int count = 0;
			if (aInfoIds != null)
			{
				count = aInfoIds.Length;
			}
			string[] infos = new string[count];
			for (int i = 0; i < count; i++)
			{
				infos[i] = this.getInfo(aInfoIds[i]);
			}
			return infos;
		}

		public virtual string getLevelInString()
		{
			return java.lang.String.valueOf(this.pLevel);
		}

		/// <summary>
		/// Out-of-range values are ignored without error, so the previous level stays.
		/// </summary>
		public virtual void setLevel(int aLevel)
		{
			if (aLevel >= 1 && aLevel <= 10)
			{
				this.pLevel = aLevel;
			}
		}

		/// <summary>
		/// Sends with verb 'B' instead of 'L' and a null object, and only when levelFilter passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual void addTrame(int aLevel, string aString)
		{
			if (this.levelFilter(aLevel))
			{
				this.sendMessSecure(this.pCanalID, aLevel, 'B', null, new CTraceBuffer(aString));
			}
		}

		/// <summary>
		/// Leveled overload that is dropped unless levelFilter passes; with the level at 5, for
		/// example, a call at level 9 sends nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, int aLevel, string aS)
		{
			if (this.levelFilter(aLevel))
			{
				this.sendMessSecure(this.pCanalID, aLevel, 'L', aObj, new CTraceBuffer(aS));
			}
		}

		/// <summary>
		/// The overloads without a level skip levelFilter and send at level 0, so they are written
		/// even while the channel is not opened.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(string aS)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', null, new CTraceBuffer(aS));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, string aS)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', aObj, new CTraceBuffer(aS));
		}

		/// <summary>
		/// The exception overloads build their text with traceFormatException, which puts the
		/// message before an ERROR marker and the throwable description.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, string aS, System.Exception e)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', aObj, this.traceFormatException(aS, e));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, System.Exception e)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', aObj, this.traceFormatException(null, e));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, java.lang.StringBuilder aSB, System.Exception e)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', aObj, this.traceFormatException(aSB.toString(), e));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, CTraceBuffer aTB, System.Exception e)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', aObj, this.traceFormatException(aTB.toString(), e));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, java.lang.StringBuilder aSB)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', aObj, new CTraceBuffer(aSB.toString()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(java.lang.StringBuilder aSB)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', null, new CTraceBuffer(aSB.toString()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(CTraceBuffer aST)
		{
			this.sendMessSecure(this.pCanalID, 0, 'L', null, aST);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, int aLevel, java.lang.StringBuilder aSB)
		{
			if (this.levelFilter(aLevel))
			{
				this.sendMessSecure(this.pCanalID, aLevel, 'L', aObj, new CTraceBuffer(aSB.toString()));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trace(object aObj, int aLevel, CTraceBuffer aST)
		{
			if (this.levelFilter(aLevel))
			{
				this.sendMessSecure(this.pCanalID, aLevel, 'L', aObj, aST);
			}
		}

		/// <summary>
		/// Level 0 always passes; any other level needs an opened channel and a value not above
		/// pLevel, so with pLevel 9 a level of 9 passes and 10 is rejected.
		/// </summary>
		public virtual bool levelFilter(int aLevel)
		{
			return (this.pOpened && aLevel <= this.pLevel) || aLevel == 0;
		}

		/// <summary>
		/// Every trace overload ends here: the line goes through replaceSpecialTraceChars before it
		/// reaches writeMess, together with the caller's object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sendMessSecure(int aCanalId, int aLevel, char aVerbe, object aObj, CTraceBuffer aLine)
		{
			this.pTraceCli.getConns().writeMess(aCanalId, aLevel, aVerbe, aObj, aLine.replaceSpecialTraceChars());
		}

		/// <summary>
		/// Only openCanal and closeCanal call this, and the line skips replaceSpecialTraceChars. A
		/// '\n' in the line is reported to the local tracer as WRITE_ERROR, with the local trace
		/// file switched on around the report, and the line is then written anyway with a null
		/// object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sendMess(int aCanalId, int aLevel, char aVerbe, CTraceBuffer aLine)
		{
			int newlinePos = aLine.indexOf('\n');
			if (newlinePos > -1)
			{
				this.pTraceCli.setLocalTraceFileOn();
				CTraceBuffer cTraceBuffer = this.pTraceCli.popTraceBuffer();
				cTraceBuffer.appendMethodName("sendMess");
				cTraceBuffer.appendDescr("WRITE_ERROR", new java.lang.Exception(new java.lang.StringBuilder().append("Line with '\\n' at index=[").append(newlinePos).append(']').toString()));
				this.pTracer.trace(this, 0, cTraceBuffer);
				this.pTraceCli.setLocalTraceFileOff();
			}
			this.pTraceCli.getConns().writeMess(aCanalId, aLevel, aVerbe, null, aLine);
		}

		public virtual string getCanalName()
		{
			return this.pCanalName;
		}

		/// <summary>
		/// 95 is the character code of '_', so "MAIN_2" gives "MAIN", and a name without '_' comes
		/// back whole.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getCanalPrefixName()
		{
			int underscorePos = java.lang.String.instancehelper_indexOf(this.pCanalName, 95);
			if (underscorePos > -1)
			{
				return java.lang.String.instancehelper_substring(this.pCanalName, 0, underscorePos);
			}
			return this.pCanalName;
		}

		/// <summary>
		/// Does nothing unless the channel is opened. It sends verb 'C' at level 1 with payload
		/// "id|n", where n is getNbChanels() minus 1, and clears the opened flag only after the
		/// send.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void closeCanal()
		{
			if (this.pOpened)
			{
				CTraceBuffer cTraceBuffer = new CTraceBuffer(128);
				cTraceBuffer.append(this.pCanalID);
				cTraceBuffer.append('|');
				cTraceBuffer.append(this.pTraceCli.getNbChanels() - 1);
				this.sendMess(this.pCanalID, 1, 'C', cTraceBuffer);
				this.pOpened = false;
			}
		}

		/// <summary>
		/// Needs an opened connection on the CTraceCli and a closed channel. It sends verb 'O' at
		/// level 1 with "client|name|id|viewer|nbChanels", then marks the channel opened, so a
		/// second call sends nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void openCanal()
		{
			if (this.pTraceCli.hasConnOpened() && !this.pOpened)
			{
				CTraceBuffer cTraceBuffer = new CTraceBuffer(128);
				cTraceBuffer.append(this.pTraceCli.getClientName());
				cTraceBuffer.append('|').append(this.pCanalName);
				cTraceBuffer.append('|').append(this.pCanalID);
				cTraceBuffer.append('|').append(this.pViewer);
				cTraceBuffer.append('|').append(this.pTraceCli.getNbChanels());
				this.sendMess(this.pCanalID, 1, 'O', cTraceBuffer);
				this.setOpened(true);
			}
		}

		private void setOpened(bool aOpened)
		{
			this.pOpened = aOpened;
		}

		/// <summary>
		/// aKind selects the layout that CTraceCli.addInfoInLine uses: toStringDescr passes 1 and
		/// toHtml passes 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual java.lang.StringBuilder addInfos(java.lang.StringBuilder aText, int aKind)
		{
			CTraceCli.addInfoInLine(aText, aKind, "name", this.pCanalName);
			CTraceCli.addInfoInLine(aText, aKind, "level", java.lang.String.valueOf(this.pLevel));
			CTraceCli.addInfoInLine(aText, aKind, "opened", java.lang.String.valueOf(this.pOpened));
			return aText;
		}

		/// <summary>
		/// Unknown ids, 0 among them, return null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getInfo(int aInfoId)
		{
			switch (aInfoId)
			{
			case 1:
				return this.pCanalName;
			case 2:
				return java.lang.String.valueOf(this.pLevel);
			case 3:
				return java.lang.String.valueOf(this.pOpened);
			default:
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return this.toStringDescr();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			return this.addInfos(new java.lang.StringBuilder(256), 1).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string toHtml()
		{
			return this.addInfos(new java.lang.StringBuilder(256), 2).toString();
		}

		/// <summary>
		/// When aString is null, only the ERROR line and the throwable description are written;
		/// ("load", e) gives "load\nERROR\n" followed by the description.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CTraceBuffer traceFormatException(string aString, System.Exception e)
		{
			CTraceBuffer cTraceBuffer = new CTraceBuffer(1024);
			if (aString != null)
			{
				cTraceBuffer.append(aString).append('\n');
			}
			cTraceBuffer.append("ERROR\n");
			cTraceBuffer.appendThrowableDescr(e);
			return cTraceBuffer;
		}

		/// <summary>
		/// Applies the same rule as levelFilter.
		/// </summary>
		public virtual bool traceLevelFilter(int aLevel)
		{
			return (this.pOpened && aLevel <= this.pLevel) || aLevel == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool traceModuleFilter(string aModuleName)
		{
			return this.pTraceCli.traceModuleFilter(aModuleName);
		}

		/// <summary>
		/// The timer and buffer methods forward to the owning CTraceCli, so their results depend on
		/// it and not on this channel's state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double startTimer()
		{
			return this.pTraceCli.startTimer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double stopTimer()
		{
			return this.pTraceCli.stopTimer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getDuration()
		{
			return this.pTraceCli.getDuration();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer popTraceBuffer()
		{
			return this.pTraceCli.popTraceBuffer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void pushTraceBuffer(CTraceBuffer aTraceBuffer)
		{
			this.pTraceCli.pushTraceBuffer(aTraceBuffer);
		}
	}
}
