/*
 * Fills a cash flow's transaction currency Id during import with the currency of the account
 * master. GetApplicableFields tells the import framework that the single output is TrnCurrency.Id,
 * and UsedEntityFields names the one input it reads. GetResultingValue then resolves the account
 * and either returns its currency Id or records an Error-level reject and returns null.
 */
namespace BRADEREX.Cash.BL.Setup
{
    using System.Collections.Generic;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tools;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.ExportImport;
    using OData;
    using System.Linq.Expressions;
    using System.Dynamic;
    using GeneralSetup.BL;
    using BRADEREX.Cash.BL.Data;
    using SR = BRADEREX.Cash.BL.SR;

    [DisplayEntityName("CashFlowTransactionCurrencyImportCalculator", typeof(SR))]
    public class CashFlowTransactionCurrencyImportCalculator :
        ImportCalculator<CashFlow, string>
    {
        /// <summary>
        /// Built lazily on the first read of UsedEntityFields and then shared by every instance of
        /// this calculator.
        /// </summary>
        static LookupDependentField[] _fieldsUsed;

        /// <summary>
        /// The string target matches the calculator's string result type, since a currency is
        /// identified here by its Id.
        /// </summary>
        public override IReadOnlyList<LambdaExpression> GetApplicableFields()
        {
            return new Expression<System.Func<CashFlow, string>>[]
            {
                e => e.TrnCurrency.Id
            };
        }

        /// <summary>
        /// Depends only on the account code, so a changed account should lead to recalculation.
        /// </summary>
        public override IReadOnlyList<LookupDependentField> UsedEntityFields =>
            _fieldsUsed =
                _fieldsUsed ??
                new[]
                {
                    new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.Account.Master.Code))
                };

        /// <summary>
        /// The transaction currency defaults to the account's own currency. With no account, the
        /// result is rejected with null.
        /// </summary>
        protected override string GetResultingValue(
            CashFlow fieldValues, IDictionary<string, object> paramValues,
            PropertyPathInfo lookupEntityPathInfo, object importedMaster,
            out IList<IImportError> errors)
        {
            // A null row throws instead of becoming a reject, unlike a row whose account is
            // missing.
            if (fieldValues == null)
            {
                throw new System.ArgumentNullException(nameof(fieldValues));
            }

            // Assigned before either return so the out parameter is always set; on success the
            // list stays empty.
            errors = new List<IImportError>();

            // Null when either Account or its Master is null, and both cases fall through to the
            // reject below.
            var account = fieldValues.Account?.Master;
            if (account != null)
            {
                // Throws if the account exists but its Currency is null.
                return account.Currency.Id;
            }

            // The error is tied to the target property through PropertyName, and the message names
            // Account as the field that could not be resolved.
            errors.Add(
                new ImportError
                {
                    Level = ImportErrorLevel.Error,
                    Description = new LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.Tech.BL.SR), nameof(MiroLin.Tech.BL.SR.RejectDescrCannotResolveCalcFromFields))
                    {
                        LocalizationParams =
                            new List<LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam>
                            {
                                new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(
                                    false, lookupEntityPathInfo), // no localizing.
                                new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(SR.Account)
                            }
                    }.Serialize(),
                    PropertyName = lookupEntityPathInfo
                });

            // Null is returned only together with the error added above.
            return null;
        }
    }
}
