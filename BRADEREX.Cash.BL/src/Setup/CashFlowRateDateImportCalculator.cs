/*
 * Fills the RateDate of an imported cash flow with the date of the exchange rate that converts the
 * transaction currency into the account's currency. It declares four inputs: Account.Master.Code,
 * TrnDate, TrnCurrency.Id and QuotationPlace.Code. GetResultingValue passes the master account,
 * the transaction currency, the account currency, the transaction date and the quotation place to
 * CurrencyRateQuoteHelper.GetConversionResult. It returns the RateDate of the calculated rate. A
 * missing master account produces a localized error and null, while an unresolved rate gives null
 * without any error.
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

    [DisplayEntityName("CalculateBySystem", typeof(SR))]
    public class CashFlowRateDateImportCalculator :
        ImportCalculator<CashFlow, System.DateTime?>
    {
        /// <summary>
        /// Filled on the first read of UsedEntityFields and shared by all instances of this class.
        /// </summary>
        static LookupDependentField[] _fieldsUsed;

        public override IReadOnlyList<LambdaExpression> GetApplicableFields()
        {
            return new Expression<System.Func<CashFlow, System.DateTime?>>[]
            {
                e => e.RateDate
            };
        }

        public override IReadOnlyList<LookupDependentField> UsedEntityFields =>
            _fieldsUsed =
                _fieldsUsed ??
                new[]
                {
                    new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.Account.Master.Code)),
                    new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.TrnDate)),
                    new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.TrnCurrency.Id)),
                    new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.QuotationPlace.Code))
                };

        protected override System.DateTime? GetResultingValue(
            CashFlow fieldValues, IDictionary<string, object> paramValues,
            PropertyPathInfo lookupEntityPathInfo, object importedMaster,
            out IList<IImportError> errors)
        {
            if (fieldValues == null)
            {
                throw new System.ArgumentNullException(nameof(fieldValues));
            }

            errors = new List<IImportError>();

            var account = fieldValues.Account?.Master;
            var trnDate = fieldValues.TrnDate;
            var trnCurrency = fieldValues.TrnCurrency;
            var quotationPlace = fieldValues.QuotationPlace;
            if (account != null)
            {
                // The conversion runs from trnCurrency to account.Currency, so swapping these two
                // arguments would look up the rate in the other direction.
                var conversionResult = CurrencyRateQuoteHelper.GetConversionResult(
                    account, trnCurrency, account.Currency, trnDate, quotationPlace);
                // Both a null conversion result and a result without a calculated rate return
                // null, and neither adds an error, so RateDate is left empty without being
                // reported.
                return conversionResult?.CalculatedRate?.RateDate;
            }

            // Only the account is checked before the conversion, so the error names Account alone.
            // Like the quotation-place calculator, it passes the lookup path unlocalized and sets
            // PropertyName to that path.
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

            return null;
        }
    }
}
