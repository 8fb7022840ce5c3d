using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecBalancesDatesContinuityCheckSetting : BaseSetting<BalancesDatesContinuityCheck>
    {
        public RecBalancesDatesContinuityCheckSetting() : base(
            new Guid("6DFE9486-81A7-4F7F-A6B7-227316B3A6FD"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsImport",
            "SettingBankImpBalancesDatesContinuityCheck",
            2)
        {
        }

        public override string Description
            => MiroLin.Tech.BL.SR.SettingBankImpBalancesDatesContinuityCheckHint;

        public override BalancesDatesContinuityCheck DefaultValue
            => BalancesDatesContinuityCheck.LaterOrEqual;

        public override BalancesDatesContinuityCheck ValueFromString(string str)
        {
            if (!Enum.TryParse<BalancesDatesContinuityCheck>(str, out var result))
                return DefaultValue;
            else
                return result;
        }
    }
}
