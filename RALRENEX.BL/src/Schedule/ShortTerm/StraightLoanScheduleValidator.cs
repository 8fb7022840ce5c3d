/*
 * Validator for straight loan schedule rows; it adds no rules to the short-term base validator.
 */
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.ShortTerm
{
    public class StraightLoanScheduleValidator : BaseShortTermScheduleValidator<StraightLoanSchedule, StraightLoan>
    {
    }
}
