using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    // Initial Balance Change
    public class RecAllowInitialBalanceChangeSetting : BaseSetting<bool>
    {
        public RecAllowInitialBalanceChangeSetting() : base(
            new Guid("42E4899D-DBFF-4A99-83B6-E1FA8A8F1554"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsBalEngineCategory",
            "SettingBalEngAllowInitialBalanceChange",
            0)
        {
        }

        public override string Description
        {
            get
            {
                return MiroLin.Tech.BL.SR.SettingBalEngAllowInitialBalanceChangeDescription1 + "<br/>" +
                        MiroLin.Tech.BL.SR.SettingBalEngAllowInitialBalanceChangeDescription2;
            }
        }

        public override bool DefaultValue
            => false;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
