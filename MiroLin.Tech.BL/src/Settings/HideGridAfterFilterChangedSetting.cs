/*
 * Declares a boolean setting at SettingDefLevel.All that defaults to false. ValueFromString parses
 * stored text with bool.Parse, so text other than true or false (in any letter case) throws a
 * FormatException.
 */
using System;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>A grid empties when its filter is changed, until the filter is applied.</summary>
    public class HideGridAfterFilterChangedSetting : BaseSetting<bool>
    {
        public HideGridAfterFilterChangedSetting()
            : base(new Guid(@"6B819ADE-D95A-44FA-86E2-636F914A3CA0"), SettingDefLevel.All, false, SR.Keys_SR.GetString, "", SR.Keys_SR.SettingHideGridAfterFilterChanged)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);

        public override string Description => SR.Keys_SR.GetString(SR.Keys_SR.SettingHideGridAfterFilterChangedHint);
    }
}
