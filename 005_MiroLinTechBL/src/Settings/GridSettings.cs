using System;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Grids list only the user's own filters, not the ones defined in code.</summary>
    public class HideAllPredefinedFiltersSettings : BaseSetting<bool>
    {
        public HideAllPredefinedFiltersSettings()
            : base(new Guid(@"59E26EAF-1E7F-4885-B5DA-3694C3823F84"), SettingDefLevel.All, false, SR.Keys_SR.GetString, "", SR.Keys_SR.HideAllPredefinedFilters)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
    }

    /// <summary>Grids list only the user's own layouts, not the views defined in code.</summary>
    public class HideAllPredefinedLayoutsSettings : BaseSetting<bool>
    {
        public HideAllPredefinedLayoutsSettings()
            : base(new Guid(@"19AF939D-4F89-43FA-916E-328533FB14F3"), SettingDefLevel.All, false, SR.Keys_SR.GetString, "", SR.Keys_SR.HideAllPredefinedViews)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
    }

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
