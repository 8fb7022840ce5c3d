/*
 * Fills the QuotationPlace.Code of an imported cash flow from the master account behind its
 * Account, and declares Account.Master.Code as its only input field. GetResultingValue passes that
 * master account to CurrencyRateQuoteHelper.GetQuotationPlace and returns the code of the place it
 * gets back. When there is no master account, the method adds a localized error naming the target
 * property and returns null. Unlike the direction and amount calculators, it does not override
 * IsRequired.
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
    public class CashFlowQuotationPlaceImportCalculator : ImportCalculator<CashFlow, string>
    {
        static LookupDependentField[] _fieldsUsed;

        public override IReadOnlyList<LambdaExpression> GetApplicableFields()
        {
            return new Expression<System.Func<CashFlow, string>>[]
            {
                e => e.QuotationPlace.Code
            };
        }

        public override IReadOnlyList<LookupDependentField> UsedEntityFields =>
            _fieldsUsed =
                _fieldsUsed ??
                new[]
                {
                    new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.Account.Master.Code))
                };

        protected override string GetResultingValue(
            CashFlow fieldValues, IDictionary<string, object> paramValues,
            PropertyPathInfo lookupEntityPathInfo, object importedMaster,
            out IList<IImportError> errors)
        {
            // A null fieldValues throws instead of becoming an import error, unlike a missing
            // account; C# allows leaving errors unassigned when the method exits by throwing.
            if (fieldValues == null)
            {
                throw new System.ArgumentNullException(nameof(fieldValues));
            }

            errors = new List<IImportError>();

            var account = fieldValues.Account?.Master;

            if (account != null)
            {
                var quotationPlace = CurrencyRateQuoteHelper.GetQuotationPlace(account);
                return quotationPlace.Code;
            }

            // The message comes from a resource key with two parameters: the lookup path, passed
            // unlocalized, and the localized Account label as the unresolved input. The
            // description is stored serialized, and PropertyName points the error at the same
            // path.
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
