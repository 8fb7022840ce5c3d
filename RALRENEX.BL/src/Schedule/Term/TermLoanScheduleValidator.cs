/*
 * Validator for term loan schedule rows; it adds no rules to the long-term base validator.
 */
using RALRENEX.BL.Data.Transactions.Term.Investment;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.Term
{
    public class TermLoanScheduleValidator : BaseLongTermTrnScheduleValidator<TermLoanSchedule, TermLoan>
    {
    }
}
