/*
 * Supplies "now" values and converts between UTC and the user's time. UtcNow corrects the local
 * clock by its drift from the database server, resynced lazily and reset to zero drift on any
 * failure. The user's offset is kept in MVC session storage under one key, or else read per call
 * from the ClientTimeZone cookie. SetUserDateTime and ResetUserDateTime write that stored offset,
 * and the conversion methods read it. A MinValue offset, a None source or the ShowAsUTC setting
 * makes the conversions return values unchanged.
 */
using System;

using Microsoft.AspNetCore.Http;
using NHibernate.Linq;

using MiroLin.BL.WindsorTools;



namespace MiroLin.BL.Localization
{
    public static class DateTimeHelper
    {
        const string TIME_SHIFTS_DATA = "TIME_SHIFTS_DATA";

        public static DateTime UtcToday => UtcNow.Date;

        public static DateTime CurrentUserToday => CurrentUserNow.Date;

        public static DateTime Now => DateTime.Now;

        /// <summary>
        /// Local time of the last sync attempt; MinValue forces a sync on the next read.
        /// </summary>
        static DateTime _lastLocalShiftsUpdate = DateTime.MinValue;
        /// <summary>
        /// How far the local UTC clock runs ahead of the database clock; subtracted from every
        /// UtcNow result.
        /// </summary>
        static TimeSpan _localErrorOffset = TimeSpan.Zero;
        static DateTime _lastFail = DateTime.MinValue;

        public static DateTime UtcNow
        {
            get
            {
                // Resyncs at most every ten minutes. _lastFail starts at MinValue and is set to
                // the current UTC time on failure, after which the next attempt waits at least
                // one second.
                if (_lastLocalShiftsUpdate < DateTime.Now - TimeSpan.FromMinutes(10) && (DateTime.UtcNow - _lastFail) > TimeSpan.FromSeconds(1))
                {
                    var success = false;
                    try
                    {
                        ISessionHelper session = RepositoryHelper.GetSession();
                        // A failed query would abort the caller's transaction on PostgreSQL, so the
                        // clock is read only outside a transaction; a call inside one waits for that.
                        success = session.IsInTransaction;
                        if (session.IsActive && !success)
                        {
                            // Stamped before querying, so a slow or failing query does not trigger
                            // further attempts until the finally block clears it.
                            _lastLocalShiftsUpdate = DateTime.Now;
                            var query = session.CreateSQLQuery("select GETUTCDATE();");
                            var lastTime = DateTime.MinValue;
                            var now = query.List();
                            if (now.Count > 0)
                                lastTime = (DateTime)now[0];
                            // The query runs twice, and half the gap between the two server
                            // readings estimates one-way latency. Example: reads of 12:00:00.000
                            // and 12:00:00.040 give 20 ms; with local UtcNow at 12:00:05.050 the
                            // error is 5.050 s − 0.020 s = 5.030 s.
                            now = query.List();
                            if (now.Count > 0)
                            {
                                var time = (DateTime)now[0];
                                var offset = (time - lastTime).TotalMilliseconds / 2;
                                _localErrorOffset = (DateTime.UtcNow - time);
                                _localErrorOffset = _localErrorOffset.Subtract(TimeSpan.FromMilliseconds(offset));
                            }

                            // Success also covers an inactive session, which leaves the previous
                            // offset in place until the next ten-minute window.
                            success = true;
                        }
                    }
                    catch (Exception)
                    {
                        success = false;
                    }
                    finally
                    {
                        if (!success)
                        {
                            _lastFail = DateTime.UtcNow;
                            _lastLocalShiftsUpdate = DateTime.MinValue;
                            _localErrorOffset = TimeSpan.FromSeconds(0);
                        }
                    }

                }

                // With no successful sync the offset is zero, so this is just the machine's UTC
                // time, tagged as Kind Local.
                return DateTime.SpecifyKind(DateTime.UtcNow, DateTimeKind.Local) - _localErrorOffset;
            }
        }

        public static DateTime CurrentUserNow
        {
            get
            {
                var store = TimeShiftsStore;
                // MinValue marks "no offset known". Example: an offset of +180 minutes gives
                // UtcNow plus three hours.
                if (store.CurrentUserTimeZoneOffset == TimeSpan.MinValue || ShowUserTimeAsUTC)
                    return UtcNow;
                return UtcNow + store.CurrentUserTimeZoneOffset;
            }
        }

        public static long UserDiffWithUTCms
        {
            get
            {
                var store = TimeShiftsStore;
                // Unlike CurrentUserNow, this ignores ShowUserTimeAsUTC. Example: +180 minutes
                // gives 10,800,000.
                if (store.CurrentUserTimeZoneOffset == TimeSpan.MinValue)
                    return 0;
                return (long)store.CurrentUserTimeZoneOffset.TotalMilliseconds;
            }
        }

        /// <summary>
        /// True while the offset is only from the cookie or absent, meaning the client has not yet
        /// reported it directly.
        /// </summary>
        public static bool UserTimeReportNeeded => TimeShiftsStore.Source != UserTimeShiftData.UserTimeShiftDataSource.Report;

