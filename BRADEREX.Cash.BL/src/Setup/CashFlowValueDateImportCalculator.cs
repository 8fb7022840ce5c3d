/*
 * Computes a cash flow's ValueDate on import by asking the availability-condition repository for
 * the value date that applies to a trade date, flow code and account. UsedEntityFields declares
 * those three inputs and GetApplicableFields declares ValueDate as the one output. When any input
 * is absent, GetResultingValue adds a single Error-level reject that names all three fields
 * together and returns default(DateTime) in place of a date.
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
    using BRADEREX.Cash.BL.Data;
    using SR = BRADEREX.Cash.BL.SR;

    [DisplayEntityName("CashFlowValueDateImportCalculator", typeof(SR))]
    public class CashFlowValueDateImportCalculator :
        ImportCalculator<CashFlow, System.DateTime>
    {
        public const string NAME = "ValueDateImportCalculator";
        static LookupDependentField[] _fieldsUsed;

        /// <summary>
        /// Starts as true but has a setter, so it can be turned off for a single instance.
        /// </summary>
        public override bool IsRequired { get; set; } = true;

        /// <summary>
        /// The three entries match the three inputs that the guard in GetResultingValue checks; the
        /// array is built on first read and kept in the static field.
        /// </summary>
        public override IReadOnlyList<LookupDependentField> UsedEntityFields =>
            _fieldsUsed = _fieldsUsed ??
                          new LookupDependentField[]
                          {
                              new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.TrnDate)),
                              new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.FlowCode.Code)),
                              new LookupDependentField((PropertyPathInfo)(System.Linq.Expressions.Expression<System.Func<CashFlow, object>>)(e => e.Account.Master.Code)),
                          };

        /// <summary>
        /// ValueDate is a non-nullable DateTime, so the reject path cannot return null and falls
        /// back to default(DateTime).
        /// </summary>
        public override IReadOnlyList<LambdaExpression> GetApplicableFields()
        {
            return new Expression<System.Func<CashFlow, System.DateTime>>[]
            {
                e => e.ValueDate
            };
        }

        /// <summary>
        /// The value date is taken from the availability conditions for the trade date, flow code
        /// and account. All three must be present, with TrnDate not left at default(DateTime).
        /// </summary>
        protected override System.DateTime GetResultingValue(
            CashFlow fieldValues,
            IDictionary<string, object> paramValues,
            PropertyPathInfo lookupEntityPathInfo,
            object importedMaster,
            out IList<IImportError> errors)
        {
            // Set first so the out parameter is assigned on both paths; it stays empty when a
            // value date is found.
            errors = new List<IImportError>();
            // Resolved on every call, including calls that end in a reject.
            var availabilityRepo = IocContainer.Get<IAvailabilityConditionRepository>();
            // A null row is treated as a reject here rather than thrown. Example: a row with
            // FlowCode and Account set but TrnDate left at default(DateTime) fails this check and
            // ends in the reject.
            if (fieldValues != null && fieldValues.TrnDate != default(System.DateTime)
                                    && fieldValues.FlowCode?.Code != null
                                    && fieldValues.Account?.Master?.Code != null)
            {
                // Passes entity Ids although the guard above checks Codes, so both must be loaded
                // on the imported references.
                return availabilityRepo.GetValueDate(
                    fieldValues.TrnDate,
                    fieldValues.FlowCode.Id,
                    fieldValues.Account.Id);
            }
            // The guard does not tell which input failed, so the message lists TrnDate, FlowCode
            // and Account as one comma-joined string, each label taken from SR.
            errors.Add(new ImportError
            {
                Level = ImportErrorLevel.Error,
                Description = new LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.Tech.BL.SR), nameof(MiroLin.Tech.BL.SR.RejectDescrCannotResolveCalcFromFields))
                {
                    LocalizationParams =
                        new List<LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam>
                        {
                            new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(
                                false, lookupEntityPathInfo), // no localizing.
                            new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(
                                SR.TrnDate + ", "
                                           + SR.FlowCode + ", "
                                           + SR.Account)
                        }
                }.Serialize(),
                PropertyName = lookupEntityPathInfo
            });
            // default(DateTime) is returned only together with the Reject error; it is not a
            // usable value date.
            return default(System.DateTime);
        }
    }
}
