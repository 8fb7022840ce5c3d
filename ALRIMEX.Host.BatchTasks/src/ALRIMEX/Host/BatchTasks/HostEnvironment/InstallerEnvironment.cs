/*
 * When started, installs or uninstalls this executable as a Windows service, depending on the
 * shared config helper's install flag. Stop does nothing, and messages go straight to the console
 * without level or timestamp.
 */
using MiroLin.Tools.WinServiceHostTools;
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.Reflection;

namespace ALRIMEX.Host.BatchTasks.HostEnvironment
{
	public class InstallerEnvironment : IHostingEnvironment
	{
		private static bool ToInstall => MiroLin.Tools.WinServiceHostTools.AppConfigHelper.IsInstall;

		public void Start()
		{
			if (ToInstall)
			{
				WinServiceSelfInstaller.Install();
			}
			else
			{
				WinServiceSelfInstaller.UninstallMe();
			}
		}

		public void Message(string message, TraceLevel level)
		{
			Console.WriteLine(message);
		}

		public void Stop()
		{
		}

		private static class WinServiceSelfInstaller
		{
			/// <summary>
			/// Location of the assembly holding this class; it is the target passed to the
			/// installer helper.
			/// </summary>
			private static readonly string _exePath = typeof(WinServiceSelfInstaller).Assembly.Location;

			public static void Install()
			{
				try
				{
					ManagedInstallerClass.InstallHelper(new string[1] { _exePath });
				}
				catch (Exception ex)
				{
					// Failures are reported rather than thrown, so the process still ends
					// normally.
					HostingEnvironment.Message(ex.Message, TraceLevel.Error);
				}
			}

			public static void UninstallMe()
			{
				try
				{
					// The leading /u switches the installer helper to uninstalling.
					ManagedInstallerClass.InstallHelper(new string[2] { "/u", _exePath });
				}
				catch (Exception ex)
				{
					HostingEnvironment.Message(ex.Message, TraceLevel.Error);
				}
			}
		}
	}
}
