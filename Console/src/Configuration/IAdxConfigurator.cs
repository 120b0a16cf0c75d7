/*
 * Declares a configurator that runs a pre-action on an argument list and then the configuration
 * itself, reporting progress through an event, an XML document and its own trace.
 */
using BeldeLix.Console.Traces;
using System;
using System.Collections.Generic;
using System.Xml;

namespace BeldeLix.Console.Configuration
{
    public interface IAdxConfigurator
    {
        bool LaunchPreAction(List<string> args);
        void LaunchConfigurator();
        event EventHandler ProgressChanged;
        XmlDocument XmlProgress { get; }
        string ConfiguratorParameters { get; }
        IMonitoredTrace ConfiguratorTrace { get; }
    }
}
