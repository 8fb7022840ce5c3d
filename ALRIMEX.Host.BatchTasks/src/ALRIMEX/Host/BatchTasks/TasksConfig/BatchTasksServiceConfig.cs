/*
 * Holds the batch host's timings and settings: four fixed intervals, plus a task count and a
 * scheduling switch that are read once from appSettings at construction.
 */
using System;
using System.Configuration;

namespace ALRIMEX.Host.BatchTasks.TasksConfig
{
	public class BatchTasksServiceConfig
	{
		public int NumberOfTasks { get; }

		public TimeSpan SuccessInterval { get; }

		public TimeSpan ErrorInterval { get; }

		public TimeSpan ScheduleInterval { get; }

		public TimeSpan CancelTimeout { get; }

		public bool ScheduledTasksEnabled { get; }

		public BatchTasksServiceConfig()
		{
			SuccessInterval = new TimeSpan(0, 5, 0);
			ErrorInterval = new TimeSpan(0, 5, 0);
			ScheduleInterval = new TimeSpan(1, 0, 0);
			CancelTimeout = new TimeSpan(0, 3, 0);
			string numberOfTasksSetting = ConfigurationManager.AppSettings["NumberOfTasks"];
			// Falls back to the processor count when the value is missing, non-numeric or not
			// positive; for example, "0" on an 8-core machine gives 8.
			NumberOfTasks = ((!string.IsNullOrEmpty(numberOfTasksSetting) && int.TryParse(numberOfTasksSetting, out var numberOfTasks) && numberOfTasks > 0) ? numberOfTasks : Environment.ProcessorCount);
			string scheduledTasksEnabledSetting = ConfigurationManager.AppSettings["ScheduledTasksEnabled"];
			// Only a value that parses as false turns scheduling off; a missing value or an
			// unparseable one leaves it on.
			ScheduledTasksEnabled = string.IsNullOrEmpty(scheduledTasksEnabledSetting) || !bool.TryParse(scheduledTasksEnabledSetting, out var scheduledTasksEnabled) || scheduledTasksEnabled;
		}
	}
}
