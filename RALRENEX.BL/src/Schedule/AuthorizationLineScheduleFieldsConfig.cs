/*
 * Binds the shared schedule column configuration to authorization line schedules.
 */
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;

namespace RALRENEX.BL.Schedule
{
    public sealed class AuthorizationLineScheduleFieldsConfig : FinLineScheduleFieldsConfig<AuthorizationLineSchedule, AuthorizationLine>
    {
    }
}
