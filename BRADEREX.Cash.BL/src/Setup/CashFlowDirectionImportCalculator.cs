/*
 * Derives the IsDebit flag of an imported cash flow from the direction of its flow code's
 * subcategory, with FlowCode.Code as the only declared input. GetResultingValue returns true only
 * for a Debit subcategory. When the subcategory cannot be reached, it records a property-missing
 * error and returns false.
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

    [DisplayEntityName("CashFlowDirectionImportCalculator", typeof(SR))]
    public class CashFlowDirectionImportCalculator :
        ImportCalculator<CashFlow, bool>
    {
        static LookupDependentField[] _fieldsUsed;

        public override bool IsRequired { get; set; } = true;

        public override IReadOnlyList<LookupDependentField> UsedEntityFields =>
            _fieldsUsed = _fieldsUsed ??
                          new[]
                          {
                              new LookupDependentField((PropertyPathInfo)(Expression<System.Func<CashFlow, object>>)(e => e.FlowCode.Code))
                          };

        public override IReadOnlyList<LambdaExpression> GetApplicableFields()
        {
            return new Expression<System.Func<CashFlow, bool>>[]
            {
                e => e.IsDebit
            };
        }

        protected override bool GetResultingValue(CashFlow fieldValues, IDictionary<string, object> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors)
        {
            errors = new List<IImportError>();
            // The null-conditional chain sends a null fieldValues, FlowCode or FlowSubcategory
            // into this branch, so all three cases report the same missing-subcategory error.
            if (fieldValues?.FlowCode?.FlowSubcategory == null)
            {
                errors.Add(CreatePropertyMissingError(lookupEntityPathInfo, e => e.FlowCode.FlowSubcategory));
                return false;
            }
            // Any direction other than Debit, including every non-debit value of TrxDirection,
            // produces false.
            return fieldValues.FlowCode.FlowSubcategory?.Direction == TrxDirection.Debit;
        }
    }
}
