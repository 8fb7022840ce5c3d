/*
 * Maps term loan schedule rows with the name "TL_SCHDL" through the long-term base, which also
 * maps the amortization rate with scale 6.
 */
using RALRENEX.BL.Data.Transactions.Term.Investment;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.Term
{
    public class TermLoanScheduleNhibMap : BaseLongTermTrnScheduleNhibMap<TermLoanSchedule, TermLoan>
    {
        private const string _TABLE_NAME = "TL_SCHDL";
        public TermLoanScheduleNhibMap() : base(_TABLE_NAME)
        {
        }
    }
}
