/*
 * Base setup for tests of the reconciliation-result statistics portlet, built on the generic
 * statistic portlet test base that takes the filter, model, DTO, loader, grid builder and
 * structure types. It supplies one column structure and one list of ignored DTO properties. Two
 * abstract subclasses differ only in which dimension properties they list as ignored.
 */
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;

namespace Presentation.Test.Portlets.RcnResultStatistic
{
    public abstract class RcnResultStatisticTestBase : BaseStatisticPortletTest<RcnResultStatsFilter,
                                                                                RcnResultStatsModel,
                                                                                RcnResultStatsDto,
                                                                                RcnResultStatsLoader,
                                                                                RcnResStatsGridBuilder,
                                                                                RcnResultStatsStructure>
    {
        /// <summary>
        /// Each column gets a sequential id and a field name. The first eleven columns (ids 1–11)
        /// are Bnk_ fields, and the next eleven (ids 12–22) are the matching Opp_ fields in the
        /// same order.
        /// </summary>
        protected override RcnResultStatsStructure GetStructure()
        {
            // The first Create uses i as 1 without incrementing, and each later call
            // pre-increments it. Inserting or removing a line therefore shifts the ids of every
            // column after it.
            int i = 1;
            var s = new RcnResultStatsStructure();
            s.Columns.Add(EntityUnboundStructureField.Create(i, "Bnk_EntityName"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_AutoReconciledCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_EntriesCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_EntriesOnStartCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_ImportedCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_ManualReconciledCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_NonReconciledCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_NotRecOnStartCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_ProposalsCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_RecOnStartCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Bnk_Remaining"));

            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_AutoReconciledCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_EntriesCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_EntriesOnStartCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_ImportedCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_ManualReconciledCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_NonReconciledCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_NotRecOnStartCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_ProposalsCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_RecOnStartCount"));
            s.Columns.Add(EntityUnboundStructureField.Create(++i, "Opp_Remaining"));
            return s;
        }
    
        /// <summary>
        /// These DTO property names are shared by both subclasses, since neither overrides this
        /// method.
        /// </summary>
        protected override IEnumerable<string> BaseDtoIgnoreProps()
        {
            return new List<string>() { "Id", "AccountId", "AccountName", "BnkStAccId2GlStAccIdsMap", "Filter" };
        }
    }

    public abstract class ModificationDateRcnResultStatistic : RcnResultStatisticTestBase
    {
        /// <summary>
        /// Only the two EntriesCount columns are excluded here, one per side.
        /// </summary>
        protected override IEnumerable<string> DimmentionIgnoreProps()
        {
            return new List<string>() { "Bnk_EntriesCount", "Opp_EntriesCount" };
        }
    }

    public abstract class TrnDateRcnResultStatistic : RcnResultStatisticTestBase
    {
        /// <summary>
        /// The four OnStart and Imported counts per side are excluded here. This set does not
        /// overlap the two EntriesCount names ignored by the ModificationDate variant.
        /// </summary>
        protected override IEnumerable<string> DimmentionIgnoreProps()
        {
            return new List<string>() { "Bnk_EntriesOnStartCount", "Bnk_RecOnStartCount", "Bnk_ImportedCount", "Bnk_NotRecOnStartCount"
                                      , "Opp_EntriesOnStartCount", "Opp_RecOnStartCount", "Opp_ImportedCount", "Opp_NotRecOnStartCount"};
        }
    }
}
