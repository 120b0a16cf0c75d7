/*
 * Builds a window that holds a DynamicTree panel with a column of four buttons on its right edge.
 * The tree starts with two parents, each holding two children. Each button's listener keeps a
 * reference to the tree panel and makes one call on it: Add inserts a numbered node under the
 * current selection, or under the root when nothing is selected; Remove deletes the selected node;
 * Clear empties the root; and Test rebuilds the tree from a server's connections. The Add listener
 * also reads and increments the demo's newNodeSuffix counter. main wires everything into a frame
 * and shows it.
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
using javax.swing.tree;

#pragma warning disable CS0109, CS1720




namespace com.lornetro.testers.gui.jtree_a
{
	/// <summary>
	/// Demo panel with a tree and Add, Remove, Clear and Test buttons down the right edge.
	/// </summary>
	[Serializable]
	public class DynamicTreeDemo : JPanel
	{
		/// <summary>
		/// Keep unchanged so previously serialized panels still deserialize.
		/// </summary>
		private const long serialVersionUID = 3257564005773292597L;

		/// <summary>
		/// Fills a fresh tree with a fixed two-level sample. The two-argument addObject passes
		/// shouldBeVisible as false, so no path is scrolled into view while the panel is still
		/// being built.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 125, 130, 108, 108, 108, 204, 107, 139, 107,
			139, 107, 107
		})]
		public virtual void populateTree(DynamicTree treePanel)
		{
			string parent1Name = "Parent 1";
			string parent2Name = "Parent 2";
			string child1Name = "Child 1";
			string child2Name = "Child 2";
			// A null parent makes addObject attach the node directly under the tree's root, so
			// both parents become top-level nodes.
			DefaultMutableTreeNode parent1 = treePanel.addObject(null, parent1Name);
			DefaultMutableTreeNode parent2 = treePanel.addObject(null, parent2Name);
			treePanel.addObject(parent1, child1Name);
			treePanel.addObject(parent1, child2Name);
			// The child name strings are reused under the second parent. Each call wraps the
			// string in a new node, so the same label can appear twice.
			treePanel.addObject(parent2, child1Name);
			treePanel.addObject(parent2, child2Name);
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 162, 233, 60, 232, 70, 103, 136, 108, 
			238, 70, 108, 238, 70, 109, 239, 69, 109, 239, 
			70, 108, 118, 141, 104, 111, 106, 106, 107, 107, 
			112
		})]
		public DynamicTreeDemo(JFrame frame)
		{
			// Suffix for added nodes: the first Add gives "New Node 1", the next "New Node 2", and
			// so on.
			newNodeSuffix = 1;
			DynamicTree treePanel = new DynamicTree();
			// The tree is seeded before the buttons exist, so the sample nodes are already present
			// when the panel is first shown.
			populateTree(treePanel);
			JButton addButton = new JButton("Add");
			addButton.addActionListener(new AddButtonListener(this, treePanel));
			JButton removeButton = new JButton("Remove");
			removeButton.addActionListener(new RemoveButtonListener(this, treePanel));
			JButton clearButton = new JButton("Clear");
			clearButton.addActionListener(new ClearButtonListener(this, treePanel));
			JButton testButton = new JButton("Test");
			testButton.addActionListener(new TestButtonListener(this, treePanel));
			setLayout(new BorderLayout());
			// Gives the pack call in main a starting size of 300 by 150 for the tree.
			treePanel.setPreferredSize(new Dimension(300, 150));
			// In BorderLayout the center area takes whatever space the east-side button column
			// leaves. Resizing the window therefore grows the tree, not the buttons.
			this.@add(treePanel, "Center");
			JPanel buttonPanel = new JPanel();
			// One column, so the four buttons stack vertically at equal height.
			buttonPanel.setLayout(new GridLayout(0, 1));
			buttonPanel.@add(addButton);
			buttonPanel.@add(removeButton);
			buttonPanel.@add(clearButton);
			buttonPanel.@add(testButton);
			this.@add(buttonPanel, "East");
		}

		[LineNumberTable(new byte[] { 159, 120, 98, 108, 104, 110, 110, 236, 69, 103, 106 })]
		public static void main(string[] args)
		{
			// Entry point: builds the frame, packs it to the preferred sizes and shows it.
			JFrame jFrame = new JFrame("DynamicTreeDemo");
			Container contentPane = jFrame.getContentPane();
			// A 1-by-1 grid stretches the single demo panel to fill the frame's content pane.
			contentPane.setLayout(new GridLayout(1, 1));
			contentPane.@add(new DynamicTreeDemo(jFrame));
			// Ends the process when the window closes.
			jFrame.addWindowListener(new WindowCloser());
			// pack sizes the frame from the preferred sizes of its contents, so it must run after
			// the demo panel has been added.
			jFrame.pack();
			jFrame.setVisible(true);
		}

		[HideFromJava]
		static DynamicTreeDemo()
		{
			JPanel.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		protected DynamicTreeDemo(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[SpecialName]
		public static void eb()
		{ }

		/// <summary>
		/// Read and incremented only by AddButtonListener, through its demo reference.
		/// </summary>
		private int newNodeSuffix;

		[EnclosingMethod(null, "<init>", "(Ljavax.swing.JFrame;)V")]
		[Implements(new string[] { "java.awt.event.ActionListener" })]
		[SpecialName]
		internal class AddButtonListener : java.lang.Object, ActionListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTree treePanel;

			// The reference lets the listener update the counter field on the demo that created
			// it.
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTreeDemo demo;

			[LineNumberTable(29)]
			internal AddButtonListener(DynamicTreeDemo dynamicTreeDemo, DynamicTree dynamicTree)
			{
				demo = dynamicTreeDemo;
				treePanel = dynamicTree;
			}

			[LineNumberTable(new byte[] { 159, 135, 162, 127, 18 })]
			public virtual void actionPerformed(ActionEvent e)
			{
				// The suffix is read and then incremented, so each added node gets a new number.
				treePanel.addObject("New Node " + demo.newNodeSuffix++);
			}
		}

		[EnclosingMethod(null, "<init>", "(Ljavax.swing.JFrame;)V")]
		[Implements(new string[] { "java.awt.event.ActionListener" })]
		[SpecialName]
		internal class RemoveButtonListener : java.lang.Object, ActionListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTree treePanel;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTreeDemo demo;

			[LineNumberTable(36)]
			internal RemoveButtonListener(DynamicTreeDemo dynamicTreeDemo, DynamicTree dynamicTree)
			{
				demo = dynamicTreeDemo;
				treePanel = dynamicTree;
			}

			[LineNumberTable(new byte[] { 159, 133, 130, 110 })]
			public virtual void actionPerformed(ActionEvent e)
			{
				// When nothing is selected, or the selection is the root (it has no parent), the
				// tree panel beeps instead of removing anything.
				treePanel.removeCurrentNode();
			}
		}

		[EnclosingMethod(null, "<init>", "(Ljavax.swing.JFrame;)V")]
		[Implements(new string[] { "java.awt.event.ActionListener" })]
		[SpecialName]
		internal class ClearButtonListener : java.lang.Object, ActionListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTree treePanel;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTreeDemo demo;

			[LineNumberTable(43)]
			internal ClearButtonListener(DynamicTreeDemo dynamicTreeDemo, DynamicTree dynamicTree)
			{
				demo = dynamicTreeDemo;
				treePanel = dynamicTree;
			}

			[LineNumberTable(new byte[] { 159, 131, 98, 110 })]
			public virtual void actionPerformed(ActionEvent e)
			{
				// The root node survives; only its children are dropped, and the model is reloaded
				// so the view stops showing them.
				treePanel.clear();
			}
		}

		[EnclosingMethod(null, "<init>", "(Ljavax.swing.JFrame;)V")]
		[Implements(new string[] { "java.awt.event.ActionListener" })]
		[SpecialName]
		internal class TestButtonListener : java.lang.Object, ActionListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTree treePanel;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DynamicTreeDemo demo;

			[LineNumberTable(49)]
			internal TestButtonListener(DynamicTreeDemo dynamicTreeDemo, DynamicTree dynamicTree)
			{
				demo = dynamicTreeDemo;
				treePanel = dynamicTree;
			}

			[LineNumberTable(new byte[] { 159, 130, 162, 115 })]
			public virtual void actionPerformed(ActionEvent e)
			{
				// Replaces every node, including the demo nodes, with the connections and channels
				// of CServer.getServerOne().
				treePanel.rePopulate(CServer.getServerOne());
			}
		}

		[EnclosingMethod(null, "main", "([Ljava.lang.String;)V")]
		[SpecialName]
		internal class WindowCloser : WindowAdapter
		{
			[LineNumberTable(93)]
			internal WindowCloser()
			{
			}

			[LineNumberTable(new byte[] { 159, 119, 162, 105 })]
			public override void windowClosing(WindowEvent e)
			{
				// Status 0 ends the whole process, including the Swing event thread, which would
				// otherwise keep the application running after the window closes.
				java.lang.System.exit(0);
			}
		}
	}
}
