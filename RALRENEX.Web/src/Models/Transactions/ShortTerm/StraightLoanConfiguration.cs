/*
 * Binds the straight-loan entity, view model, schedule, schedule model, tax, fee, penalty and
 * file-store types into the generic short-term configuration base. It declares no members, so all
 * of its behaviour comes from that base.
 */
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class StraightLoanConfiguration : ShortTermConfigurationVM<
        StraightLoan, StraightLoanVM, StraightLoanSchedule, StraightLoanScheduleModel, StraightLoanTax,
        StraightLoanFee, StraightLoanPenalty, StraightLoanFileStore>
    {
    }
}
