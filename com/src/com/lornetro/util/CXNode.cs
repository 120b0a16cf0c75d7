/*
 * Keeps the tree links (parent, first child, previous and next sibling) for one wrapped IXNode,
 * and builds child lists, removal and text dumps on top of them. Every walk and relink goes
 * through the IXNode methods of the neighbouring nodes, so the links stay consistent only when
 * changes go through appendChild and removeChild rather than the raw setters. appendChild first
 * detaches the new child, and detach asks the parent's removeChild to unlink it. An optional owner
 * object is only stored and returned.
 */
using System.Runtime.CompilerServices;
	
using IKVM.Attributes;

namespace com.lornetro.util
{
	[Signature("<E::Lcom/lornetro/util/IXNode<TE;>;P:Ljava/lang/Object;>Ljava/lang/Object;")]
	public class CXNode : java.lang.Object
	{
		[Signature("TE;")]
		protected internal IXNode pFirstChild;

		[Signature("TE;")]
		protected internal IXNode pNextSibling;

		[Signature("TP;")]
		private object pOwnerObject;

		[Signature("TE;")]
		protected internal IXNode pParent;

		[Signature("TE;")]
		protected internal IXNode pPrevSibling;

		/// <summary>
		/// The node this object acts for. It is what children get as their parent, what removeChild
		/// compares against, and it decides the element type of getChildNodes arrays.
		/// </summary>
		[Signature("TE;")]
		private IXNode pMe;

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			233,
			52,
			136,
			136,
			136,
			104,
			232,
			70,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(TE;)V")]
		public CXNode(IXNode aMe)
		{
			this.pFirstChild = null;
			this.pNextSibling = null;
			this.pOwnerObject = null;
			this.pParent = null;
			this.pPrevSibling = null;
			// Every link starts null, so a new node is a root with no children or siblings.
			this.pMe = aMe;
		}

		[LineNumberTable((ushort)37)]
		[Signature("()TE;")]
		private IXNode getMe()
		{
			return pMe;
		}

