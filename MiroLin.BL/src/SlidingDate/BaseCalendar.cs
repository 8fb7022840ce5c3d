using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.SlidingDate
{
    /// <summary>Day a special day applies to: a weekday every week, or (CalendarDay) the single date in Date.</summary>
    public enum CalendarDateDay : byte
    {
        CalendarDay = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 3,
        Wednesday = 4,
        Thursday = 5,
        Friday = 6,
        Saturday = 7,
    }

    public enum CalendarDayType : byte
    {
        WorkingDay = 0,
        BusinessDay = 1,
        Holiday = 2,
    }

    public class BaseSpecialDay
    {
        public virtual CalendarDateDay CalculatedDateDay { get; set; }
        public virtual DateTime? Date { get; set; }
        public virtual CalendarDayType DayType { get; set; }
        public virtual string Description { get; set; }
    }

    /// <summary>Working-day calendar: every day works unless a special day (a date, else its weekday) says otherwise; of the
    /// special days only a BusinessDay counts as working (a WorkingDay is no business day).</summary>
    public class BaseCalendar
    {
        public virtual string Code { get; set; }
        public virtual ICollection<BaseSpecialDay> SpecialDays { get; set; } = new List<BaseSpecialDay>();

        /// <summary>True when the date is a working day of this calendar.</summary>
        public virtual bool CheckForClosestWorkingDay(DateTime date)
        {
            var special = SpecialDays?.FirstOrDefault(s => s.CalculatedDateDay == CalendarDateDay.CalendarDay && s.Date?.Date == date.Date)
                ?? SpecialDays?.FirstOrDefault(s => s.CalculatedDateDay == (CalendarDateDay)((int)date.DayOfWeek + 1));
            return special == null || special.DayType == CalendarDayType.BusinessDay;
        }
    }
}
