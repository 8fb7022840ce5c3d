using System;
using MiroLin.Tech.BL.Settings;

namespace MiroLin.Tech.BL.DateAndTime
{
    /// <summary>A sliding (rolling) date shows the date it stands for today beside it.</summary>
    public class SlidingDateShowCalcDateSetting : BaseSetting<bool>
    {
        public SlidingDateShowCalcDateSetting()
            : base(new Guid(@"356F1F0A-E24E-4045-92D3-09D44E172478"), SettingDefLevel.All, false, SR.Keys_SR.GetString, "", SR.Keys_SR.SettingSlidingDateShowCalcDate)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);

        public override string Description => SR.Keys_SR.GetString(SR.Keys_SR.SettingSlidingDateShowCalcDateHint);
    }

    public static class SlidingDateSettingsHelper
    {
        /// <summary>The current user's SlidingDateShowCalcDateSetting as a script literal ("true"/"false").</summary>
        public static string ShowCalcDate() => new SlidingDateShowCalcDateSetting().Value ? "true" : "false";
    }
}
