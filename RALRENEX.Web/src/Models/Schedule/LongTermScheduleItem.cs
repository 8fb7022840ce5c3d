/*
 * Extends the base payment schedule item with virtual decimal Annuity and AmortizationRate values.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tools;

namespace RALRENEX.Web.Models.Schedule
{
    public class LongTermScheduleItem: BasePaymentScheduleItem
    {
        public virtual decimal Annuity { get; set; }
        public virtual decimal AmortizationRate { get; set; }
    }
}
