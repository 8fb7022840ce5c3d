/*
 * Adapts a log4net logger for Castle (base class), NHibernate (Log) and
 * Microsoft.Extensions.Logging level checks; each level goes through ToLevel to a log4net Level
 * before the enabled check or the write.
 */
using System;
using Castle.Services.Logging.Log4netIntegration;
using log4net;
using log4net.Core;
using NHibernate;

namespace MiroLin.BL.Logging
{
    /// <summary>
    /// log4net logger serving Castle, NHibernate and Microsoft.Extensions.Logging callers.
    /// Without arguments it is the root logger of the first repository.
    /// </summary>
    [Serializable]
    public class Log4netLoggerEx : Log4netLogger, INHibernateLogger
    {
        public bool NoIoC { get; }

        /// <summary>
        /// Builds with no factory and NoIoC set, using the logger named root in the first
        /// repository log4net reports.
        /// </summary>
        public Log4netLoggerEx() : this(LogManager.GetLogger(LogManager.GetAllRepositories()[0].Name, "root"), null, true)
        {
        }

        public Log4netLoggerEx(ILog log, Log4netFactory factory, bool noIoC) : base(log, factory)
        {
            NoIoC = noIoC;
        }

        public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel) =>
            logLevel != Microsoft.Extensions.Logging.LogLevel.None && Logger.IsEnabledFor(ToLevel(logLevel));

        /// <summary>
        /// None is tested before conversion because the default branch of ToLevel would turn it
        /// into Fatal.
        /// </summary>
        public bool IsEnabled(NHibernateLogLevel logLevel) =>
            logLevel != NHibernateLogLevel.None && Logger.IsEnabledFor(ToLevel(logLevel));

        public void Log(NHibernateLogLevel logLevel, NHibernateLogValues state, Exception exception)
        {
            // Passing this class as the boundary type lets log4net report the caller's location
            // instead of this wrapper's.
            if (IsEnabled(logLevel))
                Logger.Log(typeof(Log4netLoggerEx), ToLevel(logLevel), state.ToString(), exception);
        }

        /// <summary>
        /// Converts by numeric value: each Microsoft level becomes the NHibernate level with the
        /// same number.
        /// </summary>
        private static log4net.Core.Level ToLevel(Microsoft.Extensions.Logging.LogLevel level) => ToLevel((NHibernateLogLevel)(int)level);

        private static log4net.Core.Level ToLevel(NHibernateLogLevel level)
        {
            switch (level)
            {
                case NHibernateLogLevel.Trace: return log4net.Core.Level.Trace;
                case NHibernateLogLevel.Debug: return log4net.Core.Level.Debug;
                case NHibernateLogLevel.Info: return log4net.Core.Level.Info;
                case NHibernateLogLevel.Warn: return log4net.Core.Level.Warn;
                case NHibernateLogLevel.Error: return log4net.Core.Level.Error;
                // Fatal and any unlisted value land here.
                default: return log4net.Core.Level.Fatal;
            }
        }
    }
}
