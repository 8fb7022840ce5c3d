using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.Web.Models.Transactions.Term
{
    #region StraightLoanDashboardView

    /// <summary>
    /// This kind of view will be available for ShortTerm Dashboard view
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class StraightLoanPredefinedDashboardView : PredefinedViewForDashboardGrid<StraightLoan, StraightLoanSchedule>
    {
        /// <summary>
        /// The false flag here must match the one StraightLoanPredefinedWithLineInfoView passes, so
        /// both views of a straight loan classify the deal the same way.
        /// </summary>
        public StraightLoanPredefinedDashboardView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }

    #endregion

    #region TermDepositDashboardView

    /// <summary>
    /// This kind of view will be available for ShortTerm Dashboard view
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class TermDepositPredefinedDashboardView : PredefinedViewForDashboardGrid<TermDeposit, TermDepositSchedule>

    {
        /// <summary>
        /// TermDeposit is one of the few types passing true. Keep it aligned with
        /// TermDepositPredefinedWithLineInfoView, which also passes true as its isDebit argument.
        /// </summary>
        public TermDepositPredefinedDashboardView(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }

    #endregion

    #region DiscountDashboardView

    /// <summary>
    /// This kind of view will be available for ShortTerm Dashboard view
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class DiscountPredefinedDashboardView : PredefinedViewForDashboardGrid<Discount, DiscountSchedule>

    {
        /// <summary>
        /// Discount passes false, the same as DiscountPredefinedWithLineInfoView. Changing one
        /// without the other makes the dashboard and line views disagree.
        /// </summary>
        public DiscountPredefinedDashboardView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }

    #endregion

    #region BondCreditDashboardView

    /// <summary>
    /// This kind of view will be available for ShortTerm Dashboard view
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class BondCreditPredefinedDashboardView : PredefinedViewForDashboardGrid<BondCredit, BondCreditSchedule>

    {
        /// <summary>
        /// BondCredit has no line-info view, so this false flag is the only place its
        /// classification is set in these views.
        /// </summary>
        public BondCreditPredefinedDashboardView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }

    #endregion

    #region TermBorrowingDashboardView

    /// <summary>
    /// This kind of view will be available for Term Dashboard view
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class TermBorrowingPredefinedDashboardView : PredefinedViewForDashboardGrid<TermBorrowing, TermBorrowingSchedule>

    {
        /// <summary>
        /// TermBorrowing passes false while TermLoan passes true. Keep the two opposite if either
        /// is changed.
        /// </summary>
        public TermBorrowingPredefinedDashboardView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }

    #endregion

    #region TermLoanDashboardView

    /// <summary>
    /// This kind of view will be available for Term Dashboard view
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class TermLoanPredefinedDashboardView : PredefinedViewForDashboardGrid<TermLoan, TermLoanSchedule>

    {
        /// <summary>
        /// TermLoan passes true, the opposite of TermBorrowing.
        /// </summary>
        public TermLoanPredefinedDashboardView(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }

    #endregion
    
    #region MovableLeasingDashboardView

    /// <summary>
    /// This kind of view will be available for Term Dashboard view
    /// </summary>
    [ViewApplicability(Id = "3")]
    public class MovableLeasingPredefinedDashboardView : PredefinedViewForDashboardGrid<BL.Data.Transactions.MovableLeasing, MovableLeasingSchedule>

    {
        /// <summary>
        /// The entity type is written with its namespace prefix so it resolves to the
        /// BL.Data.Transactions type.
        /// </summary>
        public MovableLeasingPredefinedDashboardView(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }

    #endregion
}
