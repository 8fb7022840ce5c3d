/*
 * Prepares log4net for the process and hands out loggers to Castle, NHibernate and
 * Microsoft.Extensions.Logging. InitEnv runs once. It fills the log4net global context with an app
 * domain name, a stable variant of that name and a project identifier, then creates the shared
 * Instance. Init runs later, once the IoC container can supply a connection context, and pushes
 * its connection string into each AdoNetAppenderEx of the first repository. LoggingEnabled
 * switches two named file appenders between unfiltered and fatal-only. Create, CreateNoIoC and
 * both LoggerFor overloads wrap a log4net logger in Log4netLoggerEx, while CreateLogger returns an
 * MsLogger.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Castle.MicroKernel;
using Castle.MicroKernel.Lifestyle;
using Castle.Services.Logging.Log4netIntegration;
using Castle.Windsor;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using log4net.Util;
using Microsoft.Extensions.Logging;
using NHibernate;
using NHibernate.Cfg.Loquacious;

using MiroLin.BL.Config;


namespace MiroLin.BL.Logging
{
    /// <summary>
    /// THIS IS IMPORTANT!!!
    /// Logger should be Singleton! 
    /// </summary>
    public sealed class Log4NetFactoryEx : Log4netFactory, INHibernateLoggerFactory, ILoggerProvider
    {
        public Log4NetFactoryEx()
        {            
        }

        /// <summary>
        /// Set by InitEnv. It is typed as the NHibernate factory interface but holds a
        /// Log4NetFactoryEx.
        /// </summary>
        public static INHibernateLoggerFactory Instance { get; set; }

        private static readonly object _envInitLock = new object();
        /// <summary>
        /// Double-checked locking: the first check skips the lock once setup is done, and the
        /// second, inside the lock, stops a thread that was waiting from running setup again.
        /// </summary>
        public static void InitEnv()
        {
            if (_envInited) return;
            lock (_envInitLock)
            {
                if (_envInited) return; 
                // An explicit name from Model.AppDomainForLoggs wins. Otherwise the domain's
                // friendly name is used with both kinds of slash turned into underscores, e.g.
                // a/b\c becomes a_b_c.
                var appDomainFriendlyName = string.IsNullOrEmpty(Model.AppDomainForLoggs) ? AppDomain.CurrentDomain.FriendlyName.Replace("\\","_").Replace("/","_") : Model.AppDomainForLoggs;
                var invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                // Builds one escaped character class of all invalid file-name and path characters
                // and strips them, so on Windows C:_app becomes C_app.
                var removeInvalidChars = new Regex("[" + Regex.Escape(invalid) + "]");
                appDomainFriendlyName = removeInvalidChars.Replace(appDomainFriendlyName, "");
                var appDomainFriendlyStableName = appDomainFriendlyName;
                GlobalContext.Properties["AppDomainFriendlyName"] = appDomainFriendlyName;
                // A name containing W3SVC gets the fixed stable value IIS_Worker, while
                // AppDomainFriendlyName keeps the full name.
                if (appDomainFriendlyName.Contains("W3SVC")) appDomainFriendlyStableName = "IIS_Worker";
                GlobalContext.Properties["AppDomainFriendlyNameStable"] = appDomainFriendlyStableName;
                var projIdent = Model.AppIdentfierForLoggs;
                if (string.IsNullOrEmpty(projIdent))
                {
                    // Falls back to the folder holding this assembly. An ASP.NET temporary folder
                    // gives a fixed label. A path of more than two segments gives its
                    // second-to-last segment, e.g. C:\Sites\Shop\bin gives Shop, and a shorter
                    // path gives its last segment.
                    var location = Path.GetDirectoryName(typeof(Log4NetFactoryEx).Assembly.Location);
                    var splitted = location.Split(Path.DirectorySeparatorChar);
                    projIdent = location.Contains("Temporary ASP") ? "Temp ASP.NET site" :
                    splitted.Length > 2 ? splitted[splitted.Length - 2] : splitted[splitted.Length - 1];
                    // An empty result, as from a root folder, becomes RootDir.
                    if (string.IsNullOrEmpty(projIdent)) projIdent = "RootDir";
                }
                GlobalContext.Properties["ProjectIdentifier"] = projIdent;
                
                // Instance is assigned before the volatile flag is set, so a thread that sees
                // _envInited as true also sees Instance.
                Instance = new Log4NetFactoryEx();
                _envInited = true;
            }
        }

        private static volatile bool _envInited;
        private static bool _loggingEnabled = true;
        public static bool LoggingEnabled
        {
            get { return _loggingEnabled; }
            set
            {
                // The flag is stored even when neither appender is present.
                _loggingEnabled = value;
                // Only the appenders named RollingFile and TraceAppender in the default repository
                // are affected.
                RollingFileAppender rfTracing = Array.Find(LogManager.GetRepository().GetAppenders(), appender => appender is RollingFileAppender && appender.Name.Equals("RollingFile", StringComparison.InvariantCulture)) as RollingFileAppender;
                RollingFileAppender rfTrace= Array.Find(LogManager.GetRepository().GetAppenders(), appender => appender is RollingFileAppender && appender.Name.Equals("TraceAppender", StringComparison.InvariantCulture)) as RollingFileAppender;
                
                if (rfTracing != null)
                {
                    if (_loggingEnabled)
                    {
                        // Enabling removes every filter on the appender, including any that came
                        // from configuration, not only the one added when disabling.
                        rfTracing.ClearFilters();
                    }
                    else
                    {
                        // A Fatal-to-Fatal range filter lets only Fatal events through and denies
                        // the rest. Each disable call appends another such filter.
                        rfTracing.AddFilter(new LevelRangeFilter{LevelMin = Level.Fatal, LevelMax = Level.Fatal});
                    }
                    rfTracing.ActivateOptions();
                }
                
                if (rfTrace != null)
                {
                    if (_loggingEnabled)
                    {
                        rfTrace.ClearFilters();
                    }
                    else
                    {
                        rfTrace.AddFilter(new LevelRangeFilter { LevelMin = Level.Fatal, LevelMax = Level.Fatal });
                    }
                    rfTrace.ActivateOptions();
                }
            }
        }

        private static readonly object _initLock = new object();
        /// <summary>
        /// Set by Init after the connection string is pushed, and cleared by AdoNetAppenderEx when
        /// it is activated with an empty string. It is read without the lock as a fast exit.
        /// </summary>
        internal static bool Inited;

        internal static void Init()
        {
            if (Inited)
            {
                return;
            }
            lock (_initLock)
            {
                string connectionString;
                // The connection context is resolved inside a container scope, and that scope is
                // disposed before the appenders are touched.
                using (IocContainer.Instance.Kernel.RequireScope())
                {
                    var connectionContext = IocContainer.GetAll<NhibTune.IConectionContext>().FirstOrDefault();
                    if (connectionContext == null)
                    {
                        // With no connection context registered, the method returns with Inited
                        // still false, so a later call tries again.
                        return;
                    }
                    connectionString = connectionContext.GetConnectionString();
                }
                // Only AdoNetAppenderEx appenders of the first repository are updated. Each one is
                // re-activated so the new connection string takes effect.
                foreach (AdoNetAppenderEx appender in LogManager.GetAllRepositories()[0].GetAppenders().OfType<AdoNetAppenderEx>())
                {
                    appender.ConnectionString = connectionString;
                    appender.ActivateOptions();
                }
                Log4NetFactoryEx.Inited = true;
            }
        }
        
        /// <summary>
        /// The logger comes from the first registered repository, the same one Init configures.
        /// </summary>
        public override Castle.Core.Logging.ILogger Create(string name)
        {
            return new Log4netLoggerEx(LogManager.GetLogger(LogManager.GetAllRepositories()[0].Name, name), this, false);
        }

        /// <summary>
        /// Unlike Create, this uses log4net's Type overload and passes true as the last
        /// Log4netLoggerEx argument.
        /// </summary>
        public Castle.Core.Logging.ILogger CreateNoIoC(Type type)
        {
            return new Log4netLoggerEx(LogManager.GetLogger(type), this, true);
        }

        public NHibernate.INHibernateLogger LoggerFor(Type type)
        {
            return new Log4netLoggerEx(LogManager.GetLogger(type), this, false);
        }

        public NHibernate.INHibernateLogger LoggerFor(string keyName)
        {
            return new Log4netLoggerEx(LogManager.GetLogger(LogManager.GetAllRepositories()[0].Name, keyName), this, false); 
        }

        /// <summary>
        /// Each category gets a new MsLogger, and none of this factory's state is passed to it.
        /// </summary>
        public Microsoft.Extensions.Logging.ILogger CreateLogger(string categoryName)
        {
            return new MsLogger(categoryName);
        }

        public void Dispose()
        {
        }
    }
}
