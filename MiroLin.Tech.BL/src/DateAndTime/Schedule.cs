/*
 * Defines the stored schedule with its code, description, notes, its default activation flag and
 * its set of date conditions. Each condition has a title, a sliding-date formula, a date period, a
 * time period and its own activation flag. The file also holds the NHibernate mappings of the
 * schedule and its conditions to their tables and the CRUD rights node for schedules.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.DateAndTime
{
    /// <summary>A schedule: the dates (by sliding-date formula, within a date and time period) its conditions give.</summary>
    [ClassId("6FD13532-BDD9-4572-A636-48AF912F7934")]
    public class Schedule : EntityVersioned<int>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual bool IsActivatedByDefault { get; set; }
        private ISet<ScheduleDateCondition> _dateConditions;
        private EventedSetWrapper<ScheduleDateCondition> _wrappedDateConditions;

        // Rows added through this set are attached to this schedule as their owner.
        public virtual ISet<ScheduleDateCondition> DateConditions
        {
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<ScheduleDateCondition, long, Schedule>(ref _dateConditions, ref _wrappedDateConditions, this); }
            set { EventedCollectionExtensions.SetContainer<ScheduleDateCondition, Schedule>(ref _dateConditions, ref _wrappedDateConditions, value, this); }
        }
    }

    public class ScheduleDateCondition : CmpPsevdoOwned<long, Schedule>
    {
        public virtual string Title { get; set; }
        public virtual string Description { get; set; }
        public virtual string Formula { get; set; }
        /// <summary>
        /// Both periods start as new, empty components, so a new condition never holds a null
        /// period; a bound that is not set is a null From or To inside it.
        /// </summary>
        public virtual DatePeriod DatePeriod { get; set; } = new DatePeriod();
        public virtual TimePeriod TimePeriod { get; set; } = new TimePeriod();
        public virtual bool IsActivated { get; set; }
    }

    public class DatePeriod : Cmp
    {
        /// <summary>
        /// Either bound may stay null, so a period can be left open at its start, at its end, or at
        /// both.
        /// </summary>
        public virtual DateTime? FromDate { get; set; }
        public virtual DateTime? ToDate { get; set; }
    }

    public class TimePeriod : Cmp
    {
        public virtual DateTime? FromTime { get; set; }
        public virtual DateTime? ToTime { get; set; }
    }

    public class ScheduleNhibMap : ClassMapping<Schedule>
    {
        public ScheduleNhibMap()
        {
            MappingConvention.TableName(this, "SCHEDULE");
            // As with the calendar's days, the conditions are mapped inverse, so the condition's
            // owner reference holds the link. They are saved and deleted with their schedule, and
            // a condition taken out of the set is deleted.
            Set(t => t.DateConditions, c => { c.Cascade(Cascade.All | Cascade.DeleteOrphans); c.Inverse(true); }, _ => { });
        }
    }

    public class ScheduleDateConditionNhibMap : ClassMapping<ScheduleDateCondition>
    {
        public ScheduleDateConditionNhibMap() { MappingConvention.TableName(this, "SCHEDDATECOND"); }
    }

    [ClassId("4CD1BD28-2EF5-4404-937E-3FBF6E258DAA")]
    public class ScheduleRights : CrudRights<Schedule>
    {
        /// <summary>
        /// The rights node's name is the localized schedule text.
        /// </summary>
        public override string NodeName => SR.CoTSchedule;
    }
}
