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
}
