/*
 * Extends CChanel with a Vector of child channels. addChanel appends in call order, getChanels
 * enumerates them in that order, and toString shows Connection:[name].
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.lornetro.testers.gui.jtree_a
{
	public class CConn : CChanel
	{
		[LineNumberTable(new byte[]
		{
			159, 139, 162, 234, 60, 236,
			69
		})]
		internal CConn(string aName) : base(aName)
		{
			this.pVector = new Vector();
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 110
		})]
		internal virtual void addChanel(CChanel aChanel)
		{
			this.pVector.add(aChanel);
		}

		[Signature("()Ljava/util/Enumeration<Lcom/lornetro/testers/gui/jtree_a/CChanel;>;")]
		[LineNumberTable(25)]
		internal virtual Enumeration getChanels()
		{
			return this.pVector.elements();
		}

		[LineNumberTable(30)]
		public override string toString()
		{
			return new StringBuilder().append("Connection:[").append(this.getName()).append("]").toString();
		}

		/// <summary>
		/// Shared with CServer, which stores its connections in this same vector.
		/// </summary>
		[Signature("Ljava/util/Vector<Lcom/lornetro/testers/gui/jtree_a/CChanel;>;")]
		protected internal Vector pVector;
	}
}
