namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Date parts a rule may extract with DATEPART.</summary>
    public enum DatePartOption : byte { Year, Quarter, Month, DayOfYear, Day, Week, Weekday }

    /// <summary>Date parts a rule may count with DATEDIFF.</summary>
    public enum DateDiffPartOption : byte { Year, Quarter, Month, Week, Day }

    /// <summary>Date styles of CONVERT; the value is the SQL style number.</summary>
    public enum DateFormat : byte { MonthDayYear = 101, DayMonthYear = 103, DayMonthYearDots = 104, YearMonthDay = 112, Odbc = 120 }
}
