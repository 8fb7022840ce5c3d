using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecReversAmountsPostSetting : BaseSetting<ReversAmountsPost>
    {
        public RecReversAmountsPostSetting() : base(
            new Guid("F9666F02-BB3D-4F0C-8D90-8CE6B04E4494"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsImport",
            "SettingBankImpReversAmountsPost",
            3)
        {
        }

        public override ReversAmountsPost DefaultValue
            => ReversAmountsPost.Negative;

        public override ReversAmountsPost ValueFromString(string str)
        {
            if (!Enum.TryParse<ReversAmountsPost>(str, out var result))
                return DefaultValue;
            else
                return result;
        }
    }
}
