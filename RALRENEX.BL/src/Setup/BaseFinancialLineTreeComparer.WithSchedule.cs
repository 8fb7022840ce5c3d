/*
 * Extends the financial line tree comparer so that a line's schedule and its recalculation flag
 * also join the compared property group.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL.EntityTree;
using RALRENEX.BL.Data.FinLines.Schedule;

namespace RALRENEX.BL.Setup
{
    public abstract class BaseFinancialLineTreeComparer<TEnt, TSchedule> : BaseFinancialLineTreeComparer<TEnt> where TEnt : BaseFinancialLine<TEnt, TSchedule>
        where TSchedule : FinLineSchedule<TEnt>
    {
        protected override void AddPropsToCfGrp(EntityTreeSortGroup<TEnt> cfInfoGrp)
        {
            // Throws on a null group before any property is added.
            if (cfInfoGrp == null) throw new ArgumentNullException("cfInfoGrp");

            cfInfoGrp.AddProperty(e => e.Schedule);
            cfInfoGrp.AddProperty(e => e.RecalculateSchedule);
            base.AddPropsToCfGrp(cfInfoGrp);
        }
    }
}
