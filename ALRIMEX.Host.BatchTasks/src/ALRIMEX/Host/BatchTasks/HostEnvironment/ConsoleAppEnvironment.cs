/*
 * Runs the batch host in the foreground of a console. Start sets scoped component lifetimes and
 * writes start and config-path messages through the static HostingEnvironment, which comes back to
 * Message here when this is the chosen environment. It then runs the batch service and blocks on
 * console input. Stop asks the batch service to stop. Both methods turn any exception into an
 * error message instead of letting it escape.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tools.WinServiceHostTools;
using System;
using System.Diagnostics;

namespace ALRIMEX.Host.BatchTasks.HostEnvironment
{
	public class ConsoleAppEnvironment : IHostingEnvironment
	{
		public void Start()
		{
			try
			{
				LifeStyleConfigurer.Instance = new ScopedLifeStyleConfigurer();
				// TraceLevel.Off shows the line on the console, but the HostingEnvironment switch
				// has no case for it, so it is never logged.
				HostingEnvironment.Message(SR.StartInteractively, TraceLevel.Off);
				HostingEnvironment.Message(string.Format(Cult.Inv(), SR.LoadConfig, AppCurrentDomainHelper.AppConfigPath), TraceLevel.Off);
				BatchTasksService.DoRun();
				HostingEnvironment.Message(SR.PressAnyKey);
				// Waits for a full line ending in Enter, which keeps Start from returning while
				// the batch work runs.
				Console.ReadLine();
			}
			catch (Exception ex)
			{
				// Only the exception message is shown; the stack trace is not.
				HostingEnvironment.Message(string.Format(Cult.Inv(), SR.Error, ex.Message), TraceLevel.Error);
			}
		}

		public void Stop()
		{
			try
			{
				BatchTasksService.DoStop();
			}
			catch (Exception ex)
			{
				HostingEnvironment.Message(string.Format(Cult.Inv(), SR.Error, ex.Message), TraceLevel.Error);
			}
		}

		public void Message(string message, TraceLevel level)
		{
			// Saved and restored below so that the colour chosen for errors or warnings does not
			// carry into later output.
			ConsoleColor foregroundColor = Console.ForegroundColor;
			switch (level)
			{
			case TraceLevel.Error:
				Console.ForegroundColor = ConsoleColor.Red;
				break;
			case TraceLevel.Warning:
				Console.ForegroundColor = ConsoleColor.DarkYellow;
				break;
			}
			// The timestamp is UTC but formatted with the current culture; Info and Verbose lines
			// keep the existing colour.
			Console.WriteLine("[" + DateTimeHelper.UtcNow.ToString(Cult.Cur()) + "]: " + message);
			Console.ForegroundColor = foregroundColor;
		}
	}
}
