using System;
using System.Configuration;
using System.IO;
using Sage.fcs.client;

namespace MiroLin.Tech.BL.FCS
{
    /// <summary>
    /// The Sage FCS5 sign-in services as the client library (Sage.fcs.client) is configured: its
    /// Sage.fcs.client.dll.config beside the application's assemblies names the http and https host of each service.
    /// </summary>
    public class FCS5Client
    {
        private const string ClientConfigFile = "Sage.fcs.client.dll.config";

        /// <summary>The authentication server's URL for the scheme ("http" or "https"); null when the client is not configured.</summary>
        public static string GetSCASServerURL(string scheme) => GetServiceHost(scheme, "SCASServer");

        /// <summary>The data transfer server's URL for the scheme; null when the client is not configured.</summary>
        public static string GetSCDTSServerURL(string scheme) => GetServiceHost(scheme, "SCDTSServer");

        /// <summary>True when the sign-in client is set up beside the application (its config names an authentication server).</summary>
        public static bool IsUsed => GetSCASServerURL("https") != null || GetSCASServerURL("http") != null;

        private readonly SageFcsClient _client = new SageFcsClient();

        /// <summary>A client signed in to the workgroup as this product's service (the certificate the client's config names).</summary>
        public static FCS5Client GetNewClient(string workgroup)
        {
            var res = new FCS5Client();
            res._client.DoLoginService(new DoLoginServiceReq { servicename = ServiceName.SXA, workgroup = workgroup });
            return res;
        }

        /// <summary>The sign-in server's authorization of the signed-in user.</summary>
        public string LoggedUserToken => (_client.Token as Token)?.SageAuth;

        public string LoggedUserName => (_client.Token as Token)?.SageUsr;

        /// <summary>The service's authorization handed to a user of the workgroup that the sign-in server knows.</summary>
        public string GenerateUserToken(string userName)
        {
            _client.CheckUser(new CheckUserReq { user = userName, ctrlpwd = false });
            return LoggedUserToken;
        }

        private static string GetServiceHost(string scheme, string service)
        {
            var dir = AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory;
            var path = Path.Combine(dir, ClientConfigFile);
            if (!File.Exists(path))
                return null;
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = path }, ConfigurationUserLevel.None);
            // Only "http" selects the http host, as in the client itself.
            var key = (string.Equals(scheme, "http", StringComparison.Ordinal) ? "http" : "https") + "_servicehost_" + service;
            return config.AppSettings.Settings[key]?.Value;
        }
    }
}
