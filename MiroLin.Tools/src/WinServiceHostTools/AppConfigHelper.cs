/*
 * Helpers for a Windows-service host. Command-line switches (install, uninstall, config path,
 * service name) are parsed once, when ArgsHelper is first touched, and exposed as static
 * properties. StoreKey and LoadKey keep secret strings as DPAPI-protected files under the user's
 * roaming AppData. Both derive the folder, file name and entropy from
 * AppCurrentDomainHelper.AppConfigPath and the key name, so a value reads back only under the same
 * config path, key name and Windows user. ClearAppConfigSetting blanks an appSettings entry in the
 * running executable's configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.Tools.WinServiceHostTools
{
	/// <remarks> Work only with *.exe configuration files </remarks>
	public class AppConfigHelper
	{
		protected AppConfigHelper()
		{
		}

		/// <summary>
		/// Each of these reads ArgsHelper, whose static constructor parses Environment.CommandLine
		/// on first use.
		/// </summary>
		public static bool IsInstall => ArgsHelper.IsInstallImpl;
		public static bool IsUnInstall => ArgsHelper.IsUnInstallImpl;
		public static bool IsSpecificConfig => ArgsHelper.IsSpecificConfigImpl;
		public static string SpecificConfigPath => ArgsHelper.SpecificConfigPathImpl;
		public static bool IsSpecificServiceName => ArgsHelper.IsSpecificServiceNameImpl;
		public static string SpecificServiceName => ArgsHelper.SpecificServiceNameImpl;

		public static bool IsInstallerAction => IsInstall || IsUnInstall;
		/// <summary>
		/// With "/config:c:\svc.config" this gives "/config:c:\svc.config". Without a /config
		/// switch the path is null, which concatenates to just "/config:".
		/// </summary>
		public static string SpecificConfigPathFormattedArg => "/config:"+SpecificConfigPath;
		public const string COMPANY = "SAGE";

		public static void StoreKey(string key, string keyName)
		{
			try
			{
				// Every failure in this method, including this one, is rethrown by the catch below
				// as an ApplicationException that keeps only the original message.
				if (string.IsNullOrWhiteSpace(key))
				{
					throw new ArgumentException("Invalid key argument");
				}
				// The path is lowercased so that differences in letter case map to the same
				// folder.
				var exeDir = AppCurrentDomainHelper.AppConfigPath.ToLowerInvariant();
                var appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    AppConfigHelper.COMPANY, exeDir.GetSHA1().ToSafeString());  //%AppData%\Company\ExeHash
				if (!Directory.Exists(appData))
				{
					Directory.CreateDirectory(appData);
				}

                var keyPath = Path.Combine(appData, keyName.GetSHA1().ToSafeString());
                // The entropy comes from the config path plus the key name, and CurrentUser scope
                // binds the data to this Windows account. Unprotect must use the same path, name
                // and user.
                var arrKey = ProtectedData.Protect(Encoding.UTF8.GetBytes(key), (exeDir + keyName).GetSHA1(), DataProtectionScope.CurrentUser); //FullExePath + KeyName
				// FileMode.Create replaces any value stored earlier under the same key name.
				using (var stream = new FileStream(keyPath, FileMode.Create))
				{
					stream.Write(arrKey, 0, arrKey.Length);
				}
			}
			catch (Exception e)
			{
				throw new ApplicationException($"Failure on storing configuration value: {e.Message}");
			}
		}

		public static string LoadKey(string keyName)
		{
            try
            {
                var exeDir = AppCurrentDomainHelper.AppConfigPath.ToLowerInvariant();  //'exe' or 'exe.config' in path
                var keyPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                          AppConfigHelper.COMPANY,
                                          exeDir.GetSHA1().ToSafeString(), keyName.GetSHA1().ToSafeString());

                if (!File.Exists(keyPath))
                {
                    // This exception is caught just below and rewrapped, so callers see "Failure
                    // on loading configuration value: <key> wasn't found".
                    throw new ApplicationException($"{keyName} wasn't found");
                }
                byte[] arrKey;
                using (var stream = new FileStream(keyPath, FileMode.Open))
                {
                    arrKey = new byte[stream.Length];
                    stream.Read(arrKey, 0, arrKey.Length);
                }
                // A different config path, key name or user gives different entropy or keys, so
                // Unprotect throws and the error is rewrapped.
                var storedKey = ProtectedData.Unprotect(arrKey, (exeDir + keyName).GetSHA1(), DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(storedKey);
            }
            catch (Exception e)
            {
                throw new ApplicationException($"Failure on loading configuration value: {e.Message}");
            }
        }

        public static void ClearAppConfigSetting(string keyName)
        {
            try
            {
                // This opens the running executable's own configuration, not the AppConfigPath
                // used by the key methods.
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The key must already exist in appSettings. Otherwise the indexer returns null,
                // and the NullReferenceException that follows is not caught by the handler below.
                configuration.AppSettings.Settings[keyName].Value = "";
                configuration.Save(ConfigurationSaveMode.Modified);
                // Without the refresh, later reads in this process would still see the cached old
                // value.
                ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException e)
            {
                throw new ApplicationException("Error writing application settings: " + e.Message);
            }
        }

        private static class ArgsHelper
        {
            private static List<SwitchArgumentPair> _parameters;

            static ArgsHelper()
            {
                // Splitting on single spaces keeps no quoting, so an argument with spaces becomes
                // several tokens. The executable path at the start of the command line is parsed
                // into a pair too.
                Init(Environment.CommandLine.Split(' '));
            }

            private static void Init(string[] args)
            {
                _parameters = SwitchArgumentPairsBuilder.BuildParameters(args);
            }

            /// <summary>
            /// Both long and short forms count. "/i:x" also matches "/i", since the argument after
            /// the colon is split off first.
            /// </summary>
            public static bool IsInstallImpl => IsCommandExist("/install") || IsCommandExist("/i");

            public static bool IsUnInstallImpl => IsCommandExist("/uninstall") || IsCommandExist("/u");
            public static bool IsSpecificConfigImpl => IsCommandExist("/config");
            /// <summary>
            /// The argument is the text after the first colon, for example "c:\svc.config" from
            /// "/config:c:\svc.config". A bare "/config" gives "", and if the switch repeats the
            /// first one wins.
            /// </summary>
            public static string SpecificConfigPathImpl => IsSpecificConfigImpl ? GetCommand("/config").Argument : null;

            public static bool IsSpecificServiceNameImpl => IsCommandExist("/name");
            public static string SpecificServiceNameImpl => IsSpecificServiceNameImpl ? GetCommand("/name").Argument : null;

            private static SwitchArgumentPair GetCommand(string name)
            {
                // This is reached only after IsCommandExist succeeds, so Find does not fall back
                // to the default pair here.
                return _parameters.Find(pair => pair.SwitchName.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            }
            public static bool IsCommandExist(string name)
            {
                return _parameters.Exists(pair => pair.SwitchName.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            }

        }
    }
}
