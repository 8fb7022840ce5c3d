/*
 * Runs the batch tasks as a Windows service and writes host messages to the Windows event log.
 * Start puts a new service instance in a static field and hands it to ServiceBase.Run. Stop
 * disposes that instance, clears the field, then disposes the log wrapper. Messages go through a
 * lazily created nested wrapper bound to the configured event source. The wrapper drops levels
 * other than error, warning and info and maps the rest to event log entry types.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using ALRIMEX.Host.BatchTasks.Tools;
namespace ALRIMEX.Host.BatchTasks.HostEnvironment
{
    internal class WinServiceEnvironment : IHostingEnvironment
    {
        #region Fields

        
        private static BatchTasksService _service;
        
        private WinServiceEventLog _serviceEventLog;
        
        #endregion

        #region Methods

        public void Start()
        {
            StartWinService();
        }

        public void Stop()
        {
            _service?.Dispose();
            // Cleared so a repeated Stop does not dispose the same service again.
            _service = null;
            _serviceEventLog?.Dispose();
        }
        
        private static void StartWinService()
        {
            _service = new BatchTasksService();
            ServiceBase.Run(_service);
        }
        
        /// <summary>
        /// Created on the first message, so the configured source is read only once something is
        /// logged.
        /// </summary>
        private WinServiceEventLog ServiceEventLog =>
            _serviceEventLog ?? (_serviceEventLog = new WinServiceEventLog(AppConfigHelper.WinServiceEventSource));

        public void Message(string message, TraceLevel level)
        {
            ServiceEventLog.WriteLine(message, level);
        }
        
        #endregion
        

        #region Classes
        
        private class WinServiceEventLog : IDisposable
        {
            #region Static fields and constants
            
            /// <summary>
            /// Off and Verbose are not listed here, so Write returns before logging them.
            /// </summary>
            private static readonly TraceLevel[] _forLog = {TraceLevel.Error, TraceLevel.Warning, TraceLevel.Info};
            
            #endregion

            #region Fields
            
            private readonly EventLog _eventLog;
            
            #endregion

            #region Constructor(s)
            
            public WinServiceEventLog(string source)
            {
                _eventLog = new EventLog {Source = source};
            }
            
            #endregion

            #region Methods
            
            public void Dispose()
            {
                _eventLog?.Dispose();
            }
            
            private void Write(string message, TraceLevel level)
            {
                if (!TraceLevelForLog(level))
                    return;

                EventLogEntryType type;

                switch (level)
                {
                    case TraceLevel.Info:
                        type = EventLogEntryType.Information;
                        break;
                    case TraceLevel.Warning:
                        type = EventLogEntryType.Warning;
                        break;
                    case TraceLevel.Error:
                        type = EventLogEntryType.Error;
                        break;
                    // Only reached by levels the filter above has already returned on.
                    default:
                        type = EventLogEntryType.Information;
                        break;
                }

                _eventLog.WriteEntry(message, type);
            }

            public void WriteLine(string message, TraceLevel level)
            {
                // A newline is appended to every entry, e.g. "done" is written as "done" followed
                // by Environment.NewLine.
                Write(message + Environment.NewLine, level);
            }
            
            private static bool TraceLevelForLog(TraceLevel level)
            {
                return Array.IndexOf(_forLog, level) != -1;
            }
            
            #endregion
        }
        #endregion
    }
}
