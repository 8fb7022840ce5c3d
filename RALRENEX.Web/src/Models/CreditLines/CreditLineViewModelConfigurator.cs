/*
 * Binds the generic financial line view model configurator to the credit line entity, view model,
 * schedule and detail types.
 */
using RALRENEX.BL.Setup;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.BL.Data.FinLines.Schedule;

namespace RALRENEX.Web.Models.CreditLines
{
    public class CreditLineViewModelConfigurator : BaseFinLineViewModelConfigurator<CreditLineVM, CreditLine, CreditLineSchedule, CreditLineScheduleModel, CreditLineDetailVM>
    {
    }
}
