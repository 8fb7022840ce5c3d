using System;
using MiroLin.BL;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>The handler of a job (registered under its full type name) and what a job reads from it.</summary>
    public static class JobHandlerHelper
    {
        public static IJobHandler GetJobHandler(string handlerName) =>
            string.IsNullOrEmpty(handlerName) || !IocContainer.HasImplementationWithName(handlerName) ? null : IocContainer.Get<IJobHandler>(handlerName);

        /// <summary>The handler's caption, or the handler name when no such handler is registered.</summary>
        public static string GetLocalizedName(string handlerName) => GetJobHandler(handlerName)?.ShortCaption ?? handlerName;

        public static Type GetJobEntityType(this HeavyJob job) => GetJobHandler(job.HandlerName)?.GetJobEntityType();

        public static bool BuildLinkToSelf(this HeavyJob job) => GetJobHandler(job.HandlerName)?.BuildLinkToSelf() == true;
    }
}
