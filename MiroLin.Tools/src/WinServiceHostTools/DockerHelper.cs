using System;
using System.IO;

namespace MiroLin.Tools.WinServiceHostTools
{
    public static class DockerHelper
    {
        /// <summary>True inside a container: the .NET container images set DOTNET_RUNNING_IN_CONTAINER, Docker creates /.dockerenv.</summary>
        public static bool IsAppRunningInContainer =>
            string.Equals(Environment.GetEnvironmentVariable("DOTNET_RUNNING_IN_CONTAINER"), "true", StringComparison.OrdinalIgnoreCase) || File.Exists("/.dockerenv");
    }
}
