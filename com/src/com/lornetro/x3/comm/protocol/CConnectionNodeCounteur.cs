/*
 * Accumulates statistics over segments sharing a node definition: the constructor binds the
 * definition of the first segment and counts it, and count adds each further segment's size, null
 * bytes, build and dispatch durations, and its logical-error and double-node flags. Getters expose
 * the totals, giving durations either through the supplied DecimalFormat or as raw text cut after
 * the decimal point. toStringDescr renders all totals as one fixed-width report line led by a
 * 10-character node id.
 */
using System;


namespace com.lornetro.x3.comm.protocol
{
	using CDefNode = com.lornetro.x3.comm.protocol.defs.CDefNode;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using String = java.lang.String;
	using StringBuilder = java.lang.StringBuilder;
	using DecimalFormat = java.text.DecimalFormat;

	public class CConnectionNodeCounteur : java.lang.Object
	{
		private const string LIB_ALL_SPACE = "          ";

		/// <summary>
		/// Counting the first segment here means a new counter reports at least one segment; later
		/// segments are added through count.
		/// </summary>
		internal CConnectionNodeCounteur(CSegmentNode aSegment, DecimalFormat aFormat)
		{
			pBuildDuration = 0f;
			pDispatchDuration = 0f;
			pNbNullBytes = 0;
			pNbSegment = 0;
			pSize = 0;
			pNbLogicalErr = 0;
			pNbDoubleNode = 0;
			pFormat = aFormat;
			pNode = aSegment.getNodeDefinition();
			count(aSegment);
		}

		/// <summary>
		/// No check is made that aSegment carries the same node definition as pNode; each call adds
		/// one segment and at most one to each flag counter.
		/// </summary>
		internal virtual void count(CSegmentNode aSegment)
		{
			pNbSegment++;
			pSize += aSegment.getSize();
			pBuildDuration = (double)(pBuildDuration + aSegment.getBuildDuration());
			pNbNullBytes += aSegment.getNbNullBytes();
			pDispatchDuration = (double)(pDispatchDuration + aSegment.getDispatchDuration());
			if (aSegment.hasLogicalErrFlag())
				pNbLogicalErr++;
			if (aSegment.hasDoubleNodeFlag())
				pNbDoubleNode++;
		}

		internal static string limitToTwoDecimals(string aValue)
		{
			// Cuts the text one character after the decimal point, so at most one digit remains:
			// "12.345" has the dot at 2 and length 6, and 6-2=4 is more than 2, giving "12.3";
			// "1.5" stays as is, and text without a dot is returned unchanged.
			int dotIndex = String.instancehelper_indexOf(aValue, '.');
			if (dotIndex > -1)
			{
				int length = String.instancehelper_length(aValue);
				if (length - dotIndex > 2)
				{
					aValue = String.instancehelper_substring(aValue, 0, dotIndex + 2);
				}
			}
			return aValue;
		}

		public virtual string getBuildDuration() => pFormat.format(pBuildDuration);

		public virtual string getUnformatedBuildDuration() => limitToTwoDecimals(String.valueOf(pBuildDuration));

		public virtual string getDispatchDuration() => pFormat.format(pDispatchDuration);

		public virtual string getUnformatedDispatchDuration() => limitToTwoDecimals(String.valueOf(pDispatchDuration));

		public virtual int getNbDoubleNode() => pNbDoubleNode;

		public virtual int getNbLogicalErr() => pNbLogicalErr;

		public virtual int getNbNullBytes() => pNbNullBytes;

		public virtual int getNbSegment() => pNbSegment;

		public virtual string getNodeId()
		{
			// Pads or truncates the id to exactly 10 characters so it forms a fixed-width column;
			// e.g. "ABC" gets 7 trailing spaces taken from LIB_ALL_SPACE, and an id of exactly 10
			// characters gets an empty suffix.
			string nodeId = pNode.getIdInString();
			int length = String.instancehelper_length(nodeId);
			if (length > 10)
			{
				nodeId = String.instancehelper_substring(nodeId, 0, 10);
			}
			else
			{
				nodeId = new StringBuilder(10).append(nodeId).append(String.instancehelper_substring(LIB_ALL_SPACE, 0, 10 - length)).toString();
			}
			return nodeId;
		}

		public virtual int getSize() => pSize;

		public virtual string toStringDescr()
		{
			var descr = new StringBuilder(64);
			descr.append(getNodeId());
			// Counts go through alignStringToRight with width 5 and formatted durations with width
			// 8, so each field keeps a fixed width after the node id.
			CStringFacilities.addInStringDescr(descr, "Nb", CStringFacilities.alignStringToRight(String.valueOf(pNbSegment), 5));
			CStringFacilities.addInStringDescr(descr, "NbLogicalErr", CStringFacilities.alignStringToRight(String.valueOf(pNbLogicalErr), 5));
			CStringFacilities.addInStringDescr(descr, "NbDoubleNode", CStringFacilities.alignStringToRight(String.valueOf(pNbDoubleNode), 5));
			CStringFacilities.addInStringDescr(descr, "Size", CStringFacilities.alignStringToRight(String.valueOf(pSize), 5));
			CStringFacilities.addInStringDescr(descr, "NullBytes", CStringFacilities.alignStringToRight(String.valueOf(pNbNullBytes), 5));
			CStringFacilities.addInStringDescr(descr, "BuildDuration", CStringFacilities.alignStringToRight(pFormat.format(pBuildDuration), 8));
			CStringFacilities.addInStringDescr(descr, "DispatchDuration", CStringFacilities.alignStringToRight(pFormat.format(pDispatchDuration), 8));
			return descr.toString();
		}

		/// <summary>
		/// Durée de construction du node </summary>
		private double pBuildDuration;

		/// <summary>
		/// Durée de dispatching du node </summary>
		private double pDispatchDuration;

		/// <summary>
		/// Formatter supplied by the creator, used for both durations in the formatted getters and
		/// in toStringDescr.
		/// </summary>
		private readonly DecimalFormat pFormat;

		/// <summary>
		/// Nombre de bytes qui ne sont pas l'objet du node </summary>
		private int pNbNullBytes;

		/// <summary>
		/// Nombre de segment du node </summary>
		private int pNbSegment;

		/// <summary>
		/// Node envoyee par le serveur </summary>
		private CDefNode pNode;

		/// <summary>
		/// Taille du node </summary>
		private int pSize;

		/// <summary>
		/// Nombre de segment du node ayant un flag erreur logique => XErr_ni
		/// </summary>
		private int pNbLogicalErr;

		/// <summary>
		/// Nombre de segment du node ayant un node dans le node => XNd
		/// </summary>
		private int pNbDoubleNode;
	}

}
