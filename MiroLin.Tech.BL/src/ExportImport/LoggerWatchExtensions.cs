/*
 * Adds a logger extension that writes a debug message with a stopwatch's elapsed milliseconds.
 */
using System.Diagnostics;
using Castle.Core.Logging;

namespace MiroLin.Tech.BL.ExportImport
{
    public static class LoggerWatchExtensions
    {
        /// <summary>Debug message with the stopwatch's elapsed time appended.</summary>
        public static void DebugFormatWatched(this ILogger log, Stopwatch watch, string format, params object[] args)
        {
            // The message is formatted only when debug is enabled; a null watch reports 0 ms.
            if (log != null && log.IsDebugEnabled)
                log.Debug(string.Format(format, args) + " (" + (watch?.ElapsedMilliseconds ?? 0) + " ms)");
        }
    }
}
