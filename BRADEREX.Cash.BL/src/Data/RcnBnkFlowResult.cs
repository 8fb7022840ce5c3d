/*
 * Defines the entity for the result of reconciling bank transactions against cash flows, along
 * with its persistence mapping. RcnBnkFlowResult adds a cash account and a reconciliation date to
 * the generic result base. That base is typed by each side's entity, key and link type, plus the
 * rule and process types that both the entity and its mapping repeat.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible)]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("RcnBnkFlowResult", typeof(SR))]
    [ClassId("0EBA3180-E1F8-4A86-B157-DCA2A55EF91E")]
    [MiroLin.BL.EntityConfiguration.Attributes.ExcludeFromBatchUpdate]
    public class RcnBnkFlowResult: RcnResultBase<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>
    {
        public virtual Account2Cash Account { get; set; }
        /// <summary>
        /// Hands Account to the generic base as the result's account; it returns null while Account
        /// is unset.
        /// </summary>
        public override IEntityExtender GetAcc()
        {
            return Account;
        }

        /// <summary>
        /// Shown under the ProcessingDate resource label rather than under its property name.
        /// </summary>
        [Display(Name = "ProcessingDate", ResourceType = typeof(SR))]
        public virtual DateTime ReconciliationDate { get; set; }

        public RcnBnkFlowResult () : base ()
		{
		}
    }

    public class RcnBnkFlowResultNhibMap : RcnResultBaseNhibMap<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>
    {
        /// <summary>
        /// The string goes to the generic base mapping, and the mapping inherits everything else.
        /// </summary>
        public RcnBnkFlowResultNhibMap() : base("STMBNK2FL")
        {
        }
    }
}
