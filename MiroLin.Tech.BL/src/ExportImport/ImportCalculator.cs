/*
 * Adapts the import lookup base to calculators that read the entity being imported instead of
 * parsed field values. Every entry point hands the typed entity on to the abstract
 * GetResultingValue. The typed GetProcessedValue gives the entity to the base lookup as the master
 * object, and the sealed dictionary override casts that master back to TEntity. The non-generic
 * interface entry takes fieldValues when it is a TEntity and otherwise falls back to the master. A
 * helper builds the error that a calculation reports when a field it depends on is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>An import calculator of the entity type TEntity (found by the structure screen through this type).</summary>
    public interface IImportCalculator<TEntity> : IImportCalculator
    {
    }

    /// <summary>Base of the import calculators: computes one field of the imported entity from the fields already read into it.</summary>
    public abstract class ImportCalculator<TEntity, TRes> : ImportLookup<TRes>, IImportLookup<TEntity, TRes>, IImportCalculator<TEntity>
    {
        /// <summary>
        /// Calculators take no lookup parameters, so each call returns a new, empty dictionary.
        /// </summary>
        public override IDictionary<string, LookupParam> GetParameters() => new Dictionary<string, LookupParam>();

        public abstract IReadOnlyList<LambdaExpression> GetApplicableFields();

        protected abstract TRes GetResultingValue(TEntity fieldValues, IDictionary<string, object> paramValues,
            PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors);

        /// <summary>
        /// The field-value dictionary is not read here. The entity comes from importedMaster, so a
        /// non-null master of another type throws InvalidCastException.
        /// </summary>
        protected sealed override TRes GetResultingValue(IDictionary<string, object> fieldValues, IDictionary<string, object> paramValues,
            PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors) =>
            GetResultingValue((TEntity)importedMaster, paramValues, lookupEntityPathInfo, importedMaster, out errors);

        /// <summary>
        /// An empty field dictionary is passed, and the entity travels as the master object. When
        /// fieldValues is null, the caller's importedMaster is used instead.
        /// </summary>
        public TRes GetProcessedValue(TEntity fieldValues, IDictionary<string, string> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors) =>
            GetProcessedValue(new Dictionary<string, object>(), paramValues, lookupEntityPathInfo, (object)fieldValues ?? importedMaster, out errors);

        /// <summary>
        /// Example: when fieldValues is a dictionary rather than a TEntity, the entity is taken
        /// from importedMaster by a cast.
        /// </summary>
        object IImportLookup.GetProcessedValue(object fieldValues, IDictionary<string, string> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors) =>
            GetProcessedValue(fieldValues is TEntity e ? e : (TEntity)importedMaster, paramValues, lookupEntityPathInfo, importedMaster, out errors);

        /// <summary>The error given when a field the calculation rests on is not filled.</summary>
        protected IImportError CreatePropertyMissingError(PropertyPathInfo lookupEntityPathInfo, Expression<Func<TEntity, object>> missing) =>
            new ImportError
            {
                Level = ImportErrorLevel.Error,
                Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR), nameof(SR.RejectDescrCannotResolveCalcFromFields))
                {
                    LocalizationParams = new List<LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam>
                    {
                        new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(false, lookupEntityPathInfo),
                        new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(false, new PropertyPathInfo(missing)),
                    }
                }.Serialize(),
                PropertyName = lookupEntityPathInfo
            };
    }
}
