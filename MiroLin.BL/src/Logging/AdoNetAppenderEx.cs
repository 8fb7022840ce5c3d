/*
 * Keeps a database appender that has no connection string from activating, and clears the logging
 * factory's Inited flag instead.
 */
using log4net;
using log4net.Appender;

using MiroLin.Tools;
using Castle.Core.Logging;
using MiroLin.BL.Localization;

namespace MiroLin.BL.Logging
{
    public class AdoNetAppenderEx : AdoNetAppender
    {
        public override void ActivateOptions()
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                base.ActivateOptions();
            }
            else
            {
                Log4NetFactoryEx.Inited = false;
            }
        }
    }
}
