/*
 * Last-in-first-out stack kept in a LinkedList whose tail is the top. A positive maximum size
 * bounds it, and pushing onto a full stack first drops the oldest element at the head. peek and
 * pop return null on an empty stack instead of throwing, so a stored null looks the same as empty.
 * getIdx counts from the top, and popAll drains the list bottom first. clone gives the copy its
 * own list, so pushes and pops on one stack do not affect the other, though both refer to the same
 * elements.
 */
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.lornetro.util
{
	[global::IKVM.Attributes.Signature("<ClassObject:Ljava/lang/Object;>Ljava/lang/Object;Ljava/lang/Cloneable;")]
	public class CXStackLifo : java.lang.Object, java.lang.Cloneable.__Interface
	{
		[LineNumberTable(new byte[]
		{
			159, 136, 66, 233, 53, 108, 232, 75,
			104
		})]
		public CXStackLifo(int aMaxSize)
		{
			pStack = new LinkedList();
			// Zero, or any value not above zero, means unbounded, because push only trims when
			// pMaxSize is above zero.
			pMaxSize = 0;
			pMaxSize = aMaxSize;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 162, 127, 10, 111
		})]
		[global::IKVM.Attributes.Signature("(TClassObject;)V")]
		public virtual void push(object aObj)
		{
			// Example: with a maximum of 5 and A to E stored, pushing F removes A, which leaves B
			// to F.
			if (pMaxSize > 0 && pStack.size() == pMaxSize)
			{
				pStack.removeFirst();
			}
			pStack.addLast(aObj);
		}

		[LineNumberTable(80)]
		public virtual int size()
		{
			return pStack.size();
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 162, 100, 112, 40, 167
		})]
		[global::IKVM.Attributes.Signature("([TClassObject;)V")]
		public virtual void push(object[] aArray)
		{
			// A null array is ignored. Elements are pushed in array order, so the last ends on
			// top, and with a bound only the last pMaxSize of them remain.
			if (aArray != null)
			{
				object[] array = aArray;
				int num = array.Length;
				int i = 0;
				while (i < num)
				{
					object aObj = array[i];
					push(aObj);
					i++;
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 65, 69, 103, 103, 127, 29,
			127, 12, 141, 103, 99, 127, 1, 117,
			127, 5, 131
		})]
		public virtual string descrToString(bool aTitle, bool aObjects)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (aTitle)
			{
				// The title gives the class's simple name and the current size, and adds the
				// maximum only when the stack is bounded.
				stringBuilder.append("Stack - Class[").append(java.lang.Object.instancehelper_getClass(this).getSimpleName()).append(" - Size[")
					.append(size())
					.append("]");
				if (pMaxSize > 0)
				{
					stringBuilder.append(" - MaxSize[").append(pMaxSize).append("]");
				}
				stringBuilder.append("\n");
			}
			if (aObjects)
			{
				int count = 0;
				Iterator iterator = pStack.iterator();
				while (iterator.hasNext())
				{
					object element = iterator.next();
					int index = count;
					count++;
					// Elements are listed bottom to top, one per line with two leading spaces,
					// with no newline after the last; null elements print as "null".
					if (index > 0)
					{
						stringBuilder.append("\n");
					}
					stringBuilder.append("  ").append((element != null) ? element.ToString() : "null");
				}
			}
			return stringBuilder.ToString();
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 162, 112
		})]
		[global::IKVM.Attributes.Signature("()TClassObject;")]
		public virtual object peek()
		{
			// Returns the top without removing it, or null when empty.
			return pStack.size() == 0 ? null : pStack.getLast();
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 98, 112
		})]
		[global::IKVM.Attributes.Signature("()TClassObject;")]
		public virtual object pop()
		{
			return pStack.size() == 0 ? null : pStack.removeLast();
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 98, 110
		})]
		public virtual void clear()
		{
			pStack.clear();
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 109, 114, 109
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.CloneNotSupportedException"
		})]
		[global::IKVM.Attributes.Signature("()Lcom/lornetro/util/CXStackLifo<TClassObject;>;")]
		public virtual CXStackLifo clone()
		{
			// The inherited clone copies the fields, then the list is replaced so the two stacks
			// do not share it.
			CXStackLifo cxstackLifo = (CXStackLifo)base.clone();
			cxstackLifo.pStack = new LinkedList(pStack);
			cxstackLifo.pMaxSize = pMaxSize;
			return cxstackLifo;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 106
		})]
		public CXStackLifo() : this(0)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 125, 108
		})]
		[global::IKVM.Attributes.Signature("()[TClassObject;")]
		public virtual object[] popAll()
		{
			// The array holds the bottom first and the top last, and the stack is empty
			// afterwards.
			object[] array = pStack.toArray(new object[pStack.size()]);
			pStack.clear();
			return array;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 130, 127, 7
		})]
		[global::IKVM.Attributes.Signature("(I)TClassObject;")]
		public virtual object getIdx(int aIdx)
		{
			object result;
			if (aIdx >= 0 && aIdx < size())
			{
				// Index 0 is the top: with 4 elements, 0 reads position 3 and 3 reads position 0;
				// any other index returns null.
				result = pStack.get(size() - 1 - aIdx);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[LineNumberTable(90)]
		public virtual bool isEmpty()
		{
			return ((global::java.util.AbstractCollection)pStack).isEmpty();
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<TClassObject;>;")]
		[LineNumberTable(95)]
		public virtual List getListObjects()
		{
			// Returns the live list in bottom-first order, so changes made through it alter the
			// stack and skip the size bound.
			return pStack;
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 66, 104, 127, 22, 115, 108,
			127, 13, 108, 127, 13, 127, 16, 104,
			127, 13, 104, 127, 13, 103, 127, 13,
			104, 127, 13, 127, 16, 108, 127, 13,
			104, 127, 15
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public static void testStackLifo()
		{
			// Trace: A to E fill the capacity of 5, then F drops A and G drops B, leaving C to G
			// with G as the peek. Two pops leave C, D and E. After clear, the pop returns null and
			// the peek prints "null".
			CXStackLifo cxstackLifo = new CXStackLifo(5);
			cxstackLifo.push(new string[]
			{
				"A",
				"B",
				"C",
				"D",
				"E"
			});
			java.lang.System.@out.println(cxstackLifo.descrToString(false, true));
			cxstackLifo.push("F");
			java.lang.System.@out.println("Push(F)\n" + cxstackLifo.descrToString(false, true));
			cxstackLifo.push("G");
			java.lang.System.@out.println("Push(G)\n" + cxstackLifo.descrToString(false, true));
			java.lang.System.@out.println("Peek=" + ((string)cxstackLifo.peek() ?? "null"));
			cxstackLifo.pop();
			java.lang.System.@out.println("Pop\n" + cxstackLifo.descrToString(false, true));
			cxstackLifo.pop();
			java.lang.System.@out.println("Pop\n" + cxstackLifo.descrToString(false, true));
			cxstackLifo.clear();
			java.lang.System.@out.println("Clear\n" + cxstackLifo.descrToString(false, true));
			cxstackLifo.pop();
			java.lang.System.@out.println("Pop\n" + cxstackLifo.descrToString(false, true));
			java.lang.System.@out.println("Peek=" + ((string)cxstackLifo.peek() ?? "null"));
			cxstackLifo.push("X");
			java.lang.System.@out.println("Push(X)\n" + cxstackLifo.descrToString(false, true));
			cxstackLifo = cxstackLifo.clone();
			java.lang.System.@out.println("clone\n" + cxstackLifo.descrToString(false, true));
		}

		/// <summary>
		/// The head holds the oldest element and the tail holds the top.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/LinkedList<TClassObject;>;")]
		private LinkedList pStack;

		private int pMaxSize;
	}
}
