/*
 * Collects, per entity type T, the property paths that import and export treat specially, and
 * creates the config object for an entity type at run time. A subclass calls the protected
 * registration methods, which turn a lambda into a PropertyPathInfo and append it to one of five
 * lists. The public getters hand those same lists back, read-only, through
 * IExportImportFieldsConfig. The helper builds the closed generic config type for an entity type
 * and instantiates the subclass that FindSubclass returns, or the base type itself when it returns
 * null, so an entity without its own config gets empty lists.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Properties of T that import/export leaves out, adds, requires or lets convert; subclasses fill it in their constructor.</summary>
    public partial class ExportImportFieldsConfig<T> : IExportImportFieldsConfig
    {
        /// <summary>
        /// Entries are appended in call order, and a path registered twice appears twice.
        /// </summary>
        private readonly List<ExcludedIncludedProp> _excluded = new List<ExcludedIncludedProp>();
        private readonly List<ExcludedIncludedProp> _included = new List<ExcludedIncludedProp>();
        private readonly List<PropertyPathInfo> _notRequired = new List<PropertyPathInfo>();
        private readonly List<PropertyPathInfo> _required = new List<PropertyPathInfo>();
        private readonly List<PropertyPathInfo> _convertable = new List<PropertyPathInfo>();

        protected void Exclude(Expression<Func<T, object>> property, ImpExpPropExcuded mode = ImpExpPropExcuded.Both) =>
            _excluded.Add(new ExcludedIncludedProp(PropertyPathInfo.New(property), mode == ImpExpPropExcuded.Imp));

        protected void Include(Expression<Func<T, object>> property, ImpExpPropExcuded mode = ImpExpPropExcuded.Both, bool convertable = true) =>
            Include(PropertyPathInfo.New(property), mode, convertable);

        protected void Include(PropertyPathInfo path, ImpExpPropExcuded mode = ImpExpPropExcuded.Both, bool convertable = true)
        {
            _included.Add(new ExcludedIncludedProp(path, mode == ImpExpPropExcuded.Imp));
            // An included path is also convertable unless the caller passes false, so it needs no
            // separate Convertable call.
            if (convertable)
                _convertable.Add(path);
        }

        protected void Required(Expression<Func<T, object>> property) => _required.Add(PropertyPathInfo.New(property));

        protected void NotRequired(Expression<Func<T, object>> property) => _notRequired.Add(PropertyPathInfo.New(property));

        /// <summary>
        /// The getters return the live lists typed as IReadOnlyList, so a caller sees later
        /// additions but gets no Add through this type.
        /// </summary>
        public IReadOnlyList<ExcludedIncludedProp> GetExcludedProperties() => _excluded;
        public IReadOnlyList<ExcludedIncludedProp> GetIncludedProperties() => _included;
        public IReadOnlyList<PropertyPathInfo> GetNotRequiredProperties() => _notRequired;
        public IReadOnlyList<PropertyPathInfo> GetRequiredProperties() => _required;
        public IReadOnlyList<PropertyPathInfo> GetConvertableProperties() => _convertable;
    }

    public static class ExportImportFieldsConfigHelper
    {
        /// <summary>The entity type's own config class if one is declared, else an empty config.</summary>
        public static IExportImportFieldsConfig GetExportImportFieldsConfig(this Type entityType)
        {
            // Example: for entity type Order this gives ExportImportFieldsConfig<Order>, which is
            // the type FindSubclass searches from.
            var baseType = typeof(ExportImportFieldsConfig<>).MakeGenericType(entityType);
            // Activator.CreateInstance needs a public parameterless constructor on the chosen type
            // and throws when that type has none.
            return (IExportImportFieldsConfig)Activator.CreateInstance(JSON.JSONImportExportHelper.FindSubclass(baseType) ?? baseType);
        }
    }
}
