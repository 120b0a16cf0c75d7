/*
 * Represents one delivery in a history store as a DOM element whose root tag is "delivry". The
 * element comes either from a target directory or from a delivery file, and init then copies its
 * buildnum, date, patch, id and num attributes into fields. The patch object, parsed from the
 * patch attribute, supplies id, num, version and tag values wherever the element lacks them.
 * validSchema removes unknown children and empties content. load then scans the target directory,
 * attaches each non-delivery file as a work under content and records it in the work map.
 * getElmtToStore fills in missing attributes and makes sure the child elements exist before the
 * element is stored.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.w3c.dom;

namespace evtarix.x3.history
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CHistoryDelivery : CHistoryElement, IDescriber, ITraceDescriber
	{
		// Allowed child tag names, returned by getSubtags.
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static string[] WSUBTAGS;

		[LineNumberTable(56)]
		static CHistoryDelivery()
		{
			CHistoryDelivery.WSUBTAGS = new string[] { TAG_DESCRIPTION, TAG_DELTABUILDS, TAG_DESCRIPTION, TAG_CONTENT };
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 98, 108, 109, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CHistoryDelivery(ITracer aTracer, CXFileDir aTargetDir, Element aElmt) : base(aTracer, aTargetDir, aElmt)
		{
			// The work map is created before init so that addWork and load can use it on every
			// constructed delivery.
			this.pWorkMap = new CHistoryWorkMap(aTracer);
			this.init(this.getElmt());
		}

		// Checks that the root is named "delivry", then walks the child elements. Each child that
		// is not a subtag is removed, and a kept content element is stripped of its children.
		// Returns the number of removed children, which is also kept in pNbRemovedNodes.
		[LineNumberTable(new byte[]
		{
			159, 0, 162, 162, 114, 115, 28, 136, 119, 135,
			175, 150, 200, 103, 132, 110, 136, 105, 244, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int validSchema()
		{
			Element elmt = this.getElmt();
			if (!elmt.getNodeName().Equals("delivry"))
			{
				CHistoryObject.throwErr("The NodeName of the [%s] doe'nt match with the class [%s].", new object[]
				{
					elmt.getNodeName(), this.GetType().Name
				});
			}
			// The counter is reset so that a repeated call counts only the current pass.
			this.pNbRemovedNodes = 0;
			Element element = CXDomUtils.getFirstChildElmt(elmt);
			while (element != null)
			{
				Element toRemove = isSubTag(element) ? null : element;
				if (toRemove == null && element.getNodeName().Equals("content"))
				{
					// Emptying content leaves load to refill it with work elements.
					CXDomUtils.removeChildren(element);
				}
				// The next sibling is fetched before the removal below, because a detached DOM
				// node no longer links on to its former siblings.
				element = CXDomUtils.getFirstSiblingElmt(element);
				if (toRemove != null)
				{
					if (getTracer().isTraceDebugOn())
					{
						this.traceremoveElmt(toRemove);
					}
					elmt.removeChild(toRemove);
					this.pNbRemovedNodes++;
				}
			}
			return this.pNbRemovedNodes;
		}

		// Copies the element's attributes into fields. When id or num is absent and the patch can
		// compute it, the value is first written back into the element, so the element and the
		// fields agree.
		[LineNumberTable(new byte[]
		{
			159, 48, 162, 114, 114, 191, 3, 119, 151, 146,
			119, 156, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void init(Element aElmt)
		{
			this.setBuildnum(aElmt.getAttribute("buildnum"));
			this.setDate(aElmt.getAttribute("date"));
			this.setPatch(new CHistoryDeliveryPatch(this.getTracer(), aElmt.getAttribute("patch")));
			if (!this.isElmtHasId(aElmt) && this.getPatch().couldCalcId())
			{
				aElmt.setAttribute("id", this.getPatch().getId());
			}
			// DOM getAttribute returns an empty string for an absent attribute, so pId is empty
			// when neither the element nor the patch supplies an id.
			this.setId(aElmt.getAttribute("id"));
			if (!this.isElmtHasNum(aElmt) && this.getPatch().couldCalcNum())
			{
				// num is written as a decimal string and then parsed back to a long by
				// setNum(string).
				aElmt.setAttribute("num", java.lang.String.valueOf(this.getPatch().getNum()));
			}
			this.setNum(aElmt.getAttribute("num"));
		}

		// Builds the delivery from a file, passing "delivry" to the base as the root tag. As in
		// the other constructor, the work map is created before init.
		[LineNumberTable(new byte[]
		{
			159, 109, 130, 112, 109, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CHistoryDelivery(ITracer aTracer, CXFileUtf8 aDeliveryFile) : base(aTracer, aDeliveryFile, "delivry")
		{
			this.pWorkMap = new CHistoryWorkMap(aTracer);
			this.init(this.getElmt());
		}

		[LineNumberTable(348)]
		public virtual string getId()
		{
			return this.pId;
		}

		[LineNumberTable(207)]
		public virtual string getDate()
		{
			return this.pDate;
		}

		[LineNumberTable(183)]
		internal virtual string getBuildnum()
		{
			return this.pBbuildnum;
		}

		[LineNumberTable(362)]
		public virtual CHistoryDeliveryPatch getPatch()
		{
			return this.pPatch;
		}

		// Builds a buildnum value from the patch version, the date with its hyphens turned into
		// commas, and a fixed midday time. For example, version "V1" and date "A-B-C" give
		// "V1-A,B,C-12:00:00".
		[LineNumberTable(new byte[]
		{
			159, 61, 98, 103, 115, 106, 119, 106, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string calcBuildAttr()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(this.getPatch().getVersion());
			stringBuilder.append('-');
			stringBuilder.append(this.getDate().Replace('-', ','));
			stringBuilder.append('-');
			stringBuilder.append("12:00:00");
			return stringBuilder.ToString();
		}

		// Reuses the first description child or appends a new one. Its text is then overwritten
		// with the current description field.
		[LineNumberTable(new byte[]
		{
			159, 70, 66, 109, 100, 114, 137, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Element getDescriptionElmtToStore(Element aDeliveryElmt)
		{
			Element element = CXDomUtils.getFirstChildElmtByTag(aDeliveryElmt, "description");
			if (element == null)
			{
				element = this.getDom().createElement("description");
				aDeliveryElmt.appendChild(element);
			}
			element.setTextContent(this.getDescription());
			return element;
		}

		// Finds the first deltabuilds child, or appends an empty one if none exists.
		[LineNumberTable(new byte[]
		{
			159, 68, 130, 109, 100, 114, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Element getDeltaElmtToStore(Element aDeliveryElmt)
		{
			Element element = CXDomUtils.getFirstChildElmtByTag(aDeliveryElmt, "deltabuilds");
			if (element == null)
			{
				element = this.getDom().createElement("deltabuilds");
				aDeliveryElmt.appendChild(element);
			}
			return element;
		}

		// Finds the first content child, or appends an empty one if none exists.
		[LineNumberTable(new byte[]
		{
			159, 65, 66, 109, 100, 114, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Element getContentElmtToStore(Element aDeliveryElmt)
		{
			Element element = CXDomUtils.getFirstChildElmtByTag(aDeliveryElmt, "content");
			if (element == null)
			{
				element = this.getDom().createElement("content");
				aDeliveryElmt.appendChild(element);
			}
			return element;
		}

		[LineNumberTable(191)]
		internal virtual string getDescription()
		{
			return this.pDescription;
		}

		// Maps an id to a file name; for example, id "A1" gives "delivry_A1.xml". Because of this
		// prefix, load and loadOneWork do not treat delivery files as works.
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 103, 109, 106, 105, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string getFileName(string aId)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("delivry");
			stringBuilder.append('_');
			stringBuilder.append(aId);
			stringBuilder.append(".xml");
			return stringBuilder.ToString();
		}

		[LineNumberTable(new byte[]
		{
			159, 24, 66, 104
		})]
		internal virtual void setBuildnum(string abuildnum)
		{
			this.pBbuildnum = abuildnum;
		}

		[LineNumberTable(new byte[]
		{
			159, 20, 66, 104
		})]
		public virtual void setDate(string aDate)
		{
			this.pDate = aDate;
		}

		[LineNumberTable(new byte[]
		{
			159, 10, 130, 104
		})]
		internal virtual void setPatch(CHistoryDeliveryPatch aPatch)
		{
			this.pPatch = aPatch;
		}

		[LineNumberTable(400)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isElmtHasId(Element aElmt)
		{
			return aElmt.hasAttribute("id");
		}

		[LineNumberTable(new byte[]
		{
			159, 16, 98, 104
		})]
		internal virtual void setId(string aId)
		{
			this.pId = aId;
		}

		[LineNumberTable(409)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isElmtHasNum(Element aElmt)
		{
			return aElmt.hasAttribute("num");
		}

		// A null or empty string leaves pNum unchanged. Any other value goes to Long.parseLong,
		// which throws NumberFormatException on text that is not numeric.
		[LineNumberTable(new byte[]
		{
			159, 12, 98, 109, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setNum(string aNum)
		{
			if (aNum != null && aNum.Length > 0)
			{
				this.setNum(Long.parseLong(aNum));
			}
		}

		[LineNumberTable(464)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CXSortListFiles scanAllXmlFiles()
		{
			return this.getTargetDir().scanAllTextFiles();
		}

		// A file is taken as a work only when its name lacks the delivry prefix. The work is built
		// by CHistoryWork.newWork, stored in the work map under its id, and its element is
		// attached beneath the content child.
		[LineNumberTable(new byte[]
		{
			159, 33, 66, 184, 110, 142, 164, 110, 104, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void loadOneWork(CXFileUtf8 aXmlFile)
		{
			bool isWork = !aXmlFile.getName().StartsWith("delivry", StringComparison.Ordinal);
			if (this.getTracer().isTraceBufferOn())
			{
				// The trace entry is built only when buffer tracing is on, which spares the buffer
				// work otherwise.
				this.traceLoadOneWork(aXmlFile, java.lang.Boolean.valueOf(isWork));
			}
			if (isWork)
			{
				CHistoryWork cHistoryWork = CHistoryWork.newWork(this.getTracer(), aXmlFile);
				this.addWork(cHistoryWork);
				CXDomUtils.attachElement(cHistoryWork.getElmt(), this.getContentElmt());
			}
		}

		// Takes a buffer from the tracer, records the file name and whether the file was treated
		// as a work, emits the entry, and then hands the buffer back.
		[LineNumberTable(new byte[]
		{
			159, 3, 98, 109, 109, 124, 115, 112, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceLoadOneWork(CXFileUtf8 aXmlFile, java.lang.Boolean wProcess)
		{
			CTraceBuffer cTraceBuffer = this.getTracer().popTraceBuffer();
			cTraceBuffer.appendMethodName("loadOneWork");
			cTraceBuffer.appendDescr("File", new string[] { aXmlFile.getName() });
			cTraceBuffer.appendDescr("wrocess", wProcess.booleanValue());
			this.getTracer().trace(this, (short)9, cTraceBuffer);
			this.getTracer().pushTraceBuffer(cTraceBuffer);
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 130, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void addWork(CHistoryWork aWork)
		{
			this.pWorkMap.put(aWork.getId(), aWork);
		}

		// The content child is looked up on every call rather than cached, so it reflects children
		// added by getContentElmtToStore or validSchema.
		[LineNumberTable(199)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual Element getContentElmt()
		{
			return CXDomUtils.getFirstChildElmtByTag(this.getElmt(), "content");
		}

		[LineNumberTable(new byte[]
		{
			159, 14, 98, 104
		})]
		internal virtual void setNum(long aNum)
		{
			this.pNum = aNum;
		}

		// Appends the id, the patch's own description, the date and the build. addDescrInTB writes
		// the same fields to a trace buffer.
		[LineNumberTable(new byte[]
		{
			159, 106, 162, 114, 110, 114, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LABEL_ID, this.getId());
			this.pPatch.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "Date", this.getDate());
			CStringFacilities.addInStringDescr(aSB, "Build", this.getBuildnum());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			158, 245, 66, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceremoveElmt(Element aElmtToBeRemoved)
		{
			// Delegates to the base, tagging the removal with this delivery's id.
			base.traceremoveElmt(this.getId(), (short)78, aElmtToBeRemoved);
		}

		// Factory for the element-based form: it constructs the delivery and then runs validSchema
		// to prune unknown children. The removal count is discarded.
		[LineNumberTable(new byte[]
		{
			159, 122, 162, 138, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static CHistoryDelivery newDelivery(ITracer aTracer, CXFileDir aTargetDir, Element aElmt)
		{
			CHistoryDelivery cHistoryDelivery = new CHistoryDelivery(aTracer, aTargetDir, aElmt);
			cHistoryDelivery.validSchema();
			return cHistoryDelivery;
		}

		// Uses the null tracer so callers need no tracer. Unlike the element factory, it runs no
		// schema pass.
		[LineNumberTable(126)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CHistoryDelivery newDelivery(CXFileUtf8 aDeliveryFile)
		{
			return new CHistoryDelivery(CTracerNull.getInstance(), aDeliveryFile);
		}

		[LineNumberTable(new byte[]
		{
			159, 102, 130, 124, 110, 124, 124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABEL_ID, new string[] { this.getId() });
			this.pPatch.addDescrInTB(aTB);
			aTB.appendDescr("Date", new string[] { this.getDate() });
			aTB.appendDescr("Build", new string[] { this.getBuildnum() });
			return aTB;
		}

		[LineNumberTable(215)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CXFileDir getDeliveryTargetDir()
		{
			return base.getTargetDir();
		}

		// Fills only attributes that are absent or empty, so values already read from the element
		// are kept. patch, cvs_tag, id and num come from the patch, buildnum from calcBuildAttr,
		// and refx3 is set to an empty string. Description is then rewritten from its field, and
		// deltabuilds and content are made to exist.
		[LineNumberTable(new byte[]
		{
			159, 79, 130, 136, 115, 114, 115, 151, 115, 146,
			115, 151, 115, 151, 115, 151, 115, 145, 105, 105,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override Element getElmtToStore()
		{
			Element elmt = this.getElmt();
			// getAttribute returns an empty string for an absent attribute, so each of these
			// length tests covers both missing and blank values.
			if (elmt.getAttribute("date").Length == 0)
			{
				elmt.setAttribute("date", this.getDate());
			}
			if (elmt.getAttribute("patch").Length == 0)
			{
				elmt.setAttribute("patch", this.getPatch().calcPatchAttr());
			}
			if (elmt.getAttribute("buildnum").Length == 0)
			{
				elmt.setAttribute("buildnum", this.calcBuildAttr());
			}
			if (elmt.getAttribute("cvs_tag").Length == 0)
			{
				elmt.setAttribute("cvs_tag", this.getPatch().calcCvsTagAttr());
			}
			if (elmt.getAttribute("id").Length == 0)
			{
				elmt.setAttribute("id", this.getPatch().getId());
			}
			if (elmt.getAttribute("num").Length == 0)
			{
				elmt.setAttribute("num", this.getPatch().getNumInStr());
			}
			if (elmt.getAttribute("refx3").Length == 0)
			{
				elmt.setAttribute("refx3", "");
			}
			this.getDescriptionElmtToStore(elmt);
			this.getDeltaElmtToStore(elmt);
			this.getContentElmtToStore(elmt);
			return elmt;
		}

		[LineNumberTable(340)]
		internal override string getFileName()
		{
			return CHistoryDelivery.getFileName(this.getId());
		}

		[LineNumberTable(355)]
		public virtual long getNum()
		{
			return this.pNum;
		}

		[LineNumberTable(371)]
		internal override string[] getSubtags()
		{
			return CHistoryDelivery.WSUBTAGS;
		}

		// Iterates over every text file in the target directory and passes each file without the
		// delivry prefix to loadOneWork.
		[LineNumberTable(new byte[]
		{
			159, 38, 66, 168, 104, 137, 183, 115, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void load()
		{
			CXSortListFiles cXSortListFiles = this.scanAllXmlFiles();
			global::java.util.Iterator enumerator = cXSortListFiles.iterator();
			while (enumerator.hasNext())
			{
				CXFileUtf8 aXmlFile = new CXFileUtf8((CXFile)enumerator.next());
				if (!aXmlFile.getName().StartsWith("delivry", StringComparison.Ordinal))
				{
					this.loadOneWork(aXmlFile);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 28, 66, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void removeAllWorks()
		{
			// Empties the work map filled by addWork.
			this.pWorkMap.clear();
		}

		[LineNumberTable(new byte[]
		{
			159, 22, 66, 104
		})]
		public virtual void setDescription(string aDescription)
		{
			this.pDescription = aDescription;
		}

		// Replaces the patch by parsing a new string. The element's patch attribute is not touched
		// here, and getElmtToStore writes it only when it is empty.
		[LineNumberTable(new byte[]
		{
			159, 8, 130, 120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPatch(string aPatch)
		{
			this.pPatch = new CHistoryDeliveryPatch(this.getTracer(), aPatch);
		}

		[LineNumberTable(548)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toStringDescr()
		{
			return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).ToString();
		}
	// These fields are set by init and the setters. pNum stays 0 until a non-empty num is parsed.
	private string pBbuildnum;
	private string pDescription;
	private string pDate;
	private string pId;
	private long pNum;
	private CHistoryDeliveryPatch pPatch;
	private CHistoryWorkMap pWorkMap;
	private const string MIDDAY = "12:00:00";

	internal const string ATT_BUILD = "buildnum";

	public const string ATT_DATE = "date";

	internal const string ATT_PATCH = "patch";

	internal const string ATT_NUM = "num";

	internal const string ATT_REFX3 = "refx3";

	public const string ATT_ID = "id";

	public const string ATT_CVSTAG = "cvs_tag";

	internal const string LABEL_BUILD = "Build";

	internal const string LABEL_DATE = "Date";

	internal const string TAG_CONTENT = "content";

	public const string TAG_DELIVERY = "delivry";

	internal const string TAG_DELTABUILDS = "deltabuilds";

	internal const string TAG_DESCRIPTION = "description";
	}
}
