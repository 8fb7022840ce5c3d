using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>The predefined (code-defined) views and filters of an entity, and the keys its saved settings are stored under.</summary>
    public static class EntityProjectionSettingsHelper
    {
        private static readonly ConcurrentDictionary<(Type, Type, string), IReadOnlyList<(long Id, string DisplayName, BaseEntityViewParameters Structure)>> _predefinedViews =
            new ConcurrentDictionary<(Type, Type, string), IReadOnlyList<(long Id, string DisplayName, BaseEntityViewParameters Structure)>>();

        /// <summary>The registered predefined views of the entity with the suffix whose view is a structureType; built once per key until the cache is cleared.</summary>
        public static IEnumerable<(long Id, string DisplayName, BaseEntityViewParameters Structure)> GetPredefinedViews(Type entityType, Type structureType, string entityPathSuffix)
        {
            return _predefinedViews.GetOrAdd((entityType, structureType, entityPathSuffix), _ =>
                IocContainer.GetAll<IBasePredefinedView>()
                    .Where(v => v.EntityPathSuffix == entityPathSuffix)
                    .Select(v => (v.Id, View: v.GetView()))
                    .Where(v => structureType.IsInstanceOfType(v.View) && v.View.EntityPath == entityType.FullName)
                    .Select(v => (v.Id, v.View.Code, v.View))
                    .ToList());
        }

        /// <summary>Views carry localized captions: they are built again after a language switch.</summary>
        public static void ClearPredefinedViewsCache() => _predefinedViews.Clear();

        /// <summary>The enabled predefined filters of the entity with the suffix, of filterParametersType, that apply to the index model (a filter naming no index model applies to all).</summary>
        public static IEnumerable<BaseEntityFilterParameters> GetPredefinedFilters(Type entityType, Type filterParametersType, string entityPathSuffix, string indexModelName)
        {
            return IocContainer.GetAll<IBasePredefinedFilter>()
                .Where(f => !f.IsDisabled && f.EntityPathSuffix == entityPathSuffix
                            && (f.ApplicableIndexModels == null || f.ApplicableIndexModels.Count == 0 || f.ApplicableIndexModels.Contains(indexModelName)))
                .Select(f => f.GetFilter())
                .Where(f => f != null && (filterParametersType == null || filterParametersType.IsInstanceOfType(f)) && f.EntityPath == entityType?.FullName)
                .ToList();
        }

        /// <summary>Saved settings of an entity are found under its full name or, for a registered class, under its class id.</summary>
        public static void GetEntityKeysForSaving(Type type, out string entityPath, out string entityPath1)
        {
            entityPath = type.FullName;
            entityPath1 = ClassesByIdRegistry.IdByType.TryGetValue(type, out var id) ? id.Path : entityPath;
        }
    }
}
