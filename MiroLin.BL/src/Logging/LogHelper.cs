/*
 * Wraps a lazily supplied Castle logger factory. Log creates one logger on its first call and
 * returns that same logger afterwards, whatever type later calls pass.
 */
using System;
using Castle.Core.Logging;

namespace MiroLin.BL.Logging
{
	public class LogHelper : ILogHelper
	{
		private Lazy<ILoggerFactory> _loggerFactory;
		private Lazy<ILogger> _log;

		public ILogger Log(Type type)
		{
			_log = _log ?? new Lazy<ILogger>(() => _loggerFactory.Value.Create(type));
			return _log.Value;
		}

		private LogHelper() { }

		public LogHelper(Lazy<ILoggerFactory> loggerFactory)
		{
			_loggerFactory = loggerFactory;
		}

		public void Dispose()
		{
			_loggerFactory = null;
			_log = null;
		}
	}
}
