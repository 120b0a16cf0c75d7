/*
 * Format templates for the Java server module's enabled and reset-enabled configuration keys; each
 * {0} placeholder takes a value substituted before use.
 */
using BeldeLix.Console.Resources.Configuration;
using System;

namespace BeldeLix.Console.JavaServer
{
    public static class JavaServerCST
    {
        //Clés de configuration du module
        public static readonly String CST_MODULE_JAVASERVER_ENABLED_KEY = "config.{0}.module.enabled";

        //Agent javaserver
        public static readonly String CST_MODULE_JAVASERVER_FORCERESET_ENABLED_KEY = "config.{0}.configuration.resetenabled";
    }
}
