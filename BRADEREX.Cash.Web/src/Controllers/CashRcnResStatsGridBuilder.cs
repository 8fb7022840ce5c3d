/*
 * Tells the generic custom cell grid which fields of CashRcnResultStatsDto must be loaded for each
 * column of CashRcnResultStatsModel. InitDependencyMap returns a fresh dictionary keyed by model
 * property expressions, and each value lists the DTO properties that column reads. The base class
 * consumes the map, and CashRcnResStatsCustomCellsConfiguration creates this builder and passes it
 * to its own base. Most entries map a property to the DTO property of the same name, but each
 * Remaining column depends on two DTO fields.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers.ManualRcn;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Declared without an access modifier, so it is internal and can be used only inside this
    /// assembly, which is enough for the configuration that constructs it.
    /// </summary>
    class CashRcnResStatsGridBuilder :
        BaseCustomCellIndexModel<CashRcnResultStatsModel, CashRcnResultStatsDto>
    {
        /// <summary>
        /// Cell keys that are not model properties, such as Bnk_NonReconciledCountWithBtn, have no
        /// entry here, so their DTO fields must be declared where the column is added. A new column
        /// backed by a model property needs an entry listing every DTO field it reads.
        /// </summary>
        protected override Dictionary<Expression<Func<CashRcnResultStatsModel, object>>,
            Expression<Func<CashRcnResultStatsDto, object>>[]> InitDependencyMap()
        {
            // Bnk_Remaining and Opp_Remaining list their side's ImportedCount and
            // NotRecOnStartCount instead of a Remaining DTO field. So showing only the
            // Bnk_Remaining column still requests Bnk_ImportedCount and Bnk_NotRecOnStartCount.
            // Each key is a distinct lambda instance and expressions compare by reference, so a
            // repeated property here would not raise a duplicate-key error.
            return new Dictionary<Expression<Func<CashRcnResultStatsModel, object>>,
                Expression<Func<CashRcnResultStatsDto, object>>[]>
            {
                { t => t.AccountId, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.AccountId } },
                { t => t.AccountName, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.AccountName } },
                { t => t.Bnk_EntriesOnStartCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_EntriesOnStartCount } },
                { t => t.Bnk_RecOnStartCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_RecOnStartCount } },
                { t => t.Bnk_NotRecOnStartCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_NotRecOnStartCount } },
                { t => t.Bnk_ImportedCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_ImportedCount } },
                { t => t.Bnk_EntriesCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_EntriesCount } },
                { t => t.Bnk_NonReconciledCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_NonReconciledCount } },
                { t => t.Bnk_AutoReconciledCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_AutoReconciledCount } },
                { t => t.Bnk_ManualReconciledCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_ManualReconciledCount } },
                { t => t.Bnk_ProposalsCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_ProposalsCount } },
                { t => t.Bnk_Remaining, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Bnk_ImportedCount, t => t.Bnk_NotRecOnStartCount} },
                { t => t.Opp_EntriesOnStartCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_EntriesOnStartCount } },
                { t => t.Opp_RecOnStartCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_RecOnStartCount } },
                { t => t.Opp_NotRecOnStartCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_NotRecOnStartCount } },
                { t => t.Opp_ImportedCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_ImportedCount } },
                { t => t.Opp_EntriesCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_EntriesCount } },
                { t => t.Opp_NonReconciledCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_NonReconciledCount } },
                { t => t.Opp_AutoReconciledCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_AutoReconciledCount } },
                { t => t.Opp_ManualReconciledCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_ManualReconciledCount } },
                { t => t.Opp_ProposalsCount, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_ProposalsCount } },
                { t => t.Opp_Remaining, new Expression<Func<CashRcnResultStatsDto, object>>[]{ t => t.Opp_ImportedCount, t => t.Opp_NotRecOnStartCount} },
            };
        }
    }
}