        public static void ResetUserDateTime()
        {
            // Stores the MinValue sentinel rather than clearing the entry, so the cookie fallback
            // is not used afterwards while session storage exists.
            TimeShiftsStore = new UserTimeShiftData(TimeSpan.MinValue, UserTimeShiftData.UserTimeShiftDataSource.None);
        }

        public static void SetUserDateTime(DateTime now, int clientTimeZone)
        {
            // clientTimeZone is in minutes and is added to UTC to obtain user time.
            TimeShiftsStore = new UserTimeShiftData(TimeSpan.FromMinutes(clientTimeZone), UserTimeShiftData.UserTimeShiftDataSource.Report);
        }

        public static DateTime FromUTCToUserDateTime(this DateTime dateTime)
        {
            var store = TimeShiftsStore;
            // Values at exactly midnight are treated as date-only and left alone. Example: 10:30
            // with +120 minutes becomes 12:30, while 00:00 stays 00:00.
            if (store.CurrentUserTimeZoneOffset == TimeSpan.MinValue || store.Source == UserTimeShiftData.UserTimeShiftDataSource.None || dateTime == DateTime.MinValue
                || dateTime.TimeOfDay == TimeSpan.Zero || ShowUserTimeAsUTC)
                return dateTime;
            return dateTime + store.CurrentUserTimeZoneOffset;
        }

        public static DateTime FromUserToUTCDateTime(this DateTime dateTime, bool applyForZeroTime = false)
        {
            var store = TimeShiftsStore;
            // applyForZeroTime lets midnight values be shifted too, for callers whose 00:00 is a
            // real time.
            if (store.CurrentUserTimeZoneOffset == TimeSpan.MinValue || store.Source == UserTimeShiftData.UserTimeShiftDataSource.None || dateTime == DateTime.MinValue
                || (dateTime.TimeOfDay == TimeSpan.Zero && !applyForZeroTime) || ShowUserTimeAsUTC)
                return dateTime;
            return dateTime - store.CurrentUserTimeZoneOffset;
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 in the value's own Kind, with any fraction truncated by
        /// the cast. Example: 00:00:01.5 on that day gives 1500.
        /// </summary>
        public static long FromDateTimeToUnixTicks(this DateTime dateTime) => (long)dateTime.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, dateTime.Kind)).TotalMilliseconds;

        public static bool ShowUserTimeAsUTC => IocContainer.HasImplementationFor(typeof(IUserDateTimeLocalUTCSetting)) && IocContainer.Get<IUserDateTimeLocalUTCSetting>().ShowAsUTC;

        static UserTimeShiftData TryGetUserTimeShiftDataFromCookies()
        {
            string str = null;
            IocContainer.Get<IHttpContextAccessor>().HttpContext?.Request.Cookies.TryGetValue("ClientTimeZone", out str);
            int timeMinutes;
            // A null or missing cookie, no HttpContext, or a non-integer value yields zero offset
            // with source None.
            if (!int.TryParse(str, out timeMinutes))
                return new UserTimeShiftData();
            return new UserTimeShiftData(TimeSpan.FromMinutes(timeMinutes), UserTimeShiftData.UserTimeShiftDataSource.Cookie);
        }

        static UserTimeShiftData TimeShiftsStore
        {
            get
            {
                // Without session storage every read falls back to the cookie, and the result is
                // never cached.
                if (!IocContainer.HasImplementationFor(typeof(IMvcSessionStorage)))
                    return TryGetUserTimeShiftDataFromCookies();

                var storage = IocContainer.Get<IMvcSessionStorage>();
                // Session storage is shared by concurrent requests, so reads and writes lock on
                // its SyncRoot.
                lock (storage.SyncRoot)
                {
                    var data = (UserTimeShiftData)storage[TIME_SHIFTS_DATA];
                    if (data != null)
                        return data;
                }

                return TryGetUserTimeShiftDataFromCookies();
            }
            set
            {
                // Without session storage, Set and Reset have no effect.
                if (!IocContainer.HasImplementationFor(typeof(IMvcSessionStorage)))
                    return;
                var storage = IocContainer.Get<IMvcSessionStorage>();
                lock (storage.SyncRoot)
                    storage[TIME_SHIFTS_DATA] = value;
            }
        }

        /// <summary>
        /// Immutable source plus offset; TimeSpan.MinValue in the offset stands for "unknown".
        /// </summary>
        class UserTimeShiftData
        {
            public UserTimeShiftDataSource Source { get; }

            public enum UserTimeShiftDataSource
            {
                None, Cookie, Report
            }

            public TimeSpan CurrentUserTimeZoneOffset;

            public UserTimeShiftData()
            {
                Source = UserTimeShiftDataSource.None;
                CurrentUserTimeZoneOffset = TimeSpan.Zero;
            }

            public UserTimeShiftData(TimeSpan currentUserTimeZoneOffset, UserTimeShiftDataSource source)
            {
                Source = source;
                CurrentUserTimeZoneOffset = currentUserTimeZoneOffset;
            }
        }

    }

}
