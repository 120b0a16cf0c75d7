/*
 * Two JMX MBean interfaces. The first wraps an observable object with its ObjectName, register
 * name, class name and id; the second exposes a name and getNbCreate as Strings. The names end in
 * MBean, as JMX standard MBeans require.
 */
using System;
using javax.management;

namespace com.lornetro.util.jmx
{
    public interface IJmxObjectMBean
    {
        #region Methodes
        Object getObservable();
        ObjectName getObjectName();
        void setObservable(Object obj);
        String getRegisterName();
        String getObservableClassName();
        String getIdObservable();
        #endregion
    }

    public interface JmxInfoMBean
    {
        #region Methodes
        String getName();
        String getNbCreate();
        #endregion
    }
}
