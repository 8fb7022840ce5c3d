/*
 * Defines the stored working-day calendar, with its code, description and set of special days, and
 * the day rows themselves. It also holds the NHibernate mappings of both to their tables, an
 * AutoMapper profile that turns them into the BaseCalendar and BaseSpecialDay the date
 * calculations take, and the CRUD rights node for calendars.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.DateAndTime
{
    /// <summary>Working-day calendar with its special days (holidays, business days).</summary>
    [ClassId("3E0C6E5B-2B8C-4F0A-9D8E-6C1A2F3B4D51")]
    [LookupEntity(false)]
    public class Calendar : EntityVersioned<int>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// These are the backing store of SpecialDays; both are passed by ref to the property's
        /// accessors, which set or replace them.
        /// </summary>
        private ISet<SpecialDay> _specialDays;
        private EventedSetWrapper<SpecialDay> _wrappedSpecialDays;

        // Rows added through this set are attached to this calendar as their owner.
        public virtual ISet<SpecialDay> SpecialDays
        {
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<SpecialDay, long, Calendar>(ref _specialDays, ref _wrappedSpecialDays, this); }
            set { EventedCollectionExtensions.SetContainer<SpecialDay, Calendar>(ref _specialDays, ref _wrappedSpecialDays, value, this); }
        }
    }

    public class SpecialDay : CmpPsevdoOwned<long, Calendar>
    {
        public virtual string Description { get; set; }
        public virtual CalendarDateDay CalculatedDateDay { get; set; }
        public virtual DateTime? Date { get; set; }
        public virtual CalendarDayType DayType { get; set; }
    }

    public class CalendarNhibMap : ClassMapping<Calendar>
    {
        public CalendarNhibMap()
        {
            MappingConvention.TableName(this, "CALENDAR");
            // The days are mapped inverse, so each day's own owner reference writes the link.
            // Cascade all with delete-orphans saves and deletes the days with their calendar, and
            // it deletes a day once it is taken out of the set.
            Set(t => t.SpecialDays, c => { c.Cascade(Cascade.All | Cascade.DeleteOrphans); c.Inverse(true); }, _ => { });
        }
    }

    public class SpecialDayNhibMap : ClassMapping<SpecialDay>
    {
        public SpecialDayNhibMap() { MappingConvention.TableName(this, "CALSPECDAY"); }
    }

    /// <summary>Maps the stored calendar to the working-day calendar the date calculations use.</summary>
    public class CalendarProfile : AutoMapper.Profile
    {
        public CalendarProfile()
        {
            CreateMap<SpecialDay, BaseSpecialDay>();
            CreateMap<Calendar, BaseCalendar>();
        }
    }

    [ClassId("8A41D6C2-5E73-4B9F-A0C4-1F2E3D4C5B61")]
    public class CalendarRights : CrudRights<Calendar>
    {
        /// <summary>
        /// The rights node's name is the localized calendar text.
        /// </summary>
        public override string NodeName => SR.Calendar;
    }
}
