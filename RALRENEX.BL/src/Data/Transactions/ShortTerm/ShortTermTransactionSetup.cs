/*
 * Extends the base term transaction setup with a risk-day count and supplies the matching
 * NHibernate map, validator and tree comparer, each built on the generic base for this type. Only
 * the validator adds logic of its own, a range check on the new field.
 */
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using NHibernate.Validator.Cfg.Loquacious;

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class ShortTermTransactionSetup : TermTransactionSetup
    {
        public virtual int RiskDays { get; set; }
    }

    public class ShortTermTransactionSetupNHibMap
        : TermTransactionSetupNHibMap<ShortTermTransactionSetup>
    {
        public ShortTermTransactionSetupNHibMap()
            :base()
        {
            
        }        
    }

    public class ShortTermTransactionSetupValidator : TermTransactionSetupSetupValidator<ShortTermTransactionSetup>
    {
        public ShortTermTransactionSetupValidator()
            : base()
        {            
            // Both comparisons are strict, so only values 1 through 98 pass; 0 and 99 are
            // rejected.
            DefineComparison(x => x.RiskDays).Compare(Relation.GreaterThan, 0).And.Compare(Relation.LessThan, 99);
        }
    }

    public class ShortTermTransactionSetupTreeComparer : TermTransactionSetupTreeComparer<ShortTermTransactionSetup>
    {
        public ShortTermTransactionSetupTreeComparer()
            : base()
        {

        }
    }
}
