using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecBalancesAmountsContinuityCheckSetting : BaseSetting<bool>
    {
        public RecBalancesAmountsContinuityCheckSetting() : base(
            new Guid("A1553778-2F72-47A5-BB71-7057643EB2D4"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false,
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsImport",
            "SettingBankImpBalancesAmountsContinuityCheck",
            1)
        {
        }

        public override string Description
            => MiroLin.Tech.BL.SR.SettingBankImpBalancesAmountsContinuityCheckHint;

        public override bool DefaultValue
            => false;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
