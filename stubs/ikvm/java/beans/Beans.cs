// Stand-in for java.beans of the Java class library: property change events and listeners, and
// the property editor base class.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace java.beans
{
    public interface PropertyChangeListener : java.util.EventListener
    {
        void propertyChange(PropertyChangeEvent evt);
    }

    [Serializable]
    public class PropertyChangeEvent : java.util.EventObject
    {
        private readonly string pPropertyName;
        private readonly object pOldValue;
        private readonly object pNewValue;

        public PropertyChangeEvent(object source, string propertyName, object oldValue, object newValue) : base(source)
        {
            pPropertyName = propertyName;
            pOldValue = oldValue;
            pNewValue = newValue;
        }

        protected PropertyChangeEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getPropertyName() { return pPropertyName; }
        public virtual object getOldValue() { return pOldValue; }
        public virtual object getNewValue() { return pNewValue; }
    }

    /// <summary>Keeps the listeners of a bean and sends them its property changes.</summary>
    [Serializable]
    public class PropertyChangeSupport : java.lang.Object
    {
        private readonly object pSource;
        private readonly List<PropertyChangeListener> pListeners = new List<PropertyChangeListener>();
        private readonly Dictionary<string, List<PropertyChangeListener>> pNamed = new Dictionary<string, List<PropertyChangeListener>>();

        public PropertyChangeSupport(object sourceBean)
        {
            if (sourceBean == null) throw new java.lang.NullPointerException();
            pSource = sourceBean;
        }

        /// <summary>
        /// Every listener added here goes into the general list and hears every property. Java's
        /// PropertyChangeSupport instead files a PropertyChangeListenerProxy under the property
        /// name that the proxy carries. So in this stub such a proxy hears all changes, not only
        /// those of its own property.
        /// </summary>
        public virtual void addPropertyChangeListener(PropertyChangeListener listener)
        {
            if (listener == null) return;
            lock (pListeners) pListeners.Add(listener);
        }

        public virtual void removePropertyChangeListener(PropertyChangeListener listener)
        {
            lock (pListeners) pListeners.Remove(listener);
        }

        public virtual void addPropertyChangeListener(string propertyName, PropertyChangeListener listener)
        {
            if (listener == null || propertyName == null) return;
            lock (pListeners)
            {
                if (!pNamed.TryGetValue(propertyName, out var list)) pNamed[propertyName] = list = new List<PropertyChangeListener>();
                list.Add(listener);
            }
        }

        public virtual void removePropertyChangeListener(string propertyName, PropertyChangeListener listener)
        {
            lock (pListeners)
            {
                if (propertyName != null && pNamed.TryGetValue(propertyName, out var list)) list.Remove(listener);
            }
        }

        public virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
        {
            if (oldValue != null && newValue != null && java.lang.Object.instancehelper_equals(oldValue, newValue)) return;
            firePropertyChange(new PropertyChangeEvent(pSource, propertyName, oldValue, newValue));
        }

        public virtual void firePropertyChange(string propertyName, int oldValue, int newValue)
        {
            if (oldValue != newValue) firePropertyChange(propertyName, java.lang.Integer.valueOf(oldValue), java.lang.Integer.valueOf(newValue));
        }

        public virtual void firePropertyChange(string propertyName, bool oldValue, bool newValue)
        {
            if (oldValue != newValue) firePropertyChange(propertyName, java.lang.Boolean.valueOf(oldValue), java.lang.Boolean.valueOf(newValue));
        }

        public virtual void firePropertyChange(PropertyChangeEvent evt)
        {
            object oldValue = evt.getOldValue(), newValue = evt.getNewValue();
            if (oldValue != null && newValue != null && java.lang.Object.instancehelper_equals(oldValue, newValue)) return;
            var targets = new List<PropertyChangeListener>();
            lock (pListeners)
            {
                targets.AddRange(pListeners);
                string name = evt.getPropertyName();
                if (name != null && pNamed.TryGetValue(name, out var list)) targets.AddRange(list);
            }
            foreach (PropertyChangeListener l in targets) l.propertyChange(evt);
        }

        public virtual bool hasListeners(string propertyName)
        {
            lock (pListeners)
            {
                return pListeners.Count > 0 || (propertyName != null && pNamed.TryGetValue(propertyName, out var list) && list.Count > 0);
            }
        }
    }

    public interface PropertyEditor
    {
        void setValue(object value);
        object getValue();
        string getAsText();
        void setAsText(string text);
        string[] getTags();
        void addPropertyChangeListener(PropertyChangeListener listener);
        void removePropertyChangeListener(PropertyChangeListener listener);
    }

    /// <summary>Holds a value, turns it to and from text and tells listeners when it changes.</summary>
    public class PropertyEditorSupport : java.lang.Object, PropertyEditor
    {
        private object pValue;
        private object pSource;
        private readonly List<PropertyChangeListener> pListeners = new List<PropertyChangeListener>();

        public PropertyEditorSupport()
        {
            pSource = this;
        }

        public PropertyEditorSupport(object source)
        {
            if (source == null) throw new java.lang.NullPointerException();
            pSource = source;
        }

        public virtual object getSource() { return pSource; }
        public virtual void setSource(object source) { pSource = source; }

        public virtual void setValue(object value)
        {
            pValue = value;
            firePropertyChange();
        }

        public virtual object getValue() { return pValue; }

        public virtual string getAsText()
        {
            return pValue == null ? null : java.lang.Object.instancehelper_toString(pValue);
        }

        public virtual void setAsText(string text)
        {
            if (pValue is string)
            {
                setValue(text);
                return;
            }
            throw new java.lang.IllegalArgumentException(text);
        }

        public virtual string[] getTags() { return null; }

        public virtual void addPropertyChangeListener(PropertyChangeListener listener)
        {
            if (listener != null) lock (pListeners) pListeners.Add(listener);
        }

        public virtual void removePropertyChangeListener(PropertyChangeListener listener)
        {
            lock (pListeners) pListeners.Remove(listener);
        }

        public virtual void firePropertyChange()
        {
            PropertyChangeListener[] targets;
            lock (pListeners) targets = pListeners.ToArray();
            var evt = new PropertyChangeEvent(pSource, null, null, null);
            foreach (PropertyChangeListener l in targets) l.propertyChange(evt);
        }
    }
}
