/*
 * Path-based overloads of the config's registration methods: a subclass can exclude a ready
 * PropertyPathInfo or mark it not required, and can mark a property expression as convertable.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport
{
    public partial class ExportImportFieldsConfig<T>
    {
        /// <summary>
        /// The stored flag is true only for mode Imp; Both and any other mode store false.
        /// </summary>
        protected void Exclude(PropertyPathInfo path, ImpExpPropExcuded mode = ImpExpPropExcuded.Both) =>
            _excluded.Add(new ExcludedIncludedProp(path, mode == ImpExpPropExcuded.Imp));

        protected void NotRequired(PropertyPathInfo path) => _notRequired.Add(path);

        protected void Convertable(Expression<Func<T, object>> property) => _convertable.Add(PropertyPathInfo.New(property));
    }
}
