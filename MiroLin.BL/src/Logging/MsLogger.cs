/*
 * Adapts the Microsoft.Extensions.Logging logger interface onto a Castle logger built by
 * Log4NetFactoryEx for the category name, with enablement checks handed to a separate
 * Log4netLoggerEx.
 */
using System;
using System.Diagnostics;
using Castle.Core.Logging;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using EventId = Microsoft.Extensions.Logging.EventId;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using ILoggerProvider = Microsoft.Extensions.Logging.ILoggerProvider;

namespace MiroLin.BL.Logging
{
  public class MsLogger : ILogger
	{
		private readonly Log4netLoggerEx _log4NetLogger;
		private readonly Castle.Core.Logging.ILogger _logger;

		public MsLogger(string categoryName)
		{
			_log4NetLogger = new Log4netLoggerEx();
			using (var f = new Log4NetFactoryEx())
			{
				_logger = f.Create(categoryName);
			}
		}

		public IDisposable BeginScope<TState>(TState state)
		{
			// No scope object is created, so callers get null from BeginScope.
			return null;
		}

		public bool IsEnabled(LogLevel logLevel)
		{
			// The level check is made by _log4NetLogger, not by the Castle logger that writes the
			// entries.
			return _log4NetLogger.IsEnabled(logLevel);
		}

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
		{
			// The message text comes from state.ToString(). None writes nothing, Information and
			// any unlisted level fall to Info, and Critical maps to Fatal.
			switch (logLevel)
			{
				case LogLevel.Trace:   _logger.Trace(state.ToString(), exception); break;
				case LogLevel.Debug:   _logger.Debug(state.ToString(), exception); break;
				case LogLevel.None:
					break;
				case LogLevel.Warning: _logger.Warn (state.ToString(), exception); break;
				case LogLevel.Error:   _logger.Error(state.ToString(), exception); break;
				case LogLevel.Critical: _logger.Fatal(state.ToString(), exception); break;
				default: _logger.Info(state.ToString(), exception);
				break;
			}
		}
	}
}
