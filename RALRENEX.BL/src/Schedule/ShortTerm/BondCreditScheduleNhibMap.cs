/*
 * Maps bond credit schedule rows through the short-term mapping base, handing it the name
 * "BC_SCHDL".
 */
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.ShortTerm
{
    public class BondCreditScheduleNhibMap : BaseShortTermScheduleNhibMap<BondCreditSchedule, BondCredit>
    {
        private const string _TABLE_NAME = "BC_SCHDL";
        public BondCreditScheduleNhibMap() : base(_TABLE_NAME)
        {
        }
    }
}
