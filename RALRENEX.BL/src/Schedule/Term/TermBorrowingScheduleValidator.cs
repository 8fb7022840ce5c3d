/*
 * Validator for term borrowing schedule rows; it adds no rules to the long-term base validator.
 */
using RALRENEX.BL.Data.Transactions.Term.Financing;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.Term
{
    public class TermBorrowingScheduleValidator : BaseLongTermTrnScheduleValidator<TermBorrowingSchedule, TermBorrowing>
    {
    }
}
