using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecAllowCorrectionBalanceRecordsSetting : BaseSetting<bool>
    {
        public RecAllowCorrectionBalanceRecordsSetting() : base(
            new Guid("A19F1245-7455-40E1-9870-A1F828AF7A03"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsBalEngineCategory",
            "SettingBalEngAllowCorrectionBalanceRecords",
            1)
        {
        }

        public override string Description
            => MiroLin.Tech.BL.SR.SettingBalEngAllowCorrectionBalanceRecordsDescription;

        public override bool DefaultValue
            => true;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
