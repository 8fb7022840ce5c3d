/*
 * Declares grid index models and predefined filters for short-term discount, bond credit and
 * straight loan transactions. The two index models bind an entity's view model, schedule, tax,
 * fee, penalty and field-config types to the shared short-term index base. Each passes on the path
 * suffix and context filters with a constant true. Each filter class ties an entity type, plus its
 * schedule type for outstanding flows, to a generic base and tags it with a FilterApplicability
 * id. The ids "1" and "2" repeat for all three entity types.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;
using ALRIMEX.Web.Main.Controllers;
using System.Linq.Expressions;
using Kendo.Mvc.UI;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class DiscountIndexModel : ShortTermTrnIndexModel<Discount, DiscountVM, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty, DiscountFieldsConfig>
    {
        /// <summary>
        /// Passes true as the base's third argument, the same constant BondCreditIndexModel uses.
        /// </summary>
        public DiscountIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters, true)
        {

        }
    }

    public class BondCreditIndexModel : ShortTermTrnIndexModel<BondCredit, BondCreditVM, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty, BondCreditFieldsConfig>
    {
        public BondCreditIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters, true)
        {

        }
    }

    /// <summary>
    /// Id "1" also tags the discount and straight loan today filters. Here it is paired with the
    /// BondCredit entity type.
    /// </summary>
    [FilterApplicability(Id = "1")]
    public class BondCreditPredefinedFilterToday : DITrnPredefinedFilterToday<BondCredit>
    {
        public BondCreditPredefinedFilterToday(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    [FilterApplicability(Id = "2")]
    public class FilterBondCreditOutstandingFlows : DITrnPredefinedFilterOutstandingFlows<BondCredit, BondCreditSchedule>
    {
        /// <summary>
        /// The outstanding-flows base takes the schedule type as well and gets a constant true
        /// second argument, as the discount and straight loan versions do.
        /// </summary>
        public FilterBondCreditOutstandingFlows(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }

    [FilterApplicability(Id = "1")]
    public class DiscountPredefinedFilterToday : DITrnPredefinedFilterToday<Discount>
    {
        public DiscountPredefinedFilterToday(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    [FilterApplicability(Id = "2")]
    public class FilterDiscountOutstandingFlows : DITrnPredefinedFilterOutstandingFlows<Discount, DiscountSchedule>
    {
        public FilterDiscountOutstandingFlows(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }

    [FilterApplicability(Id = "1")]
    public class StraightLoanPredefinedFilterToday : DITrnPredefinedFilterToday<StraightLoan>
    {
        public StraightLoanPredefinedFilterToday(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    [FilterApplicability(Id = "2")]
    public class FilterStraightLoanOutstandingFlows : DITrnPredefinedFilterOutstandingFlows<StraightLoan, StraightLoanSchedule>
    {
        public FilterStraightLoanOutstandingFlows(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }
}
