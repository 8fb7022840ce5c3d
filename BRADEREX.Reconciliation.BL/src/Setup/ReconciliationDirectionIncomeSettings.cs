using MiroLin.Tech.BL.Settings;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class ReconciliationDirectionIncomeSettings : BaseSetting<string>
    {
        public ReconciliationDirectionIncomeSettings() : base(
            AppSettingConstant.DirectionGuids[DirecitonEnum.Income],
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsDirection",
            "SettingDirectionIncome",
            0)
        {
        }

        public override string Description
            => SR.SettingCreditSymbolHint;

        public override string DefaultValue
            => "C";

        public override string ValueFromString(string str)
            => str;

        public override AppSettingType AppSettingType
            => AppSettingType.Direction;
    }
}
