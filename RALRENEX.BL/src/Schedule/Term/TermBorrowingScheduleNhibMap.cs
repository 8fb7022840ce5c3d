/*
 * Maps term borrowing schedule rows with the name "TB_SCHDL" through the long-term base, which
 * also maps the amortization rate with scale 6.
 */
using RALRENEX.BL.Data.Transactions.Term.Financing;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule.Term
{
    public class TermBorrowingScheduleNhibMap : BaseLongTermTrnScheduleNhibMap<TermBorrowingSchedule, TermBorrowing>
    {
        private const string _TABLE_NAME = "TB_SCHDL";
        public TermBorrowingScheduleNhibMap() : base(_TABLE_NAME)
        {
        }
    }
}
