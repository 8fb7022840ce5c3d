/*
 * Maps movable leasing schedule rows by handing the name "ML_SCHDL" to the payment schedule base
 * mapping.
 */
using RALRENEX.BL.Data.Transactions;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule
{
    public class MovableLeasingScheduleNhibMap : PaymentScheduleBaseNhibMap<MovableLeasingSchedule, MovableLeasing>
    {
        private const string _TABLE_NAME = "ML_SCHDL";
        public MovableLeasingScheduleNhibMap() : base(_TABLE_NAME)
        {
        }
    }
}
