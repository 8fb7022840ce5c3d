/*
 * Reads and writes the AppDomain data slot "APP_CONFIG_FILE", the configuration file path. The
 * getter casts, so a non-string value there throws InvalidCastException.
 */
using System;

namespace MiroLin.Tools.WinServiceHostTools
{
    public static class AppCurrentDomainHelper
    {
        private const string APP_DOMAIN_DATA_STRING = "APP_CONFIG_FILE";

        static public string AppConfigPath
        {
            get { return (string)AppDomain.CurrentDomain.GetData(APP_DOMAIN_DATA_STRING); }
            set { AppDomain.CurrentDomain.SetData(APP_DOMAIN_DATA_STRING, value); }
        }
    }
}
