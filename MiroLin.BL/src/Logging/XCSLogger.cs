/*
 * Adapts a dynamically typed logger object to Castle's ILogger interface. Every message is
 * prefixed with the logger name and a colon, and Debug, Info, Warn, Error and Fatal calls are
 * dispatched at run time to the same-named method on the wrapped object, with any exception from
 * that call swallowed. Format overloads build the text with string.Format and pass it to the plain
 * overloads, and factory overloads invoke the delegate unless it is null. Child loggers share the
 * wrapped object and extend the name with a dot. Trace calls do nothing, although every
 * Is...Enabled property returns true.
 */
using System;
using Castle.Core.Logging;
using ILogger = Castle.Core.Logging.ILogger;

namespace MiroLin.BL.Logging
{
    /// <summary>
    /// Nothing checks the name or wrapped object for null; a null wrapped object makes each call
    /// fail inside its try and be ignored.
    /// </summary>
    internal class XCSLogger : ILogger
    {
        private readonly string _name;
        /// <summary>
        /// Typed dynamic, so methods bind at run time; a missing method or mismatched signature
        /// throws a binder exception, which the catch blocks absorb.
        /// </summary>
        private readonly dynamic _xcsLogger;

        internal XCSLogger(string name, dynamic xcsLogger)
        {
            _name = name;
            _xcsLogger = xcsLogger;
        }

        #region Public Methods

        /// <summary>
        /// Example: a logger named Data asked for Sql yields Data.Sql, writing through the same
        /// wrapped object with the prefix "Data.Sql: ".
        /// </summary>
        public ILogger CreateChildLogger(string loggerName)
        {
            return new XCSLogger(_name + "." + loggerName, _xcsLogger);
        }

        public void Debug(string message)
        {
            // Catching everything keeps a logging failure out of the caller's flow, but the
            // message is then lost silently.
            try
            {
                _xcsLogger.Debug(_name + ": " + message);
            }
            catch
            {
            }
        }

        public void Debug(Func<string> messageFactory)
        {
            // A null factory logs nothing; the factory runs outside any try, so an exception it
            // throws reaches the caller.
            if (messageFactory == null) return;
            Debug(messageFactory());
        }

        public void Debug(string message, Exception exception)
        {
            try
            {
                // The exception goes to the wrapped logger as a separate second argument, not
                // appended to the text.
                _xcsLogger.Debug(_name + ": " + message, exception);
            }
            catch
            {
            }
        }

        public void DebugFormat(string format, params object[] args)
        {
            // string.Format runs outside the try, so a malformed format or too few args throws to
            // the caller, unlike failures inside the wrapped logger.
            Debug(string.Format(format, args));
        }

        public void DebugFormat(Exception exception, string format, params object[] args)
        {
            Debug(string.Format(format, args), exception);
        }

        public void DebugFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            // The provider only affects how the args are formatted, such as numbers and dates; the
            // name prefix is added afterwards by Debug.
            Debug(string.Format(formatProvider, format, args));
        }

        public void DebugFormat(Exception exception, IFormatProvider formatProvider, string format,
            params object[] args)
        {
            Debug(string.Format(formatProvider, format, args), exception);
        }

        public void Error(string message)
        {
            try
            {
                // Same pattern as Debug, so an error report vanishes without notice if the wrapped
                // object has no matching Error method.
                _xcsLogger.Error(_name + ": " + message);
            }
            catch
            {
            }
        }

        public void Error(Func<string> messageFactory)
        {
            if (messageFactory == null) return;
            Error(messageFactory());
        }

        public void Error(string message, Exception exception)
        {
            try
            {
                _xcsLogger.Error(_name + ": " + message, exception);
            }
            catch
            {
            }
        }

        public void ErrorFormat(string format, params object[] args)
        {
            Error(string.Format(format, args));
        }

        public void ErrorFormat(Exception exception, string format, params object[] args)
        {
            Error(string.Format(format, args), exception);
        }

