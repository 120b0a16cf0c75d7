/*
 * Holds a name for a node in a small test tree and shows it as Chanel:[name]; CConn and CServer
 * build on it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.testers.gui.jtree_a
{
	public class CChanel : java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159, 140, 130, 105, 104
		})]
		internal CChanel(string aName) 
		{
			this.pName = aName;
		}

		[LineNumberTable(16)]
		internal virtual string getName()
		{
			return this.pName;
		}

		[LineNumberTable(21)]
		public override string toString()
		{
			return new StringBuilder().append("Chanel:[").append(this.getName()).append("]").toString();
		}

		private string pName;
	}
}
