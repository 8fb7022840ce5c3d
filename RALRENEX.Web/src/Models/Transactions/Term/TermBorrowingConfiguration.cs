/*
 * Binds the long-term configuration base to the term borrowing entity, view model, schedule, tax,
 * fee, penalty, setup, payment, grid model and file store types, and adds no members of its own.
 */
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public class TermBorrowingConfiguration : LongTermConfigurationVM<
        TermBorrowing,
        TermBorrowingVM,
        TermBorrowingSchedule,
        TermBorrowingTax,
        TermBorrowingFee,
        TermBorrowingPenalty,
        TermBorrowingSetup,
        TermBorrowingPayment,
        TermBorrowingScheduleModel,
        TermBorrowingPaymentModel,
        TermBorrowingFileStore>
    {
        
    }
}
