/*
 * Schedule row entity for movable leasing, listed in the module's main data category. It derives
 * from the payment schedule base directly, not from the short-term base. Each row adds its net
 * rent, RentIT and guaranty payment amounts.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using RALRENEX.BL.Modularity;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [ClassId("1E70EB0E-0D9B-4F95-8491-196EC57B8E96")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 70)]
    public class MovableLeasingSchedule : PaymentScheduleBase<MovableLeasingSchedule, MovableLeasing>
    {
        public virtual decimal NetRent { get; set; }

        public virtual decimal RentIT { get; set; }

        public virtual decimal GuarantyPayment { get; set; }
    }
}
