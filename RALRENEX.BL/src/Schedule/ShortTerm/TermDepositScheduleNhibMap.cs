/*
 * Maps term deposit schedule rows through the short-term mapping base, handing it the name
 * "TD_SCHDL".
 */
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.ShortTerm
{
    public class TermDepositScheduleNhibMap : BaseShortTermScheduleNhibMap<TermDepositSchedule, TermDeposit>
    {
        private const string _TABLE_NAME = "TD_SCHDL";
        public TermDepositScheduleNhibMap() : base(_TABLE_NAME)
        {
        }
    }
}
