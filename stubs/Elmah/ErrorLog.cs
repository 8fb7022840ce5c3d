// Stand-in for ELMAH: errors go to the trace and are kept in memory, the latest 15 per application, as ELMAH's
// default (MemoryErrorLog) does; an error records the exception, its time and the request's URL.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;

namespace Elmah
{
    public class Error
    {
        public Error(Exception e)
        {
            Exception = e ?? throw new ArgumentNullException(nameof(e));
            Time = DateTime.Now;
            Url = HttpContext.Current?.Request.RawUrl;
        }

        public Exception Exception { get; }
        public DateTime Time { get; }
        public string Url { get; }
    }

    public abstract class ErrorLog
    {
        private static readonly Dictionary<string, ErrorLog> _logs = new Dictionary<string, ErrorLog>();

        public string ApplicationName { get; protected set; }

        /// <summary>The log of the context's application (one per application path).</summary>
        public static ErrorLog GetDefault(HttpContext context)
        {
            var name = context?.Request.ApplicationPath ?? AppDomain.CurrentDomain.FriendlyName;
            lock (_logs)
            {
                if (!_logs.TryGetValue(name, out var log))
                    _logs.Add(name, log = new MemoryErrorLog { ApplicationName = name });
                return log;
            }
        }

        /// <summary>Logs the error and returns its id.</summary>
        public abstract string Log(Error error);

        /// <summary>Adds a page of the logged errors, latest first, to errorEntryList and returns how many are logged.</summary>
        public abstract int GetErrors(int pageIndex, int pageSize, System.Collections.IList errorEntryList);
    }

    public class ErrorLogEntry
    {
        public ErrorLogEntry(ErrorLog log, string id, Error error)
        {
            Log = log;
            Id = id;
            Error = error;
        }

        public ErrorLog Log { get; }
        public string Id { get; }
        public Error Error { get; }
    }

    public class MemoryErrorLog : ErrorLog
    {
        private const int SIZE = 15;
        private readonly LinkedList<Error> _errors = new LinkedList<Error>();

        public override string Log(Error error)
        {
            Trace.TraceError("{0} {1}: {2}", ApplicationName, error.Url, error.Exception);
            lock (_errors)
            {
                _errors.AddFirst(error);
                if (_errors.Count > SIZE)
                    _errors.RemoveLast();
            }
            return Guid.NewGuid().ToString();
        }

        public override int GetErrors(int pageIndex, int pageSize, System.Collections.IList errorEntryList)
        {
            lock (_errors)
            {
                var i = 0;
                foreach (var error in _errors)
                {
                    if (i >= pageIndex * pageSize && i < (pageIndex + 1) * pageSize)
                        errorEntryList?.Add(new ErrorLogEntry(this, i.ToString(System.Globalization.CultureInfo.InvariantCulture), error));
                    i++;
                }
                return _errors.Count;
            }
        }
    }
}
