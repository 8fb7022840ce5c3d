/*
 * Sends NHibernate log output to log4net and Glimpse together. The factory asks each source for a
 * logger by name or type, replaces any null result with a no-op logger, and wraps both in a
 * composite logger. The composite writes to each underlying logger that is enabled for the level,
 * and reports itself enabled when either one is.
 */
using System;
using NHibernate;
using NHibernate.Glimpse;
using MiroLin.BL;
using MiroLin.BL.Logging;

namespace ALRIMEX.Web.Main.Logging
{
    public class NhibLogL4NandGlimpseFactory : INHibernateLoggerFactory
    {
        #region Fields

        private readonly INHibernateLoggerFactory _loggerFacroryGlimpse = new LoggerFactory();
        private readonly INHibernateLogger _noLog = new NHibernate.Glimpse.InternalLoggers.GNoLoggingInternalLogger();

        #endregion

        #region Interface INHibernateLoggerFactory implementation

        public INHibernateLogger LoggerFor(string keyName)
        {
            var l1 = Log4NetFactoryEx.Instance.LoggerFor(keyName);
            if (l1 == null)
                l1 = _noLog;

            var l2 = _loggerFacroryGlimpse.LoggerFor(keyName);
            if (l2 == null)
                l2 = _noLog;

            return new NhibLogL4NandGlimpseLogger(l1, l2);
        }

        public INHibernateLogger LoggerFor(Type type)
        {
            var l1 = Log4NetFactoryEx.Instance.LoggerFor(type);
            if (l1 == null)
                l1 = _noLog;

            var l2 = _loggerFacroryGlimpse.LoggerFor(type);
            if (l2 == null)
                l2 = _noLog;

            return new NhibLogL4NandGlimpseLogger(l1, l2);
        }

        #endregion
    }

    public class NhibLogL4NandGlimpseLogger : INHibernateLogger
    {
        #region Constructors

        internal NhibLogL4NandGlimpseLogger(INHibernateLogger l1, INHibernateLogger l2)
        {
            _l1 = l1;
            _l2 = l2;
        }

        #endregion

        #region Methods

        #region Interface INHibernateLogger implementation

        public void Log(NHibernateLogLevel logLevel, NHibernateLogValues state, Exception exception)
        {
            // Outside an active container scope only log4net is written, because GlimpseLogHelper
            // cannot be resolved there.
            if (!IocContainer.IsScopeActive())
            {
                if (_l1.IsEnabled(logLevel))
                    _l1.Log(logLevel, state, exception);
                return;
            }

            // Inside a scope, disabled Glimpse logging drops the message entirely, including the
            // log4net write.
            if (IocContainer.Get<GlimpseLogHelper>().GlimpseLogDisabled)
                return;

            _doLog();

            void _doLog()
            {
                if (_l1.IsEnabled(logLevel))
                    _l1.Log(logLevel, state, exception);
                if (_l2.IsEnabled(logLevel))
                    _l2.Log(logLevel, state, exception);
            }
        }

        public bool IsEnabled(NHibernateLogLevel logLevel)
        {
            // Reports enabled when either logger is, so a level passing this check may be written
            // by only one of them.
            return _l1.IsEnabled(logLevel) || _l2.IsEnabled(logLevel);
        }

        #endregion

        #endregion

        #region Fields

        private readonly INHibernateLogger _l1;
        private readonly INHibernateLogger _l2;

        #endregion
    }
}
