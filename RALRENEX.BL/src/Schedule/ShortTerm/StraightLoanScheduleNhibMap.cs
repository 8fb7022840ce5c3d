/*
 * Maps straight loan schedule rows through the short-term mapping base, handing it the name
 * "SL_SCHDL".
 */
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.ShortTerm
{
    public class StraightLoanScheduleNhibMap : BaseShortTermScheduleNhibMap<StraightLoanSchedule, StraightLoan>
    {
        private const string _TABLE_NAME = "SL_SCHDL";
        public StraightLoanScheduleNhibMap() : base(_TABLE_NAME)
        {
        }
    }
}
