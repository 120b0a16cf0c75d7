// Stand-in for java.awt of the Java class library, used only by the library's own dialogs, splash
// window and GUI testers: components keep their properties (size, location, text, children) but
// draw nothing and show nothing. Colours, fonts, sizes and the font list are real values.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace java.awt
{
    [Serializable]
    public class Dimension : java.lang.Object
    {
        public int width;
        public int height;

        public Dimension() { }
        public Dimension(int width, int height) { this.width = width; this.height = height; }
        public Dimension(Dimension d) : this(d.width, d.height) { }
        public virtual double getWidth() { return width; }
        public virtual double getHeight() { return height; }
        public virtual void setSize(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The class name is fixed text here, so a subclass still prints as java.awt.Dimension;
        /// Java builds that prefix from getClass().getName(), and the same holds for Point,
        /// Rectangle, Color and Font below.
        /// </summary>
        public override string toString() { return "java.awt.Dimension[width=" + width + ",height=" + height + "]"; }
    }

    [Serializable]
    public class Point : java.lang.Object
    {
        public int x;
        public int y;

        public Point() { }
        public Point(int x, int y) { this.x = x; this.y = y; }
        public virtual double getX() { return x; }
        public virtual double getY() { return y; }
        public override string toString() { return "java.awt.Point[x=" + x + ",y=" + y + "]"; }
    }

    [Serializable]
    public class Rectangle : java.lang.Object
    {
        public int x;
        public int y;
        public int width;
        public int height;

        public Rectangle() { }
        public Rectangle(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rectangle(Point p, Dimension d) : this(p.x, p.y, d.width, d.height) { }

        /// <summary>
        /// Plain int arithmetic is used, so results past the int range wrap around; Java's
        /// Rectangle.grow clamps them to Integer.MIN_VALUE and Integer.MAX_VALUE.
        /// </summary>
        public virtual void grow(int h, int v)
        {
            x -= h;
            y -= v;
            width += 2 * h;
            height += 2 * v;
        }

        public virtual Point getLocation() { return new Point(x, y); }
        public virtual Dimension getSize() { return new Dimension(width, height); }
        public override string toString() { return "java.awt.Rectangle[x=" + x + ",y=" + y + ",width=" + width + ",height=" + height + "]"; }
    }

    [Serializable]
    public class Color : java.lang.Object
    {
        public static readonly Color white = new Color(255, 255, 255);
        public static readonly Color WHITE = white;
        public static readonly Color lightGray = new Color(192, 192, 192);
        public static readonly Color LIGHT_GRAY = lightGray;
        public static readonly Color gray = new Color(128, 128, 128);
        public static readonly Color GRAY = gray;
        public static readonly Color darkGray = new Color(64, 64, 64);
        public static readonly Color DARK_GRAY = darkGray;
        public static readonly Color black = new Color(0, 0, 0);
        public static readonly Color BLACK = black;
        public static readonly Color red = new Color(255, 0, 0);
        public static readonly Color RED = red;
        public static readonly Color pink = new Color(255, 175, 175);
        public static readonly Color PINK = pink;
        public static readonly Color orange = new Color(255, 200, 0);
        public static readonly Color ORANGE = orange;
        public static readonly Color yellow = new Color(255, 255, 0);
        public static readonly Color YELLOW = yellow;
        public static readonly Color green = new Color(0, 255, 0);
        public static readonly Color GREEN = green;
        public static readonly Color magenta = new Color(255, 0, 255);
        public static readonly Color MAGENTA = magenta;
        public static readonly Color cyan = new Color(0, 255, 255);
        public static readonly Color CYAN = cyan;
        public static readonly Color blue = new Color(0, 0, 255);
        public static readonly Color BLUE = blue;

        private readonly int pValue;

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a)
        {
            if ((r | g | b | a) < 0 || r > 255 || g > 255 || b > 255 || a > 255)
            {
                throw new java.lang.IllegalArgumentException("Color parameter outside of expected range");
            }
            pValue = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public Color(int rgb) { pValue = unchecked((int)0xff000000) | rgb; }

        public virtual int getRed() { return (pValue >> 16) & 0xff; }
        public virtual int getGreen() { return (pValue >> 8) & 0xff; }
        public virtual int getBlue() { return pValue & 0xff; }
        public virtual int getAlpha() { return (pValue >> 24) & 0xff; }
        public virtual int getRGB() { return pValue; }
        public override bool equals(object obj) { return obj is Color c && c.pValue == pValue; }
        public override int hashCode() { return pValue; }
        public override string toString() { return "java.awt.Color[r=" + getRed() + ",g=" + getGreen() + ",b=" + getBlue() + "]"; }
    }

    [Serializable]
    public class Font : java.lang.Object
    {
        public const int PLAIN = 0;
        public const int BOLD = 1;
        public const int ITALIC = 2;

        protected internal string name;
        protected internal int style;
        protected internal int size;

        public Font(string name, int style, int size)
        {
            this.name = name ?? "Default";
            this.style = (style & ~0x03) == 0 ? style : 0;
            this.size = size;
        }

        public virtual string getName() { return name; }
        public virtual string getFontName() { return name + (style == PLAIN ? "" : (isBold() ? ".bold" : "") + (isItalic() ? ".italic" : "")); }
        public virtual string getFamily() { return name; }
        public virtual int getStyle() { return style; }
        public virtual int getSize() { return size; }
        public virtual bool isPlain() { return style == PLAIN; }
        public virtual bool isBold() { return (style & BOLD) != 0; }
        public virtual bool isItalic() { return (style & ITALIC) != 0; }

        /// <summary>
        /// The index of the first character this font cannot show, or -1. Without a glyph table
        /// at hand, Latin-1 text counts as shown by every font and anything beyond it as shown by
        /// none.
        /// </summary>
        public virtual int canDisplayUpTo(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] > '\u00ff') return i;
            }
            return -1;
        }

        public override string toString()
        {
            string s = isBold() ? (isItalic() ? "bolditalic" : "bold") : (isItalic() ? "italic" : "plain");
            return "java.awt.Font[family=" + getFamily() + ",name=" + name + ",style=" + s + ",size=" + size + "]";
        }
    }

    /// <summary>The fonts installed on this machine, as System.Drawing lists them.</summary>
    public class GraphicsEnvironment : java.lang.Object
    {
        private static readonly GraphicsEnvironment sLocal = new GraphicsEnvironment();

        protected GraphicsEnvironment() { }

        public static GraphicsEnvironment getLocalGraphicsEnvironment() { return sLocal; }

        /// <summary>
        /// Always true in this stub, while Java decides from the java.awt.headless property and
        /// whether a display is present.
        /// </summary>
        public static bool isHeadless() { return true; }

        /// <summary>
        /// Only installed families come back, sorted ordinally, and the array is empty when
        /// System.Drawing fails; Java's list also includes the logical families Serif, SansSerif,
        /// Monospaced, Dialog and DialogInput.
        /// </summary>
        public virtual string[] getAvailableFontFamilyNames()
        {
            var names = new List<string>();
            try
            {
                foreach (System.Drawing.FontFamily family in System.Drawing.FontFamily.Families) names.Add(family.Name);
            }
            catch (Exception)
            {
            }
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }

        /// <summary>
        /// One plain 1-point Font is made per family name, whereas Java returns one per installed
        /// font face, so its bold and italic faces appear as well.
        /// </summary>
        public virtual Font[] getAllFonts()
        {
            var fonts = new List<Font>();
            foreach (string name in getAvailableFontFamilyNames()) fonts.Add(new Font(name, Font.PLAIN, 1));
            return fonts.ToArray();
        }
    }

    public abstract class Image : java.lang.Object
    {
        public abstract int getWidth(java.awt.image.ImageObserver observer);
        public abstract int getHeight(java.awt.image.ImageObserver observer);
    }

    /// <summary>An image read with System.Drawing; only its size is used.</summary>
    internal sealed class BitmapImage : Image
    {
        private readonly int pWidth;
        private readonly int pHeight;

        internal BitmapImage(int aWidth, int aHeight) { pWidth = aWidth; pHeight = aHeight; }

        public override int getWidth(java.awt.image.ImageObserver observer) { return pWidth; }
        public override int getHeight(java.awt.image.ImageObserver observer) { return pHeight; }
    }

    public abstract class Graphics : java.lang.Object
    {
        public abstract void setColor(Color c);
        public abstract void setFont(Font font);
        public abstract void drawString(string str, int x, int y);
        public abstract bool drawImage(Image img, int x, int y, Color bgcolor, java.awt.image.ImageObserver observer);
        public virtual void fill3DRect(int x, int y, int width, int height, bool raised) { }
        public virtual void draw3DRect(int x, int y, int width, int height, bool raised) { }
    }

    public class Toolkit : java.lang.Object
    {
        private static readonly Toolkit sDefault = new Toolkit();

        protected Toolkit() { }

        public static Toolkit getDefaultToolkit() { return sDefault; }

        /// <summary>No sound device is used here.</summary>
        public virtual void beep() { }

        /// <summary>The size of the primary screen, or 1024x768 where there is no display.</summary>
        public virtual Dimension getScreenSize()
        {
            try
            {
                System.Drawing.Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                return new Dimension(bounds.Width, bounds.Height);
            }
            catch (Exception)
            {
                return new Dimension(1024, 768);
            }
        }
    }

    public class MediaTracker : java.lang.Object
    {
        /// <summary>
        /// Images are not tracked, and waitForID returns at once, unlike Java, where it blocks
        /// until the images with that id have finished loading.
        /// </summary>
        public MediaTracker(Component comp) { }
        public virtual void addImage(Image image, int id) { }
        public virtual void waitForID(int id) { }
    }

    public interface LayoutManager
    {
    }

    [Serializable]
    public class BorderLayout : java.lang.Object, LayoutManager
    {
        public const string NORTH = "North";
        public const string SOUTH = "South";
        public const string EAST = "East";
        public const string WEST = "West";
        public const string CENTER = "Center";

        public BorderLayout() { }
        /// <summary>
        /// The gaps are discarded here; Java keeps them for getHgap, getVgap and the layout.
        /// </summary>
        public BorderLayout(int hgap, int vgap) { }
    }

    [Serializable]
    public class GridLayout : java.lang.Object, LayoutManager
    {
        private int pRows;
        private int pCols;

        public GridLayout() : this(1, 0) { }

        public GridLayout(int rows, int cols)
        {
            if (rows == 0 && cols == 0) throw new java.lang.IllegalArgumentException("rows and cols cannot both be zero");
            pRows = rows;
            pCols = cols;
        }

        public virtual int getRows() { return pRows; }
        public virtual int getColumns() { return pCols; }
    }

    [Serializable]
    public class FlowLayout : java.lang.Object, LayoutManager
    {
        public const int LEFT = 0;
        public const int CENTER = 1;
        public const int RIGHT = 2;
        private int pAlign = CENTER;

        public FlowLayout() { }
        public FlowLayout(int align) { pAlign = align; }
        public virtual void setAlignment(int align) { pAlign = align; }
        public virtual int getAlignment() { return pAlign; }
    }

    [Serializable]
    public abstract class AWTEvent : java.util.EventObject
    {
        public const long WINDOW_EVENT_MASK = 0x40;
        public const long ACTION_EVENT_MASK = 0x80;
        public const long MOUSE_EVENT_MASK = 0x10;

        protected internal int id;

        protected AWTEvent(object source, int id) : base(source) { this.id = id; }

        protected AWTEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual int getID() { return id; }
    }

    /// <summary>A component that keeps its bounds, colours and listeners and draws nothing.</summary>
    [Serializable]
    public abstract class Component : java.lang.Object, java.awt.image.ImageObserver
    {
        private Container pParent;
        private int pX, pY, pWidth, pHeight;
        /// <summary>
        /// Every component starts visible here, windows included; in Java a Window, Frame or Dialog
        /// starts hidden until setVisible(true).
        /// </summary>
        private bool pVisible = true;
        private Color pBackground;
        private Color pForeground;
        private Font pFont;
        private Dimension pPreferredSize;
        private string pName;
        private readonly List<java.awt.@event.MouseListener> pMouseListeners = new List<java.awt.@event.MouseListener>();

        protected Component() { }

        protected Component(SerializationInfo info, StreamingContext context) { }

        public virtual Container getParent() { return pParent; }
        internal void setParent(Container aParent) { pParent = aParent; }
        public virtual string getName() { return pName; }
        public virtual void setName(string name) { pName = name; }
        public virtual bool isVisible() { return pVisible; }
        public virtual void setVisible(bool b) { pVisible = b; }
        public virtual Color getBackground() { return pBackground ?? pParent?.getBackground(); }
        public virtual void setBackground(Color c) { pBackground = c; }
        public virtual Color getForeground() { return pForeground ?? pParent?.getForeground(); }
        public virtual void setForeground(Color c) { pForeground = c; }
        public virtual Font getFont() { return pFont ?? pParent?.getFont(); }
        public virtual void setFont(Font f) { pFont = f; }
        public virtual Dimension getSize() { return new Dimension(pWidth, pHeight); }
        public virtual void setSize(int width, int height) { pWidth = width; pHeight = height; }
        public virtual void setSize(Dimension d) { setSize(d.width, d.height); }
        public virtual int getWidth() { return pWidth; }
        public virtual int getHeight() { return pHeight; }
        public virtual Point getLocation() { return new Point(pX, pY); }
        public virtual void setLocation(int x, int y) { pX = x; pY = y; }
        public virtual void setLocation(Point p) { setLocation(p.x, p.y); }
        public virtual Rectangle getBounds() { return new Rectangle(pX, pY, pWidth, pHeight); }
        public virtual void setBounds(int x, int y, int width, int height) { setLocation(x, y); setSize(width, height); }
        public virtual void setBounds(Rectangle r) { setBounds(r.x, r.y, r.width, r.height); }
        public virtual Dimension getPreferredSize() { return pPreferredSize ?? getSize(); }
        public virtual void setPreferredSize(Dimension preferredSize) { pPreferredSize = preferredSize; }
        public virtual void validate() { }
        public virtual void invalidate() { }
        /// <summary>
        /// Nothing is scheduled or drawn; Java's repaint queues a paint of the component.
        /// </summary>
        public virtual void repaint() { }
        public virtual void repaint(int x, int y, int width, int height) { }
        public virtual void paint(Graphics g) { }
        public virtual void update(Graphics g) { paint(g); }
        public virtual void requestFocus() { }
        /// <summary>
        /// Always false here; Java answers true while the image is still incomplete, until ALLBITS
        /// or ABORT is set in infoflags.
        /// </summary>
        public virtual bool imageUpdate(Image img, int infoflags, int x, int y, int w, int h) { return false; }
        /// <summary>
        /// Listeners are only stored; nothing here ever calls them, whereas Java dispatches mouse
        /// events to them.
        /// </summary>
        public virtual void addMouseListener(java.awt.@event.MouseListener l) { if (l != null) pMouseListeners.Add(l); }
        public virtual void removeMouseListener(java.awt.@event.MouseListener l) { pMouseListeners.Remove(l); }
        /// <summary>
        /// The mask is dropped; Java adds it to the component's event mask so that processEvent
        /// receives those events.
        /// </summary>
        protected internal void enableEvents(long eventsToEnable) { }
    }

    [Serializable]
    public class Container : Component
    {
        private readonly List<Component> pComponents = new List<Component>();
        private LayoutManager pLayout;

        public Container() { }

        protected Container(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual Component add(Component comp)
        {
            return add(comp, -1);
        }

        public virtual Component add(Component comp, int index)
        {
            comp.getParent()?.remove(comp);
            // An index below -1 or past the count appends the component here; Java throws
            // IllegalArgumentException for such a position.
            if (index < 0 || index > pComponents.Count) pComponents.Add(comp); else pComponents.Insert(index, comp);
            comp.setParent(this);
            return comp;
        }

        public virtual void add(Component comp, object constraints)
        {
            // The constraints, such as a BorderLayout region, are ignored and the component is
            // appended; Java hands them to the layout manager.
            add(comp, -1);
        }

        public virtual Component add(string name, Component comp)
        {
            // The name is dropped too; Java passes it to the layout manager's addLayoutComponent.
            return add(comp, -1);
        }

        public virtual void remove(Component comp)
        {
            if (pComponents.Remove(comp)) comp.setParent(null);
        }

        public virtual void removeAll()
        {
            foreach (Component c in pComponents) c.setParent(null);
            pComponents.Clear();
        }

        public virtual int getComponentCount() { return pComponents.Count; }
        /// <summary>
        /// An out-of-range n throws .NET's ArgumentOutOfRangeException here, not Java's
        /// ArrayIndexOutOfBoundsException.
        /// </summary>
        public virtual Component getComponent(int n) { return pComponents[n]; }
        public virtual Component[] getComponents() { return pComponents.ToArray(); }
        public virtual void setLayout(LayoutManager mgr) { pLayout = mgr; }
        public virtual LayoutManager getLayout() { return pLayout; }
    }

    [Serializable]
    public class Window : Container
    {
        private readonly List<java.awt.@event.WindowListener> pWindowListeners = new List<java.awt.@event.WindowListener>();

        /// <summary>
        /// The owner is discarded and nothing is checked; Java keeps the owner, and its Window
        /// constructors throw HeadlessException when headless.
        /// </summary>
        public Window(Frame owner) { }

        public Window(Window owner) { }

        protected Window() { }

        protected Window(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual void pack()
        {
            // With no layout pass, this takes the size set by setPreferredSize or keeps the
            // current size; Java's pack asks the layout manager for the preferred size of the
            // children.
            Dimension d = getPreferredSize();
            setSize(d.width, d.height);
        }

        /// <summary>
        /// This only hides the window; Java also releases native resources, disposes owned windows
        /// and sends WINDOW_CLOSED to the listeners.
        /// </summary>
        public virtual void dispose() { setVisible(false); }
        public virtual void toFront() { }

        public virtual void setLocationRelativeTo(Component c)
        {
            // A null component leaves the location unchanged here, whereas Java centres the window
            // on the screen.
            if (c == null) return;
            Rectangle r = c.getBounds();
            Dimension d = getSize();
            setLocation(r.x + (r.width - d.width) / 2, r.y + (r.height - d.height) / 2);
        }

        public virtual void addWindowListener(java.awt.@event.WindowListener l) { if (l != null) pWindowListeners.Add(l); }
        public virtual void removeWindowListener(java.awt.@event.WindowListener l) { pWindowListeners.Remove(l); }

        protected internal virtual void processWindowEvent(java.awt.@event.WindowEvent e)
        {
            foreach (var l in pWindowListeners.ToArray())
            {
                switch (e.getID())
                {
                    case java.awt.@event.WindowEvent.WINDOW_OPENED: l.windowOpened(e); break;
                    case java.awt.@event.WindowEvent.WINDOW_CLOSING: l.windowClosing(e); break;
                    case java.awt.@event.WindowEvent.WINDOW_CLOSED: l.windowClosed(e); break;
                    case java.awt.@event.WindowEvent.WINDOW_ICONIFIED: l.windowIconified(e); break;
                    case java.awt.@event.WindowEvent.WINDOW_DEICONIFIED: l.windowDeiconified(e); break;
                    case java.awt.@event.WindowEvent.WINDOW_ACTIVATED: l.windowActivated(e); break;
                    case java.awt.@event.WindowEvent.WINDOW_DEACTIVATED: l.windowDeactivated(e); break;
                }
            }
        }
    }

    [Serializable]
    public class Frame : Window
    {
        private string pTitle = "";
        private bool pResizable = true;

        public Frame() { }
        public Frame(string title) { pTitle = title ?? ""; }

        protected Frame(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getTitle() { return pTitle; }
        public virtual void setTitle(string title) { pTitle = title ?? ""; }
        public virtual bool isResizable() { return pResizable; }
        public virtual void setResizable(bool resizable) { pResizable = resizable; }
    }

    [Serializable]
    public class Dialog : Window
    {
        private string pTitle = "";
        private bool pModal;
        private bool pResizable = true;

        public Dialog(Frame owner) : base(owner) { }
        public Dialog(Frame owner, string title, bool modal) : base(owner) { pTitle = title ?? ""; pModal = modal; }

        protected Dialog() { }

        protected Dialog(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getTitle() { return pTitle; }
        public virtual void setTitle(string title) { pTitle = title ?? ""; }
        public virtual bool isModal() { return pModal; }
        public virtual void setModal(bool modal) { pModal = modal; }
        public virtual bool isResizable() { return pResizable; }
        public virtual void setResizable(bool resizable) { pResizable = resizable; }
    }
}
