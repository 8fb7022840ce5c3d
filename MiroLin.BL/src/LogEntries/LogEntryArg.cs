/*
 * Log entry argument carrying its severity; Information is zero, the default.
 */
namespace MiroLin.BL.LogEntries
{
	public class LogEntryArg
	{
		public LogEntryType LogEntryType { get; }

		public LogEntryArg(LogEntryType logEntryType)
		{
			LogEntryType = logEntryType;
		}

	}

	public enum LogEntryType
	{
		Information,
		Warning,
		Error
	}
}
