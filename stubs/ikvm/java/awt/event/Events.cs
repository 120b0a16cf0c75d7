// Stand-in for java.awt.event of the Java class library: the events and listener interfaces the
// library's dialogs and testers name (nothing fires them but the code itself).
using System;
using System.Runtime.Serialization;

namespace java.awt.@event
{
    public interface ActionListener : java.util.EventListener
    {
        void actionPerformed(ActionEvent e);
    }

    public interface MouseListener : java.util.EventListener
    {
        void mouseClicked(MouseEvent e);
        void mousePressed(MouseEvent e);
        void mouseReleased(MouseEvent e);
        void mouseEntered(MouseEvent e);
        void mouseExited(MouseEvent e);
    }

    public interface WindowListener : java.util.EventListener
    {
        void windowOpened(WindowEvent e);
        void windowClosing(WindowEvent e);
        void windowClosed(WindowEvent e);
        void windowIconified(WindowEvent e);
        void windowDeiconified(WindowEvent e);
        void windowActivated(WindowEvent e);
        void windowDeactivated(WindowEvent e);
    }

    public abstract class WindowAdapter : java.lang.Object, WindowListener
    {
        public virtual void windowOpened(WindowEvent e) { }
        public virtual void windowClosing(WindowEvent e) { }
        public virtual void windowClosed(WindowEvent e) { }
        public virtual void windowIconified(WindowEvent e) { }
        public virtual void windowDeiconified(WindowEvent e) { }
        public virtual void windowActivated(WindowEvent e) { }
        public virtual void windowDeactivated(WindowEvent e) { }
    }

    [Serializable]
    public class ActionEvent : java.awt.AWTEvent
    {
        public const int ACTION_PERFORMED = 1001;
        private readonly string pCommand;

        public ActionEvent(object source, int id, string command) : base(source, id) { pCommand = command; }

        protected ActionEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getActionCommand() { return pCommand; }
    }

    [Serializable]
    public class WindowEvent : java.awt.AWTEvent
    {
        public const int WINDOW_OPENED = 200;
        public const int WINDOW_CLOSING = 201;
        public const int WINDOW_CLOSED = 202;
        public const int WINDOW_ICONIFIED = 203;
        public const int WINDOW_DEICONIFIED = 204;
        public const int WINDOW_ACTIVATED = 205;
        public const int WINDOW_DEACTIVATED = 206;

        public WindowEvent(java.awt.Window source, int id) : base(source, id) { }

        protected WindowEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual java.awt.Window getWindow() { return (java.awt.Window)getSource(); }
    }

    [Serializable]
    public class ComponentEvent : java.awt.AWTEvent
    {
        public ComponentEvent(java.awt.Component source, int id) : base(source, id) { }

        protected ComponentEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual java.awt.Component getComponent() { return getSource() as java.awt.Component; }
    }

    [Serializable]
    public abstract class InputEvent : ComponentEvent
    {
        protected InputEvent(java.awt.Component source, int id) : base(source, id) { }

        protected InputEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class MouseEvent : InputEvent
    {
        public const int BUTTON1 = 1;
        public const int BUTTON2 = 2;
        public const int BUTTON3 = 3;
        public const int MOUSE_CLICKED = 500;
        private readonly int pX, pY, pClickCount, pButton;

        /// <summary>
        /// The when, modifiers and popupTrigger arguments are dropped, so this event cannot report
        /// them the way Java's getWhen, getModifiers and isPopupTrigger do.
        /// </summary>
        public MouseEvent(java.awt.Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger, int button) : base(source, id)
        {
            pX = x;
            pY = y;
            pClickCount = clickCount;
            pButton = button;
        }

        protected MouseEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual int getX() { return pX; }
        public virtual int getY() { return pY; }
        public virtual java.awt.Point getPoint() { return new java.awt.Point(pX, pY); }
        public virtual int getClickCount() { return pClickCount; }
        public virtual int getButton() { return pButton; }
    }
}
