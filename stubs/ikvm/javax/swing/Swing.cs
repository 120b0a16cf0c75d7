// Stand-in for javax.swing of the Java class library, used only by the library's own dialogs,
// splash window and GUI testers: components keep their state (text, children, listeners, styled
// text) but draw nothing and open no window; invokeLater runs the task on one background thread
// in order.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

namespace javax.swing
{
    public interface Icon
    {
        int getIconWidth();
        int getIconHeight();
    }

    [Serializable]
    public class ImageIcon : java.lang.Object, Icon
    {
        private readonly java.awt.Image pImage;
        private readonly string pDescription;

        public ImageIcon(java.net.URL location)
        {
            pDescription = location.toExternalForm();
            int width = -1, height = -1;
            try
            {
                var buffer = new System.IO.MemoryStream();
                javax.xml.JavaStreams.ToStream(location.openStream()).CopyTo(buffer);
                buffer.Position = 0;
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(buffer))
                {
                    width = image.Width;
                    height = image.Height;
                }
            }
            catch (Exception)
            {
            }
            pImage = new java.awt.BitmapImage(width, height);
        }

        public ImageIcon(java.awt.Image image)
        {
            pImage = image;
        }

        public virtual java.awt.Image getImage() { return pImage; }
        public virtual string getDescription() { return pDescription; }
        public virtual int getIconWidth() { return pImage.getWidth(null); }
        public virtual int getIconHeight() { return pImage.getHeight(null); }
        public override string toString() { return pDescription ?? base.toString(); }
    }

    [Serializable]
    public abstract class JComponent : java.awt.Container
    {
        private string pToolTipText;
        private bool pOpaque;

        protected JComponent() { }

        protected JComponent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual void setToolTipText(string text) { pToolTipText = text; }
        public virtual string getToolTipText() { return pToolTipText; }
        public virtual void setOpaque(bool isOpaque) { pOpaque = isOpaque; }
        public virtual bool isOpaque() { return pOpaque; }
        /// <summary>
        /// The border is dropped in this stub, unlike Swing, which keeps it for getBorder and
        /// painting. No layout or scrolling happens here either.
        /// </summary>
        public virtual void setBorder(javax.swing.border.Border border) { }
        public virtual void scrollRectToVisible(java.awt.Rectangle aRect) { }
        public virtual void revalidate() { }
    }

    [Serializable]
    public class JPanel : JComponent
    {
        public JPanel() { }

        public JPanel(java.awt.LayoutManager layout) { setLayout(layout); }

        protected JPanel(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>Runs the static initialiser (IKVM calls this from the classes that extend JPanel).</summary>
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }
    }

    [Serializable]
    public class JLabel : JComponent
    {
        private string pText;
        private Icon pIcon;

        public JLabel() : this("") { }
        public JLabel(string text) { pText = text; }

        protected JLabel(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getText() { return pText; }
        public virtual void setText(string text) { pText = text; }
        public virtual Icon getIcon() { return pIcon; }
        public virtual void setIcon(Icon icon) { pIcon = icon; }
    }

    [Serializable]
    public abstract class AbstractButton : JComponent
    {
        private string pText = "";
        private Icon pIcon;
        private string pActionCommand;
        private bool pEnabled = true;
        private readonly List<java.awt.@event.ActionListener> pListeners = new List<java.awt.@event.ActionListener>();

        protected AbstractButton() { }

        protected AbstractButton(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getText() { return pText; }
        public virtual void setText(string text) { pText = text; }
        public virtual Icon getIcon() { return pIcon; }
        public virtual void setIcon(Icon icon) { pIcon = icon; }
        public virtual bool isEnabled() { return pEnabled; }
        public virtual void setEnabled(bool b) { pEnabled = b; }
        public virtual string getActionCommand() { return pActionCommand ?? pText; }
        public virtual void setActionCommand(string command) { pActionCommand = command; }
        public virtual void addActionListener(java.awt.@event.ActionListener l) { if (l != null) pListeners.Add(l); }
        public virtual void removeActionListener(java.awt.@event.ActionListener l) { pListeners.Remove(l); }

        /// <summary>Fires an action event to the listeners, as a click would.</summary>
        public virtual void doClick()
        {
            // Listeners are called even when the button is disabled, unlike Swing, whose button
            // model ignores a click while disabled.
            var e = new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, getActionCommand());
            foreach (var l in pListeners.ToArray()) l.actionPerformed(e);
        }
    }

    [Serializable]
    public class JButton : AbstractButton
    {
        public JButton() { }
        public JButton(string text) { setText(text); }
        public JButton(Icon icon) { setIcon(icon); }

        protected JButton(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class JMenuItem : AbstractButton
    {
        public JMenuItem() { }
        public JMenuItem(string text) { setText(text); }

        protected JMenuItem(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class JMenu : JMenuItem
    {
        public JMenu() { }
        public JMenu(string s) : base(s) { }

        protected JMenu(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual JMenuItem add(JMenuItem menuItem)
        {
            // Items become children of the menu itself here, whereas Swing's JMenu puts them in
            // its popup menu, so getComponentCount and getComponent differ.
            base.add(menuItem);
            return menuItem;
        }

        /// <summary>
        /// Nothing is added in this stub, unlike Swing, which appends a separator to the popup
        /// menu.
        /// </summary>
        public virtual void addSeparator() { }
    }

    [Serializable]
    public class JMenuBar : JComponent
    {
        public JMenuBar() { }

        protected JMenuBar(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual JMenu add(JMenu c)
        {
            base.add(c);
            return c;
        }
    }

    [Serializable]
    public class JToolBar : JComponent
    {
        public JToolBar() { }

        protected JToolBar(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual void addSeparator() { }
    }

    [Serializable]
    public class JViewport : JComponent
    {
        public JViewport() { }

        protected JViewport(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual java.awt.Component getView() { return getComponentCount() == 0 ? null : getComponent(0); }

        public virtual void setView(java.awt.Component view)
        {
            removeAll();
            if (view != null) add(view);
        }
    }

    [Serializable]
    public class JScrollPane : JComponent
    {
        private readonly JViewport pViewport = new JViewport();

        public JScrollPane()
        {
            // Only the viewport becomes a child here; Swing's JScrollPane also adds its two scroll
            // bars as children.
            add(pViewport);
        }

        public JScrollPane(java.awt.Component view) : this()
        {
            pViewport.setView(view);
        }

        protected JScrollPane(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual JViewport getViewport() { return pViewport; }
        public virtual void setViewportView(java.awt.Component view) { pViewport.setView(view); }
    }

    [Serializable]
    public class JRootPane : JComponent
    {
        protected JRootPane(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public JRootPane() { }
    }

    public interface WindowConstants
    {
    }

    [Serializable]
    public class JFrame : java.awt.Frame, WindowConstants
    {
        public const int EXIT_ON_CLOSE = 3;
        /// <summary>
        /// The content pane is only held here and is not placed in a root pane as in Swing, and
        /// setContentPane takes null where Swing throws.
        /// </summary>
        private java.awt.Container pContentPane = new JPanel(new java.awt.BorderLayout());
        private JMenuBar pMenuBar;
        private int pCloseOperation = 1;

        public JFrame() { }
        public JFrame(string title) : base(title) { }

        protected JFrame(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual java.awt.Container getContentPane() { return pContentPane; }
        public virtual void setContentPane(java.awt.Container contentPane) { pContentPane = contentPane; }
        public virtual JMenuBar getJMenuBar() { return pMenuBar; }
        public virtual void setJMenuBar(JMenuBar menubar) { pMenuBar = menubar; }
        public virtual int getDefaultCloseOperation() { return pCloseOperation; }
        public virtual void setDefaultCloseOperation(int operation) { pCloseOperation = operation; }

        /// <summary>Passes the event on, then carries out the default close operation on closing.</summary>
        protected new virtual void processWindowEvent(java.awt.@event.WindowEvent e)
        {
            base.processWindowEvent(e);
            if (e.getID() != java.awt.@event.WindowEvent.WINDOW_CLOSING) return;
            switch (pCloseOperation)
            {
                case 1: setVisible(false); break;
                case 2: dispose(); break;
                case EXIT_ON_CLOSE: java.lang.System.exit(0); break;
            }
        }
    }

    [Serializable]
    public class JDialog : java.awt.Dialog, WindowConstants
    {
        private java.awt.Container pContentPane = new JPanel(new java.awt.BorderLayout());

        public JDialog() { }
        public JDialog(java.awt.Frame owner) : base(owner) { }
        public JDialog(java.awt.Frame owner, string title, bool modal) : base(owner, title, modal) { }

        protected JDialog(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual java.awt.Container getContentPane() { return pContentPane; }
        public virtual void setContentPane(java.awt.Container contentPane) { pContentPane = contentPane; }
    }

    [Serializable]
    public class JWindow : java.awt.Window
    {
        private java.awt.Container pContentPane = new JPanel(new java.awt.BorderLayout());

        public JWindow() { }
        public JWindow(java.awt.Frame owner) : base(owner) { }

        protected JWindow(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual java.awt.Container getContentPane() { return pContentPane; }
    }

    public class JOptionPane : JComponent
    {
        public const int ERROR_MESSAGE = 0;
        public const int INFORMATION_MESSAGE = 1;
        public const int WARNING_MESSAGE = 2;
        public const int QUESTION_MESSAGE = 3;
        public const int PLAIN_MESSAGE = -1;

        /// <summary>No dialog is shown here; the message goes to the error output instead.</summary>
        public static void showMessageDialog(java.awt.Component parentComponent, object message, string title, int messageType)
        {
            // The call returns at once, ignoring parent and message type, whereas Swing blocks
            // until the dialog is dismissed.
            Console.Error.WriteLine(title + ": " + message);
        }

        public static void showMessageDialog(java.awt.Component parentComponent, object message)
        {
            showMessageDialog(parentComponent, message, "Message", INFORMATION_MESSAGE);
        }
    }

    public class UIManager : java.lang.Object
    {
        private static string sLookAndFeel = "javax.swing.plaf.metal.MetalLookAndFeel";

        public static string getCrossPlatformLookAndFeelClassName() { return "javax.swing.plaf.metal.MetalLookAndFeel"; }
        public static string getSystemLookAndFeelClassName() { return getCrossPlatformLookAndFeelClassName(); }
        /// <summary>
        /// Only the name is stored; Swing loads and installs the class and throws if it cannot.
        /// </summary>
        public static void setLookAndFeel(string className) { sLookAndFeel = className; }
        public static string getLookAndFeelClassName() { return sLookAndFeel; }
    }

    public class SwingUtilities : java.lang.Object
    {
        private static readonly BlockingCollection<java.lang.Runnable> sQueue = new BlockingCollection<java.lang.Runnable>();
        private static Thread sDispatcher;
        private static readonly object sLock = new object();

        /// <summary>Runs aRunnable later on the one dispatch thread, in the order of the calls.</summary>
        public static void invokeLater(java.lang.Runnable doRun)
        {
            lock (sLock)
            {
                if (sDispatcher == null)
                {
                    // As a background thread it lets the process end with tasks still queued,
                    // whereas Java's event dispatch thread keeps the VM running.
                    sDispatcher = new Thread(Dispatch) { IsBackground = true, Name = "AWT-EventQueue-0" };
                    sDispatcher.Start();
                }
            }
            sQueue.Add(doRun);
        }

        public static bool isEventDispatchThread()
        {
            return Thread.CurrentThread == sDispatcher;
        }

        private static void Dispatch()
        {
            foreach (java.lang.Runnable r in sQueue.GetConsumingEnumerable())
            {
                try
                {
                    r.run();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Exception in thread \"AWT-EventQueue-0\" " + e);
                }
            }
        }

        /// <summary>
        /// Only getButton is checked, so a drag with the left button held gives false here, whereas
        /// Swing also tests BUTTON1_DOWN_MASK.
        /// </summary>
        public static bool isLeftMouseButton(java.awt.@event.MouseEvent e) { return e.getButton() == java.awt.@event.MouseEvent.BUTTON1; }
        public static bool isMiddleMouseButton(java.awt.@event.MouseEvent e) { return e.getButton() == java.awt.@event.MouseEvent.BUTTON2; }
        public static bool isRightMouseButton(java.awt.@event.MouseEvent e) { return e.getButton() == java.awt.@event.MouseEvent.BUTTON3; }
    }

    [Serializable]
    public class JTree : JComponent
    {
        private javax.swing.tree.TreeModel pModel;
        private javax.swing.tree.TreePath pSelection;
        private readonly List<javax.swing.@event.TreeSelectionListener> pListeners = new List<javax.swing.@event.TreeSelectionListener>();

        public JTree(javax.swing.tree.TreeModel newModel) { pModel = newModel; }

        protected JTree(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual javax.swing.tree.TreeModel getModel() { return pModel; }
        public virtual void setModel(javax.swing.tree.TreeModel newModel) { pModel = newModel; }
        public virtual javax.swing.tree.TreePath getSelectionPath() { return pSelection; }

        public virtual void setSelectionPath(javax.swing.tree.TreePath path)
        {
            var old = pSelection;
            pSelection = path;
            // An event fires even for an unchanged or null path and always marks it as added,
            // unlike Swing, which fires only on a change.
            var e = new javax.swing.@event.TreeSelectionEvent(this, path, true, old, path);
            foreach (var l in pListeners.ToArray()) l.valueChanged(e);
        }

        public virtual object getLastSelectedPathComponent() { return pSelection?.getLastPathComponent(); }
        public virtual void scrollPathToVisible(javax.swing.tree.TreePath path) { }
        public virtual void setEditable(bool flag) { }
        public virtual void setShowsRootHandles(bool newValue) { }
        public virtual void addTreeSelectionListener(javax.swing.@event.TreeSelectionListener tsl) { if (tsl != null) pListeners.Add(tsl); }
        /// <summary>
        /// A new, unconnected model comes back on each call, so its selections never reach the
        /// tree, unlike Swing, which returns the tree's own model.
        /// </summary>
        public virtual javax.swing.tree.TreeSelectionModel getSelectionModel() { return new javax.swing.tree.DefaultTreeSelectionModel(); }
    }

    [Serializable]
    public class JTextPane : javax.swing.text.JTextComponent
    {
        public JTextPane() : this(new javax.swing.text.DefaultStyledDocument()) { }

        public JTextPane(javax.swing.text.StyledDocument doc) { setDocument(doc); }

        protected JTextPane(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual javax.swing.text.StyledDocument getStyledDocument() { return (javax.swing.text.StyledDocument)getDocument(); }
        public virtual void setStyledDocument(javax.swing.text.StyledDocument doc) { setDocument(doc); }
        public virtual javax.swing.text.Style addStyle(string nm, javax.swing.text.Style parent) { return getStyledDocument().addStyle(nm, parent); }
        public virtual void removeStyle(string nm) { getStyledDocument().removeStyle(nm); }
        public virtual javax.swing.text.Style getStyle(string nm) { return getStyledDocument().getStyle(nm); }
        public virtual bool getScrollableTracksViewportWidth() { return true; }
    }
}
