/*
 * Stores one channel's trace settings, which arrive as text through the setters and are read back
 * through typed getters. Setters convert their input: the level is parsed as an integer, each flag
 * is compared with "yes", and client-to-file pairs go into a CFiles table that getFileId and
 * hasFileId query. The constructor sets every default (level 9, all flags false, an empty file
 * table), so any setter that is never called leaves its default in place. ToString joins the base
 * description with these values.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.trace
{
	/// <summary>
	/// Per-channel trace settings: level, display options and the file chosen for each client name.
	/// </summary>
	[Signature("Lcom/lornetro/trace/CTraceConfigElement;Lcom/lornetro/tracecli/ITraceConfigChanel;")]
	[SourceFile("CTraceConfigChanel.java")]
	public class CTraceConfigChanel : CTraceConfigElement
	{
		/// <summary>
		/// Maps client names to file ids; it is created in the constructor, so the file methods
		/// never find it null.
		/// </summary>
		private CFiles pFiles;

		/// <summary>
		/// The yes/no flags below are true only for the exact lowercase text "yes"; null or any
		/// other text gives false.
		/// </summary>
		private bool pFlagMemoTrame;

		private bool pHidden;

		private int pLevel;

		private bool pViewDeltaTime;

		private bool pViewLevel;

		private bool pViewObj;

		[LineNumberTable(new byte[]
		{
			159, 77, 98, 103, 110, 127, 3, 115, 127, 3,
			127, 3, 127, 3, 127, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(base.ToString());
			stringBuilder.append("Hidden=[").append(this.pHidden).append("],");
			// The client-to-file pairs are described by CFiles itself and appear between Hidden
			// and Level.
			stringBuilder.append(this.pFiles.toStringDescr());
			stringBuilder.append("Level=[").append(this.pLevel).append("],");
			stringBuilder.append("ViewObj=[").append(this.pViewObj).append("],");
			stringBuilder.append("ViewLevel=[").append(this.pViewLevel).append("],");
			stringBuilder.append("ViewDeltaTime=[").append(this.pViewDeltaTime).append("],");
			return stringBuilder.ToString();
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 130, 235, 54, 108, 104, 104, 105, 104,
			104, 232, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceConfigChanel(string aId, string aComment) : base(aId, aComment)
		{
			this.pFlagMemoTrame = false;
			this.pHidden = false;
			// Level 9 applies when the configuration gives no valid level.
			this.pLevel = 9;
			this.pViewDeltaTime = false;
			this.pViewLevel = false;
			this.pViewObj = false;
			// Created last but before any setter can run, since setters are only reachable once
			// the object exists.
			this.pFiles = new CFiles();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(179)]
		public virtual string getFileId(string aClientName)
		{
			// Reads from the same CFiles table that setFileId fills; hasFileId asks the same table
			// whether a client has an entry.
			return this.pFiles.getFileIdForClient(aClientName);
		}

		[LineNumberTable(184)]
		public virtual bool getHidden()
		{
			return this.pHidden;
		}

		[LineNumberTable(189)]
		public virtual int getLevel()
		{
			return this.pLevel;
		}

		[LineNumberTable(194)]
		public virtual bool getMemoTrame()
		{
			return this.pFlagMemoTrame;
		}

		[LineNumberTable(199)]
		public virtual bool getViewDeltaTime()
		{
			return this.pViewDeltaTime;
		}

		[LineNumberTable(204)]
		public virtual bool getViewLevel()
		{
			return this.pViewLevel;
		}

		[LineNumberTable(209)]
		public virtual bool getViewObj()
		{
			return this.pViewObj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(214)]
		public virtual bool hasFileId(string aClientName)
		{
			return this.pFiles.hasFileIdForClient(aClientName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 88, 162, 112
		})]
		public virtual void setFileId(string aClientName, string aFileId)
		{
			// Stores the pair for later getFileId and hasFileId lookups; what a repeated client
			// name does is decided by CFiles.
			this.pFiles.add(aClientName, aFileId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 86, 66, 114
		})]
		public virtual void setHidden(string aHidden)
		{
			// Case-sensitive match; "Yes" is taken as false.
			this.pHidden = String.instancehelper_equals(aHidden, "yes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 85, 130, 191, 5, 35, 130
		})]
		public virtual void setLevel(string aLevel)
		{
			try
			{
				// Text that is not a number leaves the previous level, 9 by default, unchanged.
				this.pLevel = Integer.parseInt(aLevel);
			}
			catch (System.Exception ex)
			{
				// Java exceptions, such as the NumberFormatException thrown for null or bad text,
				// are dropped here; for example "07" sets 7, while " 7" with a leading space fails
				// and is ignored.
				Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					// Exceptions that do not map to a Java exception are not swallowed and reach
					// the caller.
					throw;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 83, 130, 114
		})]
		public virtual void setMemoTrame(string aFlagMemoTrame)
		{
			// Same exact "yes" rule as the other flags, so a null value, such as one for a missing
			// setting, gives false.
			this.pFlagMemoTrame = String.instancehelper_equals(aFlagMemoTrame, "yes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 82, 162, 114
		})]
		public virtual void setViewDeltaTime(string aViewDeltaTime)
		{
			this.pViewDeltaTime = String.instancehelper_equals(aViewDeltaTime, "yes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 80, 66, 114
		})]
		public virtual void setViewLevel(string aViewLevel)
		{
			this.pViewLevel = String.instancehelper_equals(aViewLevel, "yes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 79, 98, 114
		})]
		public virtual void setViewObj(string aViewObj)
		{
			this.pViewObj = String.instancehelper_equals(aViewObj, "yes");
		}
	}
}
