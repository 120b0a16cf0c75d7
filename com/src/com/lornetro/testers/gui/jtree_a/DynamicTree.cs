/*
 * A Swing panel that shows a two-level tree of connections and their channels in a scroll pane,
 * with a root node created up front. Nodes are added to the model through addObject, which the
 * other add overloads and rePopulate funnel into. Three nested listener classes each keep a
 * reference to the owning panel and log selection changes, node edits and mouse clicks to the
 * console. The root node, model and tree are created together in the constructor and shared by
 * every method, so they must exist before any add, clear or remove call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.tree;

#pragma warning disable CS0109, CS1720




namespace com.lornetro.testers.gui.jtree_a
{
	[Serializable]
	public class DynamicTree : JPanel
	{
		private const long serialVersionUID = 3256720667402514738L;

		/// <summary>
		/// Every node this panel adds hangs under this root, directly or through a connection node.
		/// </summary>
		protected internal DefaultMutableTreeNode rootNode;

		/// <summary>
		/// All structural changes go through this model so that the JTree and the model listener
		/// are notified.
		/// </summary>
		protected internal DefaultTreeModel treeModel;

		protected internal JTree tree;

		private Toolkit toolkit;

		[LineNumberTable(new byte[] { 159, 110, 97, 67, 136, 100, 137, 180, 100, 151 })]
		public virtual DefaultMutableTreeNode addObject(DefaultMutableTreeNode parent, object child, bool shouldBeVisible)
		{
			DefaultMutableTreeNode childNode = new DefaultMutableTreeNode(child);
			if (parent == null)
			{
				// A null parent falls back to the root, so callers can pass null to add a
				// top-level node.
				parent = rootNode;
			}
			// Using the current child count as the index appends the node after its existing
			// siblings; for a parent with 3 children the new node lands at index 3.
			treeModel.insertNodeInto(childNode, parent, parent.getChildCount());
			if (shouldBeVisible)
			{
				// Scrolling also expands the ancestors, so a node added under a collapsed parent
				// becomes visible.
				tree.scrollPathToVisible(new TreePath((object[])childNode.getPath()));
			}
			return childNode;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 98, 233, 61, 204, 113, 114, 210, 151,
			114, 114, 114, 141, 114, 110, 105
		})]
		public DynamicTree()
		{
			// Kept only to beep when a removal request cannot be carried out.
			toolkit = Toolkit.getDefaultToolkit();
			rootNode = new DefaultMutableTreeNode("Root Node");
			treeModel = new DefaultTreeModel(rootNode);
			// Registered on the model before the JTree is built, so this listener hears every
			// model event from the start.
			treeModel.addTreeModelListener(new CTreeModelListener(this));
			tree = new JTree(treeModel);
			tree.getSelectionModel().setSelectionMode(1);
			tree.addTreeSelectionListener(new CTreeSelectionListener(this));
			tree.addMouseListener(new CMouseListener(this));
			tree.setShowsRootHandles(true);
			JScrollPane scrollPane = new JScrollPane(tree);
			setLayout(new GridLayout(1, 0));
			this.@add(scrollPane);
		}

		[LineNumberTable(new byte[] { 159, 129, 98, 108, 110 })]
		public virtual void clear()
		{
			// Dropping children directly on the node bypasses the model's events, so reload is
			// needed for the view to drop the old rows.
			rootNode.removeAllChildren();
			treeModel.reload();
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 112, 108, 108, 232, 70, 108, 109,
			112, 191, 21, 104, 108, 110, 108, 191, 24
		})]
		public virtual void rePopulate(CServer aServer)
		{
			System.Console.WriteLine("rePopulate");

			rootNode.removeAllChildren();
			// Reloading before adding avoids showing stale rows while the new nodes are inserted.
			treeModel.reload();

			java.util.Enumeration e = aServer.getConns();
			while (e.hasMoreElements())
			{
				CConn cn = (CConn)e.nextElement();
				// The returned node is kept so the connection's channels can be attached beneath
				// it.
				DefaultMutableTreeNode dtmCnx = addObject(rootNode, cn, true);
				System.Console.WriteLine("add node Conn [" + cn.getName() + "]");

				java.util.Enumeration cnf = cn.getChanels();
				while (cnf.hasMoreElements())
				{
					CChanel tv = (CChanel)cnf.nextElement();
					addObject(dtmCnx, tv, true);
					System.Console.WriteLine("add node Chanel [" + tv.getName() + "]");
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 66, 109, 100, 109, 109, 100, 111, 194,
			110
		})]
		public virtual void removeCurrentNode()
		{
			TreePath selectionPath = tree.getSelectionPath();
			if (selectionPath != null)
			{
				DefaultMutableTreeNode currentNode =
					(DefaultMutableTreeNode)selectionPath.getLastPathComponent();
				MutableTreeNode parentNode = (MutableTreeNode)currentNode.getParent();
				// Only the root has no parent, so this check keeps the root from being removed.
				if (parentNode != null)
				{
					treeModel.removeNodeFromParent(currentNode);
					return;
				}
			}
			toolkit.beep();
		}

		[LineNumberTable(new byte[] { 159, 115, 130, 99, 141, 100, 170, 141 })]
		public virtual DefaultMutableTreeNode addObject(object child)
		{
			DefaultMutableTreeNode parentNode = null;
			TreePath selectionPath = tree.getSelectionPath();
			if (selectionPath == null)
			{
				parentNode = rootNode;
			}
			else
			{
				parentNode = (DefaultMutableTreeNode)selectionPath.getLastPathComponent();
			}
			return addObject(parentNode, child, true);
		}

		[LineNumberTable(124)]
		public virtual DefaultMutableTreeNode addObject(DefaultMutableTreeNode parent, object child)
		{
			return addObject(parent, child, false);
		}

		[HideFromJava]
		static DynamicTree()
		{
			JPanel.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		protected DynamicTree(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[NameSig("rePopulate", "(Lcom.lornetro.testers.gui.jtree_a.CServer;)V")]
		public void rePopulate(object aServer)
		{
			rePopulate((CServer)aServer);
		}

		[SpecialName]
		public static void dw()
		{ }

		[Implements(new string[] { "java.awt.event.MouseListener" })]
		internal class CMouseListener : java.lang.Object, MouseListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTree dynamicTree;

			[LineNumberTable(new byte[] { 159, 100, 130, 127, 39 })]
			internal virtual void saySomething(string eventDescription, MouseEvent e)
			{
				Console.WriteLine(eventDescription + " detected on " + ((ComponentEvent)e).getComponent().getClass().getName() + ".");
			}

			[LineNumberTable(new byte[] { 159, 106, 130, 104, 105 })]
			internal CMouseListener(DynamicTree dynamicTree)
			{
				this.dynamicTree = dynamicTree;
			}

			[LineNumberTable(152)]
			public virtual void mousePressed(MouseEvent e)
			{
			}

			[LineNumberTable(156)]
			public virtual void mouseReleased(MouseEvent e)
			{
			}

			[LineNumberTable(160)]
			public virtual void mouseEntered(MouseEvent e)
			{
			}

			[LineNumberTable(164)]
			public virtual void mouseExited(MouseEvent e)
			{
			}

			[LineNumberTable(new byte[] { 159, 101, 162, 127, 41 })]
			public virtual void mouseClicked(MouseEvent e)
			{
				// The click count lets a double click be told apart, e.g. it logs 2 for the second
				// click of a double click.
				saySomething("Mouse clicked (# of clicks: " + e.getClickCount() + ") rightButton(" + (SwingUtilities.isRightMouseButton(e) ? "true" : "false") + ")", e);
			}
		}

		[Implements(new string[] { "javax.swing.event.TreeModelListener" })]
		internal class CTreeModelListener : java.lang.Object, TreeModelListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTree dynamicTree;

			[LineNumberTable(193)]
			internal CTreeModelListener(DynamicTree dynamicTree)
			{
				this.dynamicTree = dynamicTree;
			}

			[LineNumberTable(new byte[]
			{
				159, 93, 130, 242, 73, 106, 127, 6, 132, 112,
				127, 11
			})]
			public virtual void treeNodesChanged(TreeModelEvent e)
			{
				DefaultMutableTreeNode changedNode = (DefaultMutableTreeNode)e.getTreePath().getLastPathComponent();
				int childIndex;
				try
				{
					// When the event carries no child indices, indexing the null array throws a
					// NullPointerException, which is swallowed so the path's last component itself
					// is reported as the changed node.
					childIndex = e.getChildIndices()[0];
					changedNode = (DefaultMutableTreeNode)changedNode.getChildAt(childIndex);
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<java.lang.NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						// Any other failure, such as an index beyond the node's children, is
						// rethrown.
						throw;
					}
				}
				Console.WriteLine("The user has finished editing the node.");
				Console.WriteLine("New value: " + changedNode.getUserObject());
			}

			[LineNumberTable(216)]
			public virtual void treeNodesInserted(TreeModelEvent e)
			{
			}

			[LineNumberTable(219)]
			public virtual void treeNodesRemoved(TreeModelEvent e)
			{
			}

			[LineNumberTable(222)]
			public virtual void treeStructureChanged(TreeModelEvent e)
			{
			}
		}

		[Implements(new string[] { "javax.swing.event.TreeSelectionListener" })]
		internal class CTreeSelectionListener : java.lang.Object, TreeSelectionListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTree dynamicTree;

			[LineNumberTable(174)]
			internal CTreeSelectionListener(DynamicTree dynamicTree)
			{
				this.dynamicTree = dynamicTree;
			}

			[LineNumberTable(new byte[]
			{
				159, 98, 130, 151, 133, 104, 105, 104, 127, 6,
				131, 159, 8
			})]
			public virtual void valueChanged(TreeSelectionEvent e)
			{
				DefaultMutableTreeNode selectedNode =
					(DefaultMutableTreeNode)dynamicTree.tree.getLastSelectedPathComponent();
				// Null when the selection was cleared, for example after the selected node was
				// removed.
				if (selectedNode != null)
				{
					object userObject = selectedNode.getUserObject();
					// A connection with no channels is also a leaf, but its user object is not a
					// CChanel, so it takes the else branch.
					if (selectedNode.isLeaf() && userObject is CChanel)
					{
						CChanel cChanel = (CChanel)userObject;
						Console.WriteLine("Feuille:" + cChanel);
					}
					else
					{
						Console.WriteLine("Neoud:" + userObject);
					}
				}
			}
		}
	}
}
