/*
 * Wraps a log file found on disk and remembers its last-modified time at the moment of wrapping.
 * isSameWhenFound can later tell whether the file has changed since. The two describer methods
 * report the absolute path and the current last-modified time, with the time formatted by
 * CStringFacilities.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

using ikvm.@internal;

namespace com.lornetro.util.logging
{
	[Serializable, Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CActivityFileText : CXFileText, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		private const string LABEL_LASTMOD = "LastModified";
		private const string LABEL_PATH = "Path";
		private const long serialVersionUID = -1882311684643515716L;
		// Last-modified time read once in the constructor and compared on each isSameWhenFound
		// call.
		private long pTimeWhenFound;

		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			106,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CActivityFileText(CXFile aFile) : base(aFile)
		{
			// Taken from the wrapped file argument, not re-read from this instance.
			this.pTimeWhenFound = aFile.lastModified();
		}

		[LineNumberTable(63)]
		public virtual int getLengthOfDescr()
		{
			return 128;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			114,
			119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Path", this.getAbsolutePath());
			CStringFacilities.addInStringDescr(aSB, "LastModified", CStringFacilities.timeToStringAAAAMMJJHHMMSS(this.lastModified()));
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			124,
			127,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("Path", new string[]
			{
				this.getAbsolutePath()
			});
			aTB.appendDescr("LastModified", new string[]
			{
				CStringFacilities.timeToStringAAAAMMJJHHMMSS(this.lastModified())
			});
			return aTB;
		}

		[LineNumberTable(71)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSameWhenFound()
		{
			// False as soon as the file's last-modified time differs from the recorded one, for
			// example after the handler writes to it again.
			return this.lastModified() == this.pTimeWhenFound;
		}

		[LineNumberTable(80), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}

		[HideFromJava]
		protected CActivityFileText(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
