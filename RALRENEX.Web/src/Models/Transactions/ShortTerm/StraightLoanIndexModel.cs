/*
 * Provides the index (list) model for straight loans by closing the generic short-term index base
 * over the straight-loan entity, view model, schedule, tax, fee, penalty and field-configuration
 * types.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class StraightLoanIndexModel : ShortTermTrnIndexModel<
        StraightLoan, StraightLoanVM, StraightLoanSchedule, StraightLoanTax, StraightLoanFee,
        StraightLoanPenalty, StraightLoanFieldsConfig>
    {
        /// <summary>
        /// Forwards the path suffix and the context filters unchanged and fixes isDebit to true,
        /// while the term-deposit index passes false.
        /// </summary>
        public StraightLoanIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters, isDebit: true)
        {
        }
    }
}
