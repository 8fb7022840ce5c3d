using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class ReconciliationApprovalMessageSettings : BaseSetting<bool>
    {
        public ReconciliationApprovalMessageSettings() : base(
            new Guid("CC105167-EA97-4D77-AC0A-625FFC7D432E"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsRecEngine",
            "SettingShowRecApprovalMessage",
            3)
        {
        }

        public override string Description
            => MiroLin.Tech.BL.SR.SettingShowRecApprovalMessageHint;

        public override bool DefaultValue
            => false;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
