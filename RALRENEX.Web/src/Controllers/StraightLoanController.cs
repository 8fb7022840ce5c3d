/*
 * Adapts the generic short-term transaction controller to straight loans by fixing its eleven type
 * arguments. It forwards both lazily created helpers to the base constructor and turns a loan
 * entity into its payment schedule model through ToScheduleModel. It does not override
 * PredeterminedFlagIsVariable, so the base class decides that answer for straight loans.
 */
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Controllers
{
    public class StraightLoanController : ShortTermTrnController<StraightLoan, StraightLoanVM, StraightLoanIndexModel, StraightLoanCardModel, StraightLoanTax, StraightLoanFee, StraightLoanPenalty, BL.Schedule.ShortTerm.StraightLoanSchedule, StraightLoanScheduleModel, StraightLoanFileStore, StraightLoanRights>
    {
        public StraightLoanController(
            System.Lazy<IEntityWithAttachmentsControllerHelper<StraightLoan, StraightLoanVM, long, StraightLoanFileStore>> controllerHelper,
            System.Lazy<ITransactionControllerHelper> transactionControllerHelper
            ) : base(controllerHelper, transactionControllerHelper) { }

        protected override IBasePaymentScheduleModel GetScheduleModel(StraightLoan entity)
        {
            return entity.ToScheduleModel();
        }
    }
}
