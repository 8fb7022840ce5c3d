/*
 * Sets up and runs the batch host's components. Init must run first: it names the app, limits
 * which assemblies the model inspects based on the tenant config, builds the container, adds a
 * full-text index listener to NHibernate and reads the service config. StartServices then starts
 * the Quartz scheduler and a background job-receiving loop, if scheduling is enabled. StopServices
 * cancels that loop, shuts the scheduler down and disposes the model components. The cancellation
 * source, config and scheduler are static state shared by these calls.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Castle.Core.Logging;
using NHibernate.Event;
using MiroLin.Tech.BL.BatchTasks;
using Quartz;
using Quartz.Impl;
using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.Tools;
using MiroLin.Tech.BL.Config;
using ALRIMEX.Host.BatchTasks.TasksConfig;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Host.BatchTasks
{
	public static class WcfHostingEngine
	{
		/// <summary>
		/// A cancelled source cannot be reset, so once StopServices runs, the receive loop cannot
		/// be restarted in this process.
		/// </summary>
		private static readonly CancellationTokenSource _cts = new CancellationTokenSource();
		private static readonly Lazy<ILogger> _log = new Lazy<ILogger>(() => LogTools.GetLogger(typeof(BatchTasksService)));

		private static BatchTasksServiceConfig _serviceConfig;

		private static IScheduler _scheduler;

		public static void Init()
		{
			EnvConfigProvider.AppName = "BATCHER";
			// The resulting filter accepts this host's own assembly plus any assembly that matches
			// the name parts built from the tenant modules.
			Model.AssembliesToInspect = CreateAssemliesFilter(Model.CreateFilterBasedOnNameParts(GetNamePartsBasedOnConfig(ConfigProvider.TenantsConfig)));
			LifeStyleConfigurer.Instance = new ScopedLifeStyleConfigurer();
			Model.InitializeContainer();
			using (IocContainer.BeginScope())
			{
				NHibernate.Cfg.Configuration configuration = IocContainer.Get<IModelHelper>().InitCfg();
				// One listener instance handles updates, inserts and deletes alike.
				FTIndexEventListener ftIndexEventListener = new FTIndexEventListener();
				configuration.AppendListeners(ListenerType.PostUpdate, new FTIndexEventListener[] { ftIndexEventListener });
				configuration.AppendListeners(ListenerType.PostInsert, new FTIndexEventListener[] { ftIndexEventListener });
				configuration.AppendListeners(ListenerType.PostDelete, new FTIndexEventListener[] { ftIndexEventListener });
				_serviceConfig = new BatchTasksServiceConfig();
			}
		}

		public static void StartServices()
		{
			HostEnvironment.HostingEnvironment.Message(SR.StartingQuartz);
			// With scheduling off, neither the scheduler nor the receive loop starts; _scheduler
			// stays null, which StopServices handles through the null-conditional call.
			if (_serviceConfig.ScheduledTasksEnabled)
			{
				TasksManagement.QuartzScheduler quartzScheduler = new TasksManagement.QuartzScheduler(_log.Value, _serviceConfig);
				quartzScheduler.Run();
				_scheduler = quartzScheduler.GetScheduler();
				// The loop's task is not kept, so it ends only through the token.
				System.Threading.Tasks.Task.Run(() => ReceiveJobs(_cts.Token));
			}
			HostEnvironment.HostingEnvironment.Message(SR.BatchTasksStarted, TraceLevel.Info);
		}

		/// <summary>
		/// The host as a worker: the jobs saved New (the heavy job card, exports, imports...) are received one after another, each
		/// then waiting for its run on this host's scheduler; again after SuccessInterval, or ErrorInterval when receiving failed.
		/// </summary>
		private static async System.Threading.Tasks.Task ReceiveJobs(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				// Reset every round, so a failure delays only the next round by ErrorInterval.
				TimeSpan interval = _serviceConfig.SuccessInterval;
				try
				{
					using (IocContainer.BeginScope())
					using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
						while (BatchTasksHelper.GetNextJob() != null) { }
				}
				catch (Exception ex)
				{
					_log.Value.Error("Error when receiving jobs: " + ex.Message, ex);
					interval = _serviceConfig.ErrorInterval;
				}
				// Cancelling during the wait ends the delay early, and the while check then leaves
				// the loop.
				try { await System.Threading.Tasks.Task.Delay(interval, token); }
				catch (OperationCanceledException) { }
			}
		}

		public static Predicate<AssemblyName> CreateAssemliesFilter(Predicate<AssemblyName> filter)
		{
			// This host's own assembly is always accepted, whatever the given filter returns.
			return (AssemblyName f) => f.Name == typeof(WcfHostingEngine).Assembly.GetName().Name || filter(f);
		}

		public static void StopServices()
		{
			using (IocContainer.BeginScope())
			{
				// This fallback format is used if reading the localized text itself throws.
				string resStr = "Fail stop {0}..";
				try
				{
					resStr = SR.FailStopWcfService;
					_cts.Cancel();
					// Passing true makes Shutdown wait for running jobs to finish before
					// components are disposed below.
					_scheduler?.Shutdown(true, default(CancellationToken)).GetAwaiter().GetResult();
					string stoppedMessage = SR.BatchTasksStoped;
					_log.Value.Warn(stoppedMessage);
					Model.Components.Dispose();
					HostEnvironment.HostingEnvironment.Message(stoppedMessage);
				}
				catch (Exception ex)
				{
					HostEnvironment.HostingEnvironment.Message(string.Format(Cult.Inv(), resStr, ex.Message), TraceLevel.Error);
				}
			}
		}

		private static string GetNamePartsBasedOnConfig(TenantsConfigSection tenants)
		{
			// For example, with the e-signature setting off, BLModules "A,B" stays "A,B"; with it
			// on, the e-signature module name is appended after a comma.
			if (!tenants.DocuSign.IsEnabled)
			{
				return tenants.BLModules;
			}
			return tenants.BLModules + ",ESignature.DocuSign";
		}
	}
}
