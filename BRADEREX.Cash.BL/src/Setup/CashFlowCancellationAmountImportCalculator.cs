/*
 * Computes the signed transaction amount of an imported cash flow and checks the imported debit
 * flag against the direction of the flow code's subcategory. GetApplicableFields names TrnAmount
 * as the field this calculator fills, and UsedEntityFields lists the inputs it reads:
 * FlowCode.Code, IsDebit and TrnAmount. GetResultingValue compares the two directions. When they
 * disagree, it negates the amount. If the imported master is a CashFlow, it also negates that
 * master's Amount and resets its IsDebit to the subcategory's direction. A missing subcategory
 * yields an import error and 0.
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


    [DisplayEntityName("CashFlowCancellationAmountImportCalculator", typeof(SR))]
    public class CashFlowCancellationAmountImportCalculator :
        ImportCalculator<CashFlow, decimal>
    {
        /// <summary>
        /// Built on the first read of UsedEntityFields and, being static, then shared by every
        /// instance of this class.
        /// </summary>
        static LookupDependentField[] _fieldsUsed;


        public override bool IsRequired { get; set; } = true;

        public override IReadOnlyList<LookupDependentField> UsedEntityFields =>
            _fieldsUsed = _fieldsUsed ??
                          new[]
                          {
                              new LookupDependentField((PropertyPathInfo)(Expression<System.Func<CashFlow, object>>)(e => e.FlowCode.Code)),
                              new LookupDependentField((PropertyPathInfo)(Expression<System.Func<CashFlow, object>>)(e => e.IsDebit)),
                              new LookupDependentField((PropertyPathInfo)(Expression<System.Func<CashFlow, object>>)(e => e.TrnAmount))
                          };

        public override IReadOnlyList<LambdaExpression> GetApplicableFields()
        {
            return new Expression<System.Func<CashFlow, decimal>>[]
            {
                e => e.TrnAmount
            };
        }

        protected override decimal GetResultingValue(CashFlow fieldValues, IDictionary<string, object> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors)
        {
            errors = new List<IImportError>();
            var flowSubcategory = fieldValues?.FlowCode?.FlowSubcategory;
            if (flowSubcategory == null)
            {
                // Without a subcategory the expected direction is unknown, so an error is recorded
                // and 0 is returned instead of a guessed sign.
                errors.Add(CreatePropertyMissingError(lookupEntityPathInfo, e => e.FlowCode.FlowSubcategory));
                return 0;
            }
            var isDebitFromCategory = flowSubcategory.Direction == TrxDirection.Debit;
            // Example: the subcategory is Debit and the imported IsDebit is false, so isInverted
            // is true, sign is -1 and a TrnAmount of 100 yields -100.
            var isInverted = isDebitFromCategory != fieldValues.IsDebit;
            var sign = isInverted ? -1 : 1;
            var result = fieldValues.TrnAmount * sign;
            if (isInverted)
            { // flipping sign and direction
                // Only a CashFlow master is changed, so its Amount and IsDebit stay consistent
                // with the negated result; any other master type is left as imported.
                if (importedMaster is CashFlow cf)
                {
                    cf.Amount = -cf.Amount;
                    cf.IsDebit = isDebitFromCategory;
                }
            }
            return result;
        }
    }
}
