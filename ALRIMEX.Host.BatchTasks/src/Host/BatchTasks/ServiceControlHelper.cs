/*
 * Gives the Windows service instance name and description from a shared service-control helper,
 * built once with this host's fixed base name and description.
 */
using MiroLin.Tools.WinServiceHostTools;

namespace Host.BatchTasks
{
    internal static class ServiceControlHelper
    {
        private const string SERVICE_CONTROL_NAME = "Contoso.BatchTasks";
        private const string SERVICE_CONTROL_DESC = "Host for batch tasks execution";

        private static readonly MiroLin.Tools.WinServiceHostTools.ServiceControlHelper _serviceControlHelper =
            new MiroLin.Tools.WinServiceHostTools.ServiceControlHelper(SERVICE_CONTROL_NAME, SERVICE_CONTROL_DESC);

        /// <summary>
        /// AppConfigHelper reads this as the event source name and falls back to a default if
        /// reading it throws.
        /// </summary>
        public static string InstanceName => _serviceControlHelper.InstanceName;

        public static string InstanceDesc => _serviceControlHelper.InstanceDesc;
    }
}
