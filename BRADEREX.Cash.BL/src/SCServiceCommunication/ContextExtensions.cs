/*
 * Keeps a logger and a logged-action name in a Polly Context so that retry callbacks can write
 * warnings; the readers fall back to null or an empty string when a key is missing or holds
 * another type.
 */
using Castle.Core.Logging;
using Polly;
using System.Net.Http;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    internal static class ContextExtensions
    {
        private const string LOGGER_KEY = "LoggerKey";
        private const string LOGGED_ACTION_KEY = "LoggedActionKey";

        /// <summary>
        /// Overwrites any earlier values under both keys and returns the same instance, so the call
        /// can be passed inline as the context argument of Execute.
        /// </summary>
        internal static Context WithLogger(this Context context, ILogger logger, string loggedAction)
        {
            context[LOGGER_KEY] = logger;
            context[LOGGED_ACTION_KEY] = loggedAction;
            return context;
        }

        internal static ILogger GetLogger(this Context context) => context.TryGetValue(LOGGER_KEY, out object logger) ? logger as ILogger : null;

        internal static string GetLoggedAction(this Context context) => context.TryGetValue(LOGGED_ACTION_KEY, out object actionName) ? actionName as string ?? string.Empty : string.Empty;
    }
}
