using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL
{
    /// <summary>The time zones to pick from (those whose name holds search, when given) and the server's own.</summary>
    public static class TimeZonesHelper
    {
        public static IReadOnlyList<TimeZoneInfo> GetTimeZones(string search = null) =>
            TimeZoneInfo.GetSystemTimeZones().Where(tz => string.IsNullOrEmpty(search) || tz.DisplayName.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0).ToList();

        public static TimeZoneInfo GetCurrentTimeZone() => TimeZoneInfo.Local;
    }
}
