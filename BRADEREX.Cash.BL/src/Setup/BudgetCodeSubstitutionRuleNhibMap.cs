using NHibernate.Mapping.ByCode.Conformist;

using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Stocke le mapping des règles de substitution d'un code de budget.
    /// </summary>
    public class BudgetCodeSubstitutionRuleNhibMap : ClassMapping<BudgetCodeSubstitutionRule>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetCodeSubstitutionRuleNhibMap"/> class.
        /// </summary>
        public BudgetCodeSubstitutionRuleNhibMap()
        {
            MappingConvention.TableName(this, "BCSBR");
            // The field path is kept out of the tree view; the calculated column shows its
            // readable part instead.
            this.ExcludeFromTreeAlways(x => x.CashFlowField);
            // Rules are cached read-write, so their changes go through NHibernate rather than
            // direct table updates.
            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}
