/*
 * Maps discount schedule rows through the short-term mapping base, handing it the name "DC_SCHDL".
 */
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.ShortTerm
{
    public class DiscountScheduleNhibMap : BaseShortTermScheduleNhibMap<DiscountSchedule, Discount>
    {
        private const string _TABLE_NAME = "DC_SCHDL";
        public DiscountScheduleNhibMap() : base(_TABLE_NAME)
        {
        }   
    }
}
