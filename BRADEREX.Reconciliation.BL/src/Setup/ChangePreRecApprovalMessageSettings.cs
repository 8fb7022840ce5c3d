using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class ChangePreRecApprovalMessageSettings : BaseSetting<bool>
    {
        public ChangePreRecApprovalMessageSettings() : base(
            new Guid("CC105167-EA97-4D77-AC0A-625FFC7D435E"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsRecEngine",
            "SettingsShowChangePreRecGroupMessage",
            4)
        {
        }
        public override string Description
            => MiroLin.Tech.BL.SR.SettingsShowChangePreRecGroupMessageHint;

        public override bool DefaultValue
            => false;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
