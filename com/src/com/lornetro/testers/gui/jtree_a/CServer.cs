/*
 * Builds a fixed three-level test tree: a server whose inherited vector holds connections, and
 * each connection holds channels.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.lornetro.testers.gui.jtree_a
{
	public class CServer : CConn
	{
		[LineNumberTable(new byte[]
		{
			159, 140, 162, 106
		})]
		internal CServer(string aName) : base(aName)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 66, 110
		})]
		internal virtual void addConn(CConn aConn)
		{
			this.pVector.add(aConn);
		}

		[Signature("()Ljava/util/Enumeration<Lcom/lornetro/testers/gui/jtree_a/CChanel;>;")]
		[LineNumberTable(21)]
		internal virtual Enumeration getConns()
		{
			// Enumerates the same vector as the inherited getChanels, so anything added through
			// addChanel also appears here.
			return this.pVector.elements();
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 130, 108, 108, 104,
			108, 104, 108, 104, 108, 104,
			108, 104
		})]
		internal static CServer getServerOne()
		{
			// Returns ServerA with Conn01 holding two channels and Conn02 holding one. conn1 and
			// chanel are reused for each new node, and each node is added before the reuse.
			CServer srv = new CServer("ServerA");
			CConn conn1 = new CConn("Conn01");
			srv.addConn(conn1);
			CChanel chanel = new CChanel("Chane0l01");
			conn1.addChanel(chanel);
			chanel = new CChanel("Chane0l02");
			conn1.addChanel(chanel);
			conn1 = new CConn("Conn02");
			srv.addConn(conn1);
			chanel = new CChanel("Chane0201");
			conn1.addChanel(chanel);
			return srv;
		}
	}
}
