/*
 * Binds the shared schedule column configuration to credit line schedules.
 */
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;

namespace RALRENEX.BL.Schedule
{
    public sealed class CreditLineScheduleFieldsConfig : FinLineScheduleFieldsConfig<CreditLineSchedule, CreditLine>
    {
    }
}
