using MiroLin.Tech.BL.Settings;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class ReconciliationDirectionExpenseSettings : BaseSetting<string>
    {
        public ReconciliationDirectionExpenseSettings() : base(
            AppSettingConstant.DirectionGuids[DirecitonEnum.Expense],
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsDirection",
            "SettingDirectionExpese",
            1)
        {
        }

        public override string Description
            => SR.SettingDebitSymbolHint;

        public override string DefaultValue
            => "D";
        public override string ValueFromString(string str)
            => str;

        public override AppSettingType AppSettingType
            => AppSettingType.Direction;
    }
}
