/*
 * Extends ISerialiserHandler with one serialize call that takes the annotated object, a
 * java.util.Map, the value to serialize, a list of annotations and two further Objects, and
 * returns an Object.
 */
using System;
using System.Collections.Generic;

namespace com.lornetro.util.xml.serialiser
{
    public interface IXSerialiserHandler: ISerialiserHandler
    {
        #region Methodes
        Object serialize(
                Object annotedObject,
                java.util.Map mapAstr,
                Object toSerialize,
                java.util.List annotations,
                Object o, Object f);
        #endregion
    }
}
