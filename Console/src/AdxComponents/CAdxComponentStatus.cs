/*
 * Lists the states a component's Status property can hold: IDLE, UPDATE, ACTIVE and UNKNOW.
 */
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Xml.XPath;

namespace BeldeLix.Console.AdxComponents
{
    /// <summary>
    /// Status d'un composant
    /// </summary>
    public enum CAdxComponentStatus
    {
        IDLE,
        UPDATE,
        ACTIVE,
        UNKNOW
    }
}
