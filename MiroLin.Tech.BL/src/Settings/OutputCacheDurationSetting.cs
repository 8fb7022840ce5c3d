using System;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Seconds a page marked for output caching is kept per user; zero or less: not cached.</summary>
    public class OutputCacheDurationSetting : BaseSetting<int>
    {
        public OutputCacheDurationSetting() : base(new Guid("C26A3EE6-3E54-480F-92C0-F72AD1853746"), SettingDefLevel.Global, false,
            SR.Keys_SR.GetString, "SettingsGeneralCategory", SR.Keys_SR.OutputCacheDurationSetting, int.MaxValue) { }

        public override string Description => SR.OutputCacheDurationSettingHint;
        public override int DefaultValue => 0;
        public override int ValueFromString(string str) => int.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
    }
}
