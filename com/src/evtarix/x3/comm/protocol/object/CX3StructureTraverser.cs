/*
 * Abstract base for walks over a list of structures: the constructor stores the list, subclasses
 * implement traverse() and reach the list through getlistOfstructure(), and setlistOfstructure can
 * swap it between walks.
 */
using System;
using evtarix.x3.comm.protocol.@object;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;

namespace evtarix.x3.comm.protocol.@object
{
    public abstract class CX3StructureTraverser : global::java.lang.Object
	{
		private CListOfStructure plistOfstructure;

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public abstract void traverse();

		[LineNumberTable(17)]
		public virtual CListOfStructure getlistOfstructure()
		{
			return plistOfstructure;
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			98,
			104
		})]
		public virtual void setlistOfstructure(CListOfStructure plistOfstructure)
		{
			this.plistOfstructure = plistOfstructure;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			137,
			104
		})]
		public CX3StructureTraverser(CListOfStructure alistOfstructure)
		{
			plistOfstructure = alistOfstructure;
		}
	}
}
