/*
 * Defines two global batch-task settings. The default user's code is stored as plain text. The
 * default time zone is stored as its system id and read back through
 * TimeZoneInfo.FindSystemTimeZoneById. TimeZoneSettingType wraps a TimeZoneInfo for a drop-down
 * list, with its id as the value, its display name as the text and TimeZonesHelper's zones as the
 * options.
 */
using System;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Code of the user the batch tasks run as when a job names none (empty: none).</summary>
    public class DefaultBatchTaskUserSetting : BaseSetting<string>
    {
        /// <summary>
        /// The empty node path key makes NodePath empty, and GuiOrder keeps its int.MaxValue
        /// default.
        /// </summary>
        public DefaultBatchTaskUserSetting()
            : base(new Guid(@"5A8E2D71-C3B4-4F96-8E07-1D9C6B3A4F25"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "", SR.Keys_SR.SettingBatchTasksDefaultUser)
        {
        }

        public override string Description => SR.SettingBatchTasksDefaultUserHint;
        public override string DefaultValue => string.Empty;
        /// <summary>
        /// A null stored value reads as empty, the same as the default.
        /// </summary>
        public override string ValueFromString(string str) => str ?? string.Empty;
    }

    /// <summary>The time zone new batch tasks are scheduled in (default: the server's).</summary>
    public class DefaultBatchTaskTimeZoneSetting : BaseSetting<TimeZoneSettingType>
    {
        public DefaultBatchTaskTimeZoneSetting()
            : base(new Guid(@"C9F04B3E-6D21-4A87-B5E2-83A7D0F61C94"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "", SR.Keys_SR.SettingBatchTaskDefTimeZone)
        {
        }

        public override TimeZoneSettingType DefaultValue => new TimeZoneSettingType(TimeZonesHelper.GetCurrentTimeZone());
        /// <summary>
        /// An id the system does not know throws TimeZoneNotFoundException.
        /// </summary>
        public override TimeZoneSettingType ValueFromString(string str) => new TimeZoneSettingType(TimeZoneInfo.FindSystemTimeZoneById(str));
        /// <summary>
        /// A null value is stored as null.
        /// </summary>
        protected override string ValueToString(TimeZoneSettingType value) => value?.Value;
    }

    public class TimeZoneSettingType : BaseDropDownListSettingType<TimeZoneInfo>
    {
        public TimeZoneSettingType(TimeZoneInfo item) : base(item) { }
        public override string Value => Item?.Id;
        public override string Text => Item?.DisplayName;
        public override System.Collections.IEnumerable AllPossibleValues => TimeZonesHelper.GetTimeZones().Select(tz => new { Value = tz.Id, Text = tz.DisplayName }).ToList();
    }
}
