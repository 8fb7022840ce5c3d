/*
 * Adds a collection rule for NHibernate Validator's loquacious setup that passes when the set of
 * bank account identifier groups is null or has at most one item with Main set.
 */
using NHibernate.Validator.Cfg.Loquacious;
using System.Linq;


namespace BRADEREX.GeneralSetup.BL.Extensions
{
    public static class CustomValidationExtenders
    {

        public static IChainableConstraint<ICollectionConstraints<BankAccountIdentifiersGroup>> HasOneMain(
                                                       this ICollectionConstraints<BankAccountIdentifiersGroup> definition)
        {            
            // Two items with Main set fail the rule, while zero or one pass.
            return definition.Satisfy(s => s == null || s.Count(i => i.Main) <= 1).WithMessage("{validator.hasOneMain}");
        }
    }
}
