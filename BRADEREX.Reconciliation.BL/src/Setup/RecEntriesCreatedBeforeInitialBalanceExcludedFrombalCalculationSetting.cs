/*
 * Registers a boolean balance-engine setting for bank and general-ledger statements keyed by long.
 * It is fixed at country level even in standalone builds and defaults to true.
 */
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public class RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting : BalanceSettingBeforeAnyInit<BnkStatement, GlStatement, long>
    {
        public RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting() : base(
            new Guid("10A005BD-4D96-4A79-81EE-986B57E5FF7E"), SettingDefLevel.Country, false, 
            MiroLin.Tech.BL.SR.Keys_SR.GetString,
            "SettingsBalEngineCategory",
            "SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculation",
            4)
        { 
        }

        /// <summary>
        /// Appends the base class description after an HTML line break.
        /// </summary>
        public override string Description
            => MiroLin.Tech.BL.SR.SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculationComment + "<br/>" + base.Description;

        public override bool DefaultValue
            => true;

        /// <summary>
        /// bool.Parse accepts true or false in any letter case, with surrounding whitespace, and
        /// throws on anything else or on null.
        /// </summary>
        public override bool ValueFromString(string str)
            => bool.Parse(str);
    }
}
