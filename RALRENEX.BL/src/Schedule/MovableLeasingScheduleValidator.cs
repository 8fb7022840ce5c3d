/*
 * Validator for movable leasing schedule rows; it adds no rules to the payment schedule base.
 */
using RALRENEX.BL.Data.Transactions;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL;

namespace RALRENEX.BL.Schedule
{
    public class MovableLeasingScheduleValidator : PaymentScheduleBaseValidator<MovableLeasingSchedule, MovableLeasing>
    {
    }
}
