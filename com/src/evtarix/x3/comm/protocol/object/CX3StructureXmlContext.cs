/*
 * Holds a folder string, a solution string and a description retriever that are passed around
 * together as one context. The constructor sets all three, and each can be read or replaced
 * afterwards through its getter and setter. No value is checked or defaulted, so a null argument
 * stays null.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object
{
	public class CX3StructureXmlContext : java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			105,
			104,
			104,
			104
		})]
		public CX3StructureXmlContext(string aFolder, string aSolution, evtarix.x3.comm.protocol.@object.descr.IDescriptionRetreiver aRetriever)
		{
			// The arguments are stored as given, and the retriever reference is shared with the
			// caller.
			pFolder = aFolder;
			pSolution = aSolution;
			pRetreiever = aRetriever;
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			104
		})]
		public virtual void setSolution(string pSolution)
		{
			this.pSolution = pSolution;
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			104
		})]
		public virtual void setRetreiever(evtarix.x3.comm.protocol.@object.descr.IDescriptionRetreiver pRetreiever)
		{
			this.pRetreiever = pRetreiever;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			104
		})]
		public virtual void setFolder(string pFolder)
		{
			this.pFolder = pFolder;
		}

		[LineNumberTable(27)]
		public virtual string getSolution()
		{
			return pSolution;
		}

		[LineNumberTable(43)]
		public virtual string getFolder()
		{
			return pFolder;
		}

		[LineNumberTable(35)]
		public virtual evtarix.x3.comm.protocol.@object.descr.IDescriptionRetreiver getRetreiever()
		{
			return pRetreiever;
		}

		private evtarix.x3.comm.protocol.@object.descr.IDescriptionRetreiver pRetreiever;

		private string pFolder;

		private string pSolution;
	}
}