		[LineNumberTable(new byte[]
		{
			159,
			108,
			98,
			104,
			100,
			105,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()TE;")]
		public virtual IXNode getLastChild()
		{
			// Walks the sibling chain from the first child to its end, so the cost grows with the
			// number of children. It returns null when there are no children.
			IXNode iXNode = pFirstChild;
			if (iXNode != null)
			{
				while (true)
				{
					if (iXNode.getNextSibling() == null)
					{
						break;
					}
					iXNode = (IXNode)iXNode.getNextSibling();
				}
			}
			return iXNode;
		}

		[LineNumberTable(192)]
		public virtual bool hasChildNodes()
		{
			return pFirstChild != null;
		}

		[LineNumberTable(169)]
		[Signature("()TE;")]
		public virtual IXNode getParentNode()
		{
			return pParent;
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			130,
			99,
			105,
			101,
			104,
			105,
			101,
			175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int countChilds()
		{
			// With children A, B and C, the first child counts 1 and the loop adds one for each
			// next sibling, giving 3. With no children it returns 0.
			int count = 0;
			if (hasChildNodes())
			{
				count++;
				IXNode iXNode = pFirstChild;
				while (true)
				{
					if (iXNode.getNextSibling() == null)
					{
						break;
					}
					count++;
					iXNode = (IXNode)iXNode.getNextSibling();
				}
			}
			return count;
		}

		[LineNumberTable((ushort)128)]
		[Signature("()TE;")]
		public virtual IXNode getFirstChild()
		{
			return pFirstChild;
		}

		[LineNumberTable(new byte[]
		{
			159,
			83,
			66,
			104
		})]
		[Signature("(TE;)V")]
		public virtual void setFirstChild(IXNode aNode)
		{
			// Sets the link without touching the old or new child's sibling or parent links.
			pFirstChild = aNode;
		}

		[LineNumberTable(new byte[]
		{
			159,
			71,
			66,
			99,
			100,
			103,
			127,
			6,
			105,
			113,
			105,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder treeToStringBuilder(java.lang.StringBuilder aBuffer, int aIndent)
		{
			java.lang.StringBuilder stringBuilder = aBuffer;
			if (stringBuilder == null)
			{
				stringBuilder = new java.lang.StringBuilder();
			}
			// Writes one line per node as a prefix built from '+' and aIndent, then this node's
			// text and CRLF.
			stringBuilder.append(CXStringUtils.strFromChar('+', aIndent)).append(toString()).append("\r\n");
			if (pFirstChild != null)
			{
				// Walks children before siblings: children go one level deeper, and siblings stay
				// at the same level. A root with children A and B gives root at 0, A at 1 and B at
				// 1. Called on a node that has later siblings, it also prints those siblings and
				// their subtrees.
				pFirstChild.treeToStringBuilder(stringBuilder, aIndent + 1);
			}
			if (pNextSibling != null)
			{
				pNextSibling.treeToStringBuilder(stringBuilder, aIndent);
			}
			return stringBuilder;
		}

		[LineNumberTable((ushort)266)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// The text comes from the wrapped node's toString, not from this link holder.
			return java.lang.Object.instancehelper_toString(getMe());
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			106,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(TE;TP;)V")]
		public CXNode(IXNode aMe, object aOwnerObject)
			: this(aMe)
		{
			this.pOwnerObject = aOwnerObject;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(TE;)TE;")]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			100,
			104,
			109,
			105,
			138,
			104,
			104,
			168
		})]
		public virtual IXNode appendChild(IXNode aNewChild)
		{
			if (aNewChild != null)
			{
				// Unlinks the child from any current parent first, so a node never sits in two
				// sibling chains. A child that is already here is moved to the end.
				aNewChild.detach();
				aNewChild.setParentNode(getMe());
				if (pFirstChild == null)
				{
					pFirstChild = aNewChild;
				}
				else
				{
					// New children always go after the current last child, which is found by
					// walking the whole chain.
					IXNode lastChild = getLastChild();
					lastChild.setNextSibling(aNewChild);
					aNewChild.setPrevSibling(lastChild);
				}
			}
			return aNewChild;
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			130,
			104,
			100,
			147
		})]
		[Signature("()TE;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IXNode detach()
		{
			// Returns the node removed by the parent, or null when there is no parent to detach
			// from.
			IXNode parentNode = getParentNode();
			if (parentNode != null)
			{
				return (IXNode)parentNode.removeChild(getMe());
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			66,
			125,
			105,
			99,
			104,
			101,
			105,
			101,
			101,
			175
		})]
		[Signature("()[TE;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IXNode[] getChildNodes()
		{
			// The array is created for the runtime class of the wrapped node, with one slot per
			// child. A node with no children gets an empty array.
			object instance = java.lang.reflect.Array.newInstance(java.lang.Object.instancehelper_getClass(getMe()), countChilds());
			IXNode[] array = (IXNode[])instance;
			if (hasChildNodes())
			{
				int i = 0;
				IXNode iXNode = pFirstChild;
				// Slots are filled in sibling order, starting with the first child.
				array[i] = iXNode;
				while (true)
				{
					if (iXNode.getNextSibling() == null)
					{
						break;
					}
					i++;
					iXNode = (IXNode)iXNode.getNextSibling();
					array[i] = iXNode;
				}
			}
			return array;
		}

		[LineNumberTable((ushort)151)]
		[Signature("()TE;")]
		public virtual IXNode getNextSibling()
		{
			return pNextSibling;
		}

		[LineNumberTable((ushort)160)]
		[Signature("()TP;")]
		public virtual object getOwnerObject()
		{
			return pOwnerObject;
		}

		[LineNumberTable((ushort)183)]
		[Signature("()TE;")]
		public virtual IXNode getPreviousSibling()
		{
			return pPrevSibling;
		}

		[LineNumberTable((ushort)201)]
		public virtual bool isRoot()
		{
			// A node counts as a root only when it has no parent link, whether or not it has
			// siblings.
			return pParent == null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			90,
			162,
			115,
			106,
			146,
			109,
			141,
			100,
			104,
			100,
			136,
			104,
			104,
			136,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(TE;)TE;")]
		public virtual IXNode removeChild(IXNode aOldChild)
		{
			// Only a node whose parent is the wrapped node is unlinked. Any other node gets null back
			// and keeps its links.
			if (aOldChild != null && aOldChild.getParentNode() == (object)getMe())
			{
				// When the first child is removed, its next sibling becomes the new first child,
				// or null if it was the only child.
				if (getFirstChild() == aOldChild)
				{
					setFirstChild((IXNode)aOldChild.getNextSibling());
				}
				IXNode iXNode = (IXNode)aOldChild.getPreviousSibling();
				IXNode iXNode2 = (IXNode)aOldChild.getNextSibling();
				// Joins the previous and next siblings to each other so that the chain closes over
				// the gap.
				if (iXNode != null)
				{
					iXNode.setNextSibling(iXNode2);
				}
				if (iXNode2 != null)
				{
					iXNode2.setPrevSibling(iXNode);
				}
				// Clears all links on the removed node so that it can be appended elsewhere as a
				// fresh root.
				aOldChild.setPrevSibling(null);
				aOldChild.setNextSibling(null);
				aOldChild.setParentNode(null);
				return aOldChild;
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			82,
			162,
			104
		})]
		[Signature("(TE;)V")]
		public virtual void setNextSibling(IXNode aNode)
		{
			pNextSibling = aNode;
		}

		[LineNumberTable(new byte[]
		{
			159,
			80,
			130,
			104
		})]
		[Signature("(TE;)V")]
		public virtual void setParentNode(IXNode aNode)
		{
			pParent = aNode;
		}

		[LineNumberTable(new byte[]
		{
			159,
			78,
			98,
			104
		})]
		[Signature("(TE;)V")]
		public virtual void setPrevSibling(IXNode aNode)
		{
			pPrevSibling = aNode;
		}

		[LineNumberTable((ushort)275)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder treeToStringBuilder()
		{
			// Starts a new buffer at indent 0.
			return treeToStringBuilder(null, 0);
		}
	}
}
