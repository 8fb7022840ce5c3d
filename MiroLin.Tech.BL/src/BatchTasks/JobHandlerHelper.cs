using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>The registered handlers whose jobs work on entities of the type.</summary>
        public static IReadOnlyCollection<IJobHandler> GetJobHandlersForType(Type entityType) =>
            IocContainer.GetAll<IJobHandler>().Where(h => h.GetJobEntityType() == entityType).ToList();

        public static Type GetJobEntityType(this HeavyJob job) => GetJobHandler(job.HandlerName)?.GetJobEntityType();

        /// <summary>The caption of the entity type the handler's jobs work on; null when it names none.</summary>
        public static string GetJobEntityName(string handlerName)
        {
            var type = GetJobHandler(handlerName)?.GetJobEntityType();
            return type == null ? null : MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(type);
        }

        /// <summary>The registered handlers' captions (read when called) by handler name.</summary>
        public static IReadOnlyDictionary<string, Func<string>> JobHandlersCaptionsByName =>
            IocContainer.GetAll<IJobHandler>().GroupBy(h => h.GetType().FullName).ToDictionary(g => g.Key, g => (Func<string>)(() => g.First().ShortCaption));

        public static bool BuildLinkToSelf(this HeavyJob job) => GetJobHandler(job.HandlerName)?.BuildLinkToSelf() == true;
    }
}
