/*
 * Adds a schedule set to a financial line. The getter passes the backing set, its evented wrapper
 * and the line itself to the master-detail helper, and the setter swaps the backing set through
 * the same pair.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using RALRENEX.BL.Data.FinLines.Schedule;

namespace RALRENEX.BL.Setup;

[NotEntity]
public abstract class BaseFinancialLine<TFinLine, TSchedule> : BaseFinancialLine
    where TFinLine : BaseFinancialLine<TFinLine, TSchedule>
    where TSchedule : FinLineSchedule<TFinLine> {
    private ISet<TSchedule> _schedule;
    private EventedSetWrapper<TSchedule> _wrapedSchedule;

    public virtual ISet<TSchedule> Schedule {
        // The cast to TFinLine depends on the self-referencing constraint, so a subclass that
        // names another type as TFinLine throws InvalidCastException here.
        get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<TSchedule, long, TFinLine>(ref _schedule, ref _wrapedSchedule, (TFinLine)this);
        set => EventedCollectionExtensions.SetContainer(ref _schedule, ref _wrapedSchedule, value, this);
    }

    public virtual bool RecalculateSchedule { get; set; }

}