        public void ErrorFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            Error(string.Format(formatProvider, format, args));
        }

        public void ErrorFormat(Exception exception, IFormatProvider formatProvider, string format,
            params object[] args)
        {
            Error(string.Format(formatProvider, format, args), exception);
        }

        public void Fatal(string message)
        {
            try
            {
                // Fatal only writes through the wrapped logger; nothing here stops or alters the
                // process.
                _xcsLogger.Fatal(_name + ": " + message);
            }
            catch
            {
            }
        }

        public void Fatal(Func<string> messageFactory)
        {
            if (messageFactory == null) return;
            Fatal(messageFactory());
        }

        public void Fatal(string message, Exception exception)
        {
            try
            {
                _xcsLogger.Fatal(_name + ": " + message, exception);
            }
            catch
            {
            }
        }

        public void FatalFormat(string format, params object[] args)
        {
            Fatal(string.Format(format, args));
        }

        public void FatalFormat(Exception exception, string format, params object[] args)
        {
            Fatal(string.Format(format, args), exception);
        }

        public void FatalFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            Fatal(string.Format(formatProvider, format, args));
        }

        public void FatalFormat(Exception exception, IFormatProvider formatProvider, string format,
            params object[] args)
        {
            Fatal(string.Format(formatProvider, format, args), exception);
        }

        public void Info(string message)
        {
            try
            {
                _xcsLogger.Info(_name + ": " + message);
            }
            catch
            {
            }
        }

        public void Info(Func<string> messageFactory)
        {
            if (messageFactory == null) return;
            Info(messageFactory());
        }

        public void Info(string message, Exception exception)
        {
            try
            {
                _xcsLogger.Info(_name + ": " + message, exception);
            }
            catch
            {
            }
        }

        public void InfoFormat(string format, params object[] args)
        {
            Info(string.Format(format, args));
        }

        public void InfoFormat(Exception exception, string format, params object[] args)
        {
            Info(string.Format(format, args), exception);
        }

        public void InfoFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            Info(string.Format(formatProvider, format, args));
        }

        public void InfoFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args)
        {
            Info(string.Format(formatProvider, format, args), exception);
        }

        public void Warn(string message)
        {
            try
            {
                _xcsLogger.Warn(_name + ": " + message);
            }
            catch
            {
            }
        }

        public void Warn(Func<string> messageFactory)
        {
            if (messageFactory == null) return;
            Warn(messageFactory());
        }

        public void Warn(string message, Exception exception)
        {
            try
            {
                // As with the other levels, the exception is passed as an object, so how it is
                // rendered depends on the wrapped logger.
                _xcsLogger.Warn(_name + ": " + message, exception);
            }
            catch
            {
            }
        }

        public void WarnFormat(string format, params object[] args)
        {
            Warn(string.Format(format, args));
        }

        public void WarnFormat(Exception exception, string format, params object[] args)
        {
            Warn(string.Format(format, args), exception);
        }

        public void WarnFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
            Warn(string.Format(formatProvider, format, args));
        }

        public void WarnFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args)
        {
            Warn(string.Format(formatProvider, format, args), exception);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every level reports enabled, so callers that check these flags always build their
        /// messages, including for Trace, which discards them.
        /// </summary>
        public bool IsTraceEnabled
        {
            get { return true; }
        }

        public bool IsDebugEnabled
        {
            get { return true; }
        }

        public bool IsErrorEnabled
        {
            get { return true; }
        }

        public bool IsFatalEnabled
        {
            get { return true; }
        }

        public bool IsInfoEnabled
        {
            get { return true; }
        }

        public bool IsWarnEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Trace overloads are empty; the format variants never call string.Format, so a bad format
        /// string does not throw here.
        /// </summary>
        public void Trace(string message)
        {
        }

        public void Trace(Func<string> messageFactory)
        {
        }

        public void Trace(String message, Exception exception)
        {
        }

        public void TraceFormat(string format, params object[] args)
        {
        }

        public void TraceFormat(Exception exception, string format, params object[] args)
        {
        }

        public void TraceFormat(IFormatProvider formatProvider, string format, params object[] args)
        {
        }

        public void TraceFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args)
        {
        }
        #endregion
    }
}
