/*
 * Picks one hosting environment for the process (console, installer or Windows service) and
 * forwards start, stop and message calls to it. The choice is made on first use and then cached.
 * Start and Stop each run inside their own container scope. Message first writes through the
 * chosen environment, then, once the model is initialized, also logs to the logger named after
 * BatchTasksService.
 */
using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.Tools;
using MiroLin.Tools.WinServiceHostTools;
using System;
using System.Diagnostics;

namespace ALRIMEX.Host.BatchTasks.HostEnvironment
{
	public static class HostingEnvironment
	{
		private static IHostingEnvironment _hostAppInstance;

		private static readonly Lazy<Castle.Core.Logging.ILogger> _log = new Lazy<Castle.Core.Logging.ILogger>(() => LogTools.GetLogger(typeof(BatchTasksService)));

		private static Castle.Core.Logging.ILogger Log => _log.Value;

		public static void Start()
		{
			using (IocContainer.BeginScope())
			{
				HostAppInstance.Start();
			}
		}

		public static void Stop()
		{
			using (IocContainer.BeginScope())
			{
				HostAppInstance.Stop();
			}
		}

		/// <summary>
		/// The first access fixes the environment for the rest of the process.
		/// </summary>
		private static IHostingEnvironment HostAppInstance => _hostAppInstance ?? (_hostAppInstance = GetHostAppInstance());

		/// <summary>
		/// A container comes first, so it gets the console even when not interactive. Interactive
		/// runs become the installer only when the config asks for an installer action. Every other
		/// case runs as a service.
		/// </summary>
		private static IHostingEnvironment GetHostAppInstance()
		{
			if (DockerHelper.IsAppRunningInContainer)
			{
				return new ConsoleAppEnvironment();
			}
			if (UserInteractive)
			{
				if (AppConfigHelper.IsInstallerAction)
				{
					return new InstallerEnvironment();
				}
				return new ConsoleAppEnvironment();
			}
			return new WinServiceEnvironment();
		}

		private static bool UserInteractive => Environment.UserInteractive;

		public static void Message(string message, TraceLevel level, bool writeToLog = true)
		{
			HostAppInstance.Message(message, level);
			// Before the model is initialized, messages reach only the environment's own output.
			if (!writeToLog || !Model.IsInitialized)
			{
				return;
			}
			// Each level is logged only when the matching logger level is enabled; Off falls
			// through and is not logged.
			switch (level)
			{
			case TraceLevel.Verbose:
				if (Log.IsDebugEnabled)
				{
					Log.Debug(message);
				}
				break;
			case TraceLevel.Info:
				if (Log.IsInfoEnabled)
				{
					Log.Info(message);
				}
				break;
			case TraceLevel.Warning:
				if (Log.IsWarnEnabled)
				{
					Log.Warn(message);
				}
				break;
			case TraceLevel.Error:
				if (Log.IsErrorEnabled)
				{
					Log.Error(message);
				}
				break;
			}
		}

		/// <summary>
		/// Uses Verbose, so the text is logged only when debug logging is on.
		/// </summary>
		public static void Message(string message)
		{
			Message(message, TraceLevel.Verbose, writeToLog: true);
		}
	}
}
