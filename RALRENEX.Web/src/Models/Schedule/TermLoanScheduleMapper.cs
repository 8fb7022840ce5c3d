/*
 * Binds the generic term transaction schedule mapper to the term loan types, adding no members.
 */
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;

namespace RALRENEX.Web.Models.Schedule
{
    public class TermLoanScheduleMapper: TermTrnScheduleMapper<TermLoanSchedule, TermLoan,
        TermLoanSetup, TermLoanPayment>
    {
    }
}
