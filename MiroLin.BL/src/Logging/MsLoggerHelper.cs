/*
 * Builds a Microsoft LoggerFactory with Log4NetFactoryEx added as its provider, so loggers created
 * from it send their output through that log4net-based provider.
 */
using Microsoft.Extensions.Logging;
using Castle.Core.Logging;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using EventId = Microsoft.Extensions.Logging.EventId;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace MiroLin.BL.Logging
{
  public static class MsLoggerHelper
	{
		public static LoggerFactory InitMsLogger()
		{
			var f = new LoggerFactory();
			f.AddProvider(new Log4NetFactoryEx());
			return f;
		}
	}
}
