/*
 * Declares nine read-only controllers, each with the hidden task category and AllRights. Their
 * constructors only hand a lazily resolved grid helper to the read-only base, so grid and card
 * behaviour comes entirely from that base and the type arguments. The party and account
 * controllers use the general setup view model configurators for their cards. The seven schedule
 * controllers use the default card model of their own entity. Party rows are keyed by int and
 * every other type by long, and each helper's key type has to match its controller's.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.Web.Models.Accounts;
using RALRENEX.Web.Models.CounterParties;
using RALRENEX.Web.Models.Portlets;
using RALRENEX.Web.Models.Schedule;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace RALRENEX.Web.Controllers
{
	/// <summary>
	/// Read-only party view keyed by int, whose card is configured by the general setup party view
	/// model configurator.
	/// </summary>
	[ControllerTaskCategory(typeof(HiddenCategory))]
	public class PartyBase2DIController : BaseReadOnlyWithExtentionsController<PartyBase2DI, int, PartyBase2DIIndexModel,
		ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.PartyBase.PartyBaseViewModelConfigurator>, AllRights>
	{
		/// <summary>
		/// The helper's entity and key types must be PartyBase2DI and int to match the base.
		/// </summary>
		public PartyBase2DIController(System.Lazy<IBaseGridControllerHelper<PartyBase2DI, int>> gridControllerHelper) : base(
			gridControllerHelper)
		{
		}
	}

	/// <summary>
	/// Read-only account view keyed by long, whose card is configured by the general setup account
	/// view model configurator.
	/// </summary>
	[ControllerTaskCategory(typeof(HiddenCategory))]
	public class AccountBase2DIController : BaseReadOnlyWithExtentionsController<AccountBase2DI, long, AccountBase2DIIndexModel,
		ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Account.AccountBaseViewModelConfigurator>, AllRights>
	{
		public AccountBase2DIController(System.Lazy<IBaseGridControllerHelper<AccountBase2DI, long>> gridControllerHelper) : base(gridControllerHelper)
		{
		}
	}

    /// <summary>
    /// This controller and the six schedule controllers below differ only in entity and index
    /// model, and each card is the DefaultCardModel of its own entity.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class StraightLoanScheduleController : BaseReadOnlyWithExtentionsController<StraightLoanSchedule, long, StraightLoanScheduleIndexModel, DefaultCardModel<StraightLoanSchedule, long>, AllRights>
    {
        public StraightLoanScheduleController(System.Lazy<IBaseGridControllerHelper<StraightLoanSchedule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }

	/// <summary>
	/// Discount schedules, keyed by long like the other schedules, with their own index model.
	/// </summary>
	[ControllerTaskCategory(typeof(HiddenCategory))]
    public class DiscountScheduleController : BaseReadOnlyWithExtentionsController<DiscountSchedule, long, DiscountScheduleIndexModel, DefaultCardModel<DiscountSchedule, long>, AllRights>
    {
        public DiscountScheduleController(System.Lazy<IBaseGridControllerHelper<DiscountSchedule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }

    /// <summary>
    /// Bond credit schedules, keyed by long, with their own index model.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class BondCreditScheduleController : BaseReadOnlyWithExtentionsController<BondCreditSchedule, long, BondCreditScheduleIndexModel, DefaultCardModel<BondCreditSchedule, long>, AllRights>
    {
        public BondCreditScheduleController(System.Lazy<IBaseGridControllerHelper<BondCreditSchedule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }

    /// <summary>
    /// Term deposit schedules from the term schedule namespace, keyed by long.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class TermDepositScheduleController : BaseReadOnlyWithExtentionsController<TermDepositSchedule, long, TermDepositScheduleIndexModel, DefaultCardModel<TermDepositSchedule, long>, AllRights>
    {
        public TermDepositScheduleController(System.Lazy<IBaseGridControllerHelper<TermDepositSchedule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }

    /// <summary>
    /// Term borrowing schedules, keyed by long, with their own index model.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class TermBorrowingScheduleController : BaseReadOnlyWithExtentionsController<TermBorrowingSchedule, long, TermBorrowingScheduleIndexModel, DefaultCardModel<TermBorrowingSchedule, long>, AllRights>
    {
        public TermBorrowingScheduleController(System.Lazy<IBaseGridControllerHelper<TermBorrowingSchedule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }

    /// <summary>
    /// Term loan schedules, keyed by long, with their own index model.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class TermLoanScheduleController : BaseReadOnlyWithExtentionsController<TermLoanSchedule, long, TermLoanScheduleIndexModel, DefaultCardModel<TermLoanSchedule, long>, AllRights>
    {
        public TermLoanScheduleController(System.Lazy<IBaseGridControllerHelper<TermLoanSchedule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }

    /// <summary>
    /// Movable leasing schedules, keyed by long, with their own index model and default card.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class MovableLeasingScheduleController : BaseReadOnlyWithExtentionsController<MovableLeasingSchedule, long, MovableLeasingScheduleIndexModel, DefaultCardModel<MovableLeasingSchedule, long>, AllRights>
    {
        public MovableLeasingScheduleController(System.Lazy<IBaseGridControllerHelper<MovableLeasingSchedule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }
}
