using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting : BalanceSettingBeforeAnyInit<BnkStatement, GlStatement, long>
    {
        public RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting() : base(
            new Guid("7D5EC319-100A-452A-8B35-E7EB985B672C"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsBalEngineCategory",
            "SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationRec",
            3)
        {
        }

        public override string Description
            => MiroLin.Tech.BL.SR.SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationDescription + "<br/>" + base.Description;

        public override bool DefaultValue
            => true;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
