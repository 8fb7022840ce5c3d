using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecAutomaticPostingDisabledSetting : BaseSetting<bool>
    {
        public RecAutomaticPostingDisabledSetting() : base(
            new Guid("CB774461-D535-4F98-9E0C-E06BBE69AB74"), 
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsImport",
            "SettingBankImpAutomaticPostingDisabled",
            0)
        {
        }

        public override string Description
            => MiroLin.Tech.BL.SR.SettingBankImpAutomaticPostingDisabledHint;

        public override bool DefaultValue
            => false;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
