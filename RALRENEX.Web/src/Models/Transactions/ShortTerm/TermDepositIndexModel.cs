/*
 * Provides the index model for term deposits by closing the generic short-term index base over the
 * term-deposit types. The constructor forwards the path suffix and filters and passes false as the
 * third argument, which the straight-loan index passes as isDebit: true.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class TermDepositIndexModel : ShortTermTrnIndexModel<
        TermDeposit, TermDepositVM, TermDepositSchedule, TermDepositTax, TermDepositFee, 
        TermDepositPenalty, TermDepositFieldsConfig>
    {
        public TermDepositIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters, false)
        {
        }
    }
}
