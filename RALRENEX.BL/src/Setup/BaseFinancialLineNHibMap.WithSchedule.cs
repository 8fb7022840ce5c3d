/*
 * Maps a financial line that carries a schedule as an NHibernate joined subclass, with its
 * schedule rows held in a separate table. A subclass passes only the base table name, and the
 * constructor derives the rest of the mapping from it.
 */
using NHibernate.Mapping.ByCode.Conformist;
using System.Collections.Generic;
using RALRENEX.BL.Data.FinLines.Schedule;
using MiroLin.BL;

namespace RALRENEX.BL.Setup
{
    public abstract class BaseFinancialLineNHibMap<TFinLine, TSchedule> : JoinedSubclassMapping<TFinLine>
        where TFinLine : BaseFinancialLine<TFinLine, TSchedule>
        where TSchedule : FinLineSchedule<TFinLine>
    {
        protected BaseFinancialLineNHibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // The schedule table name is the line's table name plus "_SCHDL", so "LOAN" gives
            // "LOAN_SCHDL".
            MappingConvention.TableName<TFinLine, ISet<TSchedule>>(this, x => x.Schedule, tableName + "_SCHDL");

            Set(x => x.Schedule,
                prop =>
                {
                    // Inverse leaves the schedule side to write the link, and the cascade saves,
                    // updates and deletes schedule rows with the line, deleting any row dropped
                    // from the set.
                    prop.Inverse(true);
                    prop.Cascade(NHibernate.Mapping.ByCode.CascadeExtensions.Include(NHibernate.Mapping.ByCode.Cascade.All, NHibernate.Mapping.ByCode.Cascade.DeleteOrphans));
                });

            // RecalculateSchedule lives only in memory and gets no column.
            MappingConvention.NotMapped<TFinLine, bool>(this, x => x.RecalculateSchedule);
        }
    }
}
