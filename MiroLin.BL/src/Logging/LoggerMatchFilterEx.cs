/*
 * Adds a wildcard to logger-name matching. When LoggerToMatch is *, any event counts as a match,
 * but the next filter is asked first and its Accept or Deny wins; only when that filter is absent
 * or neutral does AcceptOnMatch decide. Any other pattern uses the base matching.
 */
using log4net;
using log4net.Core;
using log4net.Plugin;
using log4net.Repository;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using log4net.Filter;

namespace MiroLin.BL.Logging
{
    public class LoggerMatchFilterEx : LoggerMatchFilter
    {
        public override FilterDecision Decide(LoggingEvent loggingEvent)
        {
            if (LoggerToMatch != "*")
                return base.Decide(loggingEvent);

            FilterDecision nextResult = FilterDecision.Neutral;
            if (Next != null)
                nextResult = Next.Decide(loggingEvent);

            if (nextResult == FilterDecision.Neutral)
            {
                if (!AcceptOnMatch)
                    return FilterDecision.Deny;
                else
                    return FilterDecision.Accept;
            }
            return nextResult;
        }
    }
}
