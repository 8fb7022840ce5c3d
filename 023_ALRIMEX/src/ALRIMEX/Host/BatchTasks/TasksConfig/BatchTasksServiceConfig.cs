/*
 * Holds the batch host settings: fixed intervals (success and error 5 minutes, schedule 1 hour,
 * cancel 3 minutes) and two values read from appSettings.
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
			string s = ConfigurationManager.AppSettings["NumberOfTasks"];
			// Only a positive integer is used. Values such as "0", "-2" or "abc" fall back to the
			// processor count.
			NumberOfTasks = ((!string.IsNullOrEmpty(s) && int.TryParse(s, out var result) && result > 0) ? result : Environment.ProcessorCount);
			string value = ConfigurationManager.AppSettings["ScheduledTasksEnabled"];
			// Defaults to true. Only a value that bool.TryParse reads as false, such as "False",
			// disables scheduled tasks; "no" stays true.
			ScheduledTasksEnabled = string.IsNullOrEmpty(value) || !bool.TryParse(value, out var result2) || result2;
		}
	}
}
