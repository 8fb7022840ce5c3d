// Written from its callers (HostingEnvironment, the console and service environments): the service runs the host's engine.
using System.Diagnostics;
using System.ServiceProcess;
using HE = ALRIMEX.Host.BatchTasks.HostEnvironment.HostingEnvironment;

namespace ALRIMEX.Host.BatchTasks
{
	/// <summary>
	/// Runs the host's engine as a Windows service: OnStart and OnStop call the public static DoRun
	/// and DoStop, which other callers can also use, and log an info message only after those calls
	/// return without throwing.
	/// </summary>
	public class BatchTasksService : ServiceBase
	{
		public BatchTasksService()
		{
			ServiceName = global::Host.BatchTasks.ServiceControlHelper.InstanceName;
		}

		/// <summary>
		/// The engine is initialized before its services are started.
		/// </summary>
		public static void DoRun()
		{
			WcfHostingEngine.Init();
			HE.Message(SR.CoreInited);
			WcfHostingEngine.StartServices();
		}

		public static void DoStop() => WcfHostingEngine.StopServices();

		protected override void OnStart(string[] args)
		{
			DoRun();
			HE.Message(SR.WinServiceStarted, TraceLevel.Info);
		}

		protected override void OnStop()
		{
			DoStop();
			HE.Message(SR.WinServiceStopped, TraceLevel.Info);
		}
	}
}
