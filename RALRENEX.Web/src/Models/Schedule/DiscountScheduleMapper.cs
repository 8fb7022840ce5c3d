/*
 * Maps discount schedules to and from their Discount parent through the generic short-term mapper,
 * adding nothing of its own.
 */
using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using ALRIMEX.Web.Main.Controllers.ExtentionController;

namespace RALRENEX.Web.Models.Schedule
{
    public class DiscountScheduleMapper : ShortTermScheduleMapper<DiscountSchedule, Discount>
    {
    }
}
