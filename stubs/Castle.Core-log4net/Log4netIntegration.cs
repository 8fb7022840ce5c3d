// Stand-in for Castle.Core-log4net (Castle.Services.Logging.Log4netIntegration): Castle loggers writing to log4net.
using System;
using System.IO;
using System.Reflection;
using Castle.Core.Logging;
using log4net;
using log4net.Config;
using log4net.Core;

namespace Castle.Services.Logging.Log4netIntegration
{
    public class Log4netFactory : AbstractLoggerFactory
    {
        public Log4netFactory() : this("log4net.config")
        {
        }

        /// <summary>Configures log4net from the file (relative to the application folder) and watches it for changes.</summary>
        public Log4netFactory(string configFile)
        {
            var file = Path.IsPathRooted(configFile) ? configFile : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFile);
            XmlConfigurator.ConfigureAndWatch(LogManager.GetRepository(Assembly.GetCallingAssembly()), new FileInfo(file));
        }

        public override Castle.Core.Logging.ILogger Create(string name) => new Log4netLogger(LogManager.GetLogger(LogManager.GetAllRepositories()[0].Name, name), this);

        /// <summary>
        /// The level argument is ignored here and the same logger as Create(name) is returned;
        /// Castle's Log4netFactory throws NotSupportedException for this overload.
        /// </summary>
        public override Castle.Core.Logging.ILogger Create(string name, LoggerLevel level) => Create(name);
    }

    /// <summary>Castle logger over a log4net logger; the level is read from log4net on each call.</summary>
    [Serializable]
    public class Log4netLogger : LevelFilteredLogger
    {
        public Log4netLogger(ILog log, Log4netFactory factory) : base(log.Logger.Name, LoggerLevel.Trace)
        {
            Logger = log.Logger;
            Factory = factory;
        }

        protected internal log4net.Core.ILogger Logger { get; }
        protected internal Log4netFactory Factory { get; }

        public override Castle.Core.Logging.ILogger CreateChildLogger(string loggerName) => Factory.Create(Logger.Name + "." + loggerName);

        protected override void Log(LoggerLevel loggerLevel, string loggerName, string message, Exception exception)
        {
            var level = ToLevel(loggerLevel);
            if (Logger.IsEnabledFor(level))
                Logger.Log(typeof(Log4netLogger), level, message, exception);
        }

        protected static log4net.Core.Level ToLevel(LoggerLevel level)
        {
            switch (level)
            {
                case LoggerLevel.Trace: return log4net.Core.Level.Trace;
                case LoggerLevel.Debug: return log4net.Core.Level.Debug;
                case LoggerLevel.Info: return log4net.Core.Level.Info;
                case LoggerLevel.Warn: return log4net.Core.Level.Warn;
                case LoggerLevel.Error: return log4net.Core.Level.Error;
                case LoggerLevel.Fatal: return log4net.Core.Level.Fatal;
                default: return log4net.Core.Level.Off;
            }
        }
    }
}
