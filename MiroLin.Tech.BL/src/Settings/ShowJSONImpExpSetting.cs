using System;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Shows the JSON export and import actions on every screen, also for types whose JSON configuration does not offer them.</summary>
    public class ShowJSONImpExpSetting : BaseSetting<bool>
    {
        public ShowJSONImpExpSetting()
            : base(new Guid(@"6636CC8A-2639-45AB-9455-51106534E041"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "SettingsGeneralCategory", SR.Keys_SR.SettingShowJSONImpExp)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);

        public override string Description => SR.SettingShowJSONImpExpHint;
    }
}
