using System;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Minutes between refreshes of a dashboard portlet that sets no period of its own.</summary>
    public class DefaultValueForDashboardPortletsRefreshSetting : BaseSetting<int>
    {
        public DefaultValueForDashboardPortletsRefreshSetting() : base(new Guid("9E1F327A-B7FA-4C08-B10E-E8A447003D75"), SettingDefLevel.Global, false,
            SR.Keys_SR.GetString, "SettingsGeneralCategory", SR.Keys_SR.DefaultValueForDashboardPortletsRefresh, int.MaxValue) { }

        public override int DefaultValue => 5;
        public override int ValueFromString(string str) => int.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The predefined filters are not offered: links and portlets use the standard filter.</summary>
    public class HideAllPredefinedFiltersSettings : BaseSetting<bool>
    {
        public HideAllPredefinedFiltersSettings() : base(new Guid("C2E81136-826B-4605-A975-37DDF367CE66"), SettingDefLevel.Global, false,
            SR.Keys_SR.GetString, "SettingsGeneralCategory", SR.Keys_SR.HideAllPredefinedFilters, int.MaxValue) { }

        public override bool DefaultValue => false;
        public override bool ValueFromString(string str) => bool.Parse(str);
    }

    /// <summary>The predefined views are not offered: links and portlets use the standard view.</summary>
    public class HideAllPredefinedLayoutsSettings : BaseSetting<bool>
    {
        public HideAllPredefinedLayoutsSettings() : base(new Guid("22B3CCD7-641B-49EA-9F65-9240D9221569"), SettingDefLevel.Global, false,
            SR.Keys_SR.GetString, "SettingsGeneralCategory", SR.Keys_SR.HideAllPredefinedViews, int.MaxValue) { }

        public override bool DefaultValue => false;
        public override bool ValueFromString(string str) => bool.Parse(str);
    }
}
