/*
 * Adapts the generic short-term transaction controller to discount and bond credit transactions by
 * fixing its eleven type arguments for each kind. Each controller forwards its two lazily created
 * helpers unchanged to the base constructor. Each also supplies two hooks: the payment schedule
 * model comes from the entity's ToScheduleModel conversion, and the predetermined flag is reported
 * as never variable.
 */
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Controllers
{
    public class DiscountController : ShortTermTrnController<Discount, DiscountVM, DiscountIndexModel, DiscountCardModel, DiscountTax, DiscountFee, DiscountPenalty, BL.Schedule.ShortTerm.DiscountSchedule, DiscountScheduleModel, DiscountFileStore, DiscountRights>
    {
        /// <summary>
        /// Lazy defers building each helper until its Value is first read, so constructing the
        /// controller does not create them.
        /// </summary>
        public DiscountController(
            System.Lazy<IEntityWithAttachmentsControllerHelper<Discount, DiscountVM, long, DiscountFileStore>> controllerHelper,
            System.Lazy<ITransactionControllerHelper> transactionControllerHelper
            ) : base(controllerHelper, transactionControllerHelper) { }

        protected override IBasePaymentScheduleModel GetScheduleModel(Discount entity)
        {
            return entity.ToScheduleModel();
        }

        /// <summary>
        /// Returning a constant false makes the answer the same for every discount, whatever the
        /// entity's state.
        /// </summary>
        protected override bool PredeterminedFlagIsVariable()
        {
            return false;
        }
    }

    public class BondCreditController : ShortTermTrnController<BondCredit, BondCreditVM, BondCreditIndexModel, BondCreditCardModel, BondCreditTax, BondCreditFee, BondCreditPenalty, BL.Schedule.ShortTerm.BondCreditSchedule, BondCreditScheduleModel, BondCreditFileStore, BondCreditRights>
    {
        public BondCreditController(
            System.Lazy<IEntityWithAttachmentsControllerHelper<BondCredit, BondCreditVM, long, BondCreditFileStore>> controllerHelper,
            System.Lazy<ITransactionControllerHelper> transactionControllerHelper
            ) : base(controllerHelper, transactionControllerHelper) { }

        /// <summary>
        /// The result is returned through the IBasePaymentScheduleModel interface, so callers see
        /// only that contract and not the concrete model type.
        /// </summary>
        protected override IBasePaymentScheduleModel GetScheduleModel(BondCredit entity)
        {
            return entity.ToScheduleModel();
        }

        /// <summary>
        /// As with discounts, a constant false applies to every bond credit.
        /// </summary>
        protected override bool PredeterminedFlagIsVariable()
        {
            return false;
        }
    }
}
