using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecAllowEntriesBeforeInitialBalanceSetting : BalanceSettingBeforeAnyInit<BnkStatement, GlStatement, long>
    {
        public RecAllowEntriesBeforeInitialBalanceSetting() : base(
            new Guid("38D32315-C41F-47E6-8F40-C5BC085B1DA8"),
#if PLATFORM_STANDALONE
            SettingDefLevel.Platform,
#else
            SettingDefLevel.Country,
#endif
            false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString, 
            "SettingsBalEngineCategory",
            "SettingBalEngAllowEntriesBeforeInitialBalance",
            2)
        {
        }

        public override string Description
            => MiroLin.Tech.BL.SR.SettingBalEngAllowEntriesBeforeInitialBalanceDescription + "<br/>" + base.Description;

        public override bool DefaultValue
            => true;

        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
