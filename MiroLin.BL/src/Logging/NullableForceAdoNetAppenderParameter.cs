using System;
using System.Data;
using log4net.Appender;
using log4net.Core;

using MiroLin.Tools;
using Castle.Core.Logging;
using MiroLin.BL.Localization;

namespace MiroLin.BL.Logging
{
    public class NullableForceAdoNetAppenderParameter : AdoNetAppenderParameter
    {
        /// <summary>
        /// sets parameter value with check to '(null)'
        /// </summary>
        /// <param name="command">command for setting parameter into</param>
        /// <param name="loggingEvent">Logevent for getting message</param>
        public override void FormatValue(IDbCommand command, LoggingEvent loggingEvent)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            object formattedValue = this.Layout.Format(loggingEvent);
            // log4net renders null values as "(null)"; exactly that string is written as SQL NULL
            // instead of text.
            bool isNull = formattedValue is string && formattedValue.Equals("(null)");
            ((IDbDataParameter)command.Parameters[this.ParameterName]).Value = !isNull ? formattedValue : DBNull.Value;
        }
    }
}
