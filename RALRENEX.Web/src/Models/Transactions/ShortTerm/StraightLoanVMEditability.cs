/*
 * Binds the same eight straight-loan types as the configuration class into the generic short-term
 * editability base. It adds no members, so every editability rule comes from that base.
 */
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class StraightLoanVMEditability : ShortTermVMEditability<
        StraightLoan, StraightLoanVM, StraightLoanSchedule, StraightLoanScheduleModel, StraightLoanTax,
        StraightLoanFee, StraightLoanPenalty, StraightLoanFileStore>
    {
    }
}
