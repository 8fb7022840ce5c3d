/*
 * Controls how RcnBnkFlowResult entries are grouped in entity trees and how their number is
 * displayed. The comparer adds the account and the reconciliation date to the main sort group
 * ahead of the base properties, and the configuration formats ResNum.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using NHibernate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.Direction;
using MiroLin.BL;


namespace BRADEREX.Cash.BL.Data
{
    public class RcnBnkFlowResultTreeComparer: RcnResultBaseTreeComparer<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>
    {
        protected override void ConfigureMainGrp(EntityTreeSortGroup<RcnBnkFlowResult> mainGrp)
        {
            // Rejects a null group before any property is added.
            if (mainGrp == null) throw new ArgumentNullException(nameof(mainGrp));

            mainGrp.AddProperty(e => e.Account);
            mainGrp.AddProperty(e => e.ReconciliationDate);

            // Called last, so the base properties come after Account and ReconciliationDate in the
            // group.
            base.ConfigureMainGrp(mainGrp);
        }
    }

    public class RcnBnkGlResultConfiguration : EntityConfiguration<RcnBnkFlowResult>
    {
        protected override void Initialize()
        {
            // Pads the number to eight digits as a .NET custom format, so 42 shows as 00000042.
            Define(c => c.ResNum)
                .SetIdIntegralFormat("00000000")
                ;
        }
    }
}
