/*
 * Holds the configuration key template that decides whether the module is enabled.
 */
using BeldeLix.Console.Comm.Client;
using System;

namespace BeldeLix.Console.AdxAdmin
{
    public static class AdxAdminCST
    {

        public static readonly string CST_MODULE_ADXADMIN_ENABLED_KEY = "config.{0}.module.enabled";
    }
}
