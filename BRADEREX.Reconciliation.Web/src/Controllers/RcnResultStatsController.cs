/*
 * Builds the reconciliation statistics portlet over RcnBnkGlResult, reshaping its grid columns to
 * match the saved filter. GetBaseStructure gives a default set of bank-side columns.
 * UpdateStructureByFilter joins the bank ("Bnk_") and GL ("Opp_") exclusion lists, both built from
 * the filter's grouping dimension and date filter type. It then drops every column whose
 * PredefinedColCode is in the combined list before handing the structure to the base class. The
 * remaining overrides add the grid script, the ledger model and links to the related setup and
 * reconciliation screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using MiroLin.Web;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using MiroLin.BL.Localization;
using ALRIMEX.Web.Main.Localization;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.Web.Controllers.ManualRcn;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Uses the same task code "RCN_RES_STATS" as RcnResultStatsStructureController. The two differ
    /// in category type and in the last number (30 here, 31 there).
    /// </summary>
    [DisplayEntityName("RcnResStats", typeof(BRADEREX.Reconciliation.BL.SR))]
    [ControllerTaskCategory(typeof(PortletCategoryRec), EntityUsage.None, false, null, "RCN_RES_STATS", 30)]
    public class RcnResultStatsController : BasePortletController<RcnBnkGlResult, long, RcnResultStatsDto, RcnResultStatsModel,
        RcnResultStatsFilter, RcnResultStatsFilterModel, RcnResultStatsStructure, RcnResultStatsRights>
    {

        /// <summary>
        /// The four dependencies are passed to the base class unchanged. Being Lazy, none is
        /// resolved here.
        /// </summary>
        public RcnResultStatsController(
            Lazy<IBaseFilterControllerHelper<RcnBnkGlResult,long, RcnResultStatsFilter, RcnResultStatsFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<RcnResultStatsStructure>> structureRepo,
            Lazy<IEntityProjectionSettingsRepository<RcnResultStatsFilter>> filterRepo,
            Lazy<IBaseDataLoader<RcnResultStatsFilter, RcnResultStatsDto, RcnResultStatsStructure>> dataLoader)
            : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }


        protected override void InitializeScriptForIndex()
        {
            // The base scripts are added first and the grid script "rcnStatsPortlets" after them.
            base.InitializeScriptForIndex();
            JavascriptHelper.AddGridScript(ViewData, "rcnStatsPortlets");
        }
        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new RcnResultStatsLedgerModel();
        }

        /// <summary>
        /// The columns are numbered in sequence. The entity name gets ord 1 and each pre-increment
        /// gives the next column 2 to 8, for eight columns in all. All of them are bank-side
        /// columns, so the default set has no "Opp_" column for the GL rules to remove.
        /// </summary>
        protected override RcnResultStatsStructure GetBaseStructure()
        {
            var ord = 1;
            var result = new RcnResultStatsStructure();
            result.Columns.Add(EntityUnboundStructureField.Create(ord, "Bnk_EntityName", null));

            result.Columns.Add(EntityUnboundStructureField.Create(++ord, "Bnk_AutoReconciledCount", null));
            result.Columns.Add(EntityUnboundStructureField.Create(++ord, "Bnk_ImportedCount", null));
            result.Columns.Add(EntityUnboundStructureField.Create(++ord, "Bnk_ProposalsCount", null));
            result.Columns.Add(EntityUnboundStructureField.Create(++ord, "Bnk_ImportedCount2ARCount", null));
            result.Columns.Add(EntityUnboundStructureField.Create(++ord, "Bnk_ImportedCount2MRCount", null));
            result.Columns.Add(EntityUnboundStructureField.Create(++ord, "Bnk_ImportedCount2ARMRMultiChart", null));
            result.Columns.Add(EntityUnboundStructureField.Create(++ord, "Bnk_NonReconciledCountWithBtn", null));
            return result;
        }

        /// <summary>
        /// Both arguments must be non-null. Example: grouping by Process with TrnDate on the
        /// default columns removes the imported count, the three imported-to-AR/MR columns and the
        /// button column. That leaves the entity name, auto-reconciled and proposals counts.
        /// </summary>
        protected override RcnResultStatsStructure UpdateStructureByFilter(RcnResultStatsFilter filter, RcnResultStatsStructure structure)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            if (structure == null)
            {
                throw new ArgumentNullException("structure");
            }
            // The bank list comes back as a new mutable list, so the GL codes can be appended to
            // it directly. Codes can repeat, for example with Process plus ModificationDate, which
            // is harmless because the list is only used for membership tests.
            var excludedStatements = GetExcludedForBnkStatement(filter);
            excludedStatements.AddRange(GetExcludedForGlStatement(filter));
            if (excludedStatements.Count == 0)
            {
                return base.UpdateStructureByFilter(filter, structure);
            }

            // Matches are gathered first and removed in a second loop. This keeps Columns from
            // changing while the first foreach is enumerating it.
            var colsToRemove = new List<EntityUnboundStructureField>();
            foreach (var col in structure.Columns)
            {
                // Codes are compared with string equality, so case and exact spelling must match
                // the codes listed below.
                if (excludedStatements.Any(t=>t == col.PredefinedColCode))
                {
                    colsToRemove.Add(col);
                }
            }
            foreach (var col in colsToRemove)
            {
                structure.Columns.Remove(col);
            }

            // No exclusion list contains "Bnk_EntityName". Columns can only end up empty if the
            // stored structure lacked that column and all its others were excluded. The name
            // column is then restored with order 1.
            if (structure.Columns.Count == 0)
            {
                structure.Columns.Add(EntityUnboundStructureField.Create(1, "Bnk_EntityName", null));
            }
            return base.UpdateStructureByFilter(filter, structure);
        }

        /// <summary>
        /// Five links: the structure and filter editors, captioned with the shared localized
        /// "Structure" and "Filter" words, then manual reconciliation, process parameters and the
        /// result list, captioned from each controller's own caption.
        /// </summary>
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<LedgerRelatedLink>
            {
                new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(), ControllerTools.GetListTaskLink(typeof(RcnResultStatsStructureController), "/")),
                new LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(), ControllerTools.GetListTaskLink(typeof(RcnResultStatsFilterController), "/")),
                new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(ManualRcnController)), ControllerTools.GetListTaskLink(typeof(ManualRcnController), "/")),
                new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(RcnProcessParamsController)), ControllerTools.GetListTaskLink(typeof(RcnProcessParamsController), "/")),
                new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(RcnBnkGlResultController)), ControllerTools.GetListTaskLink(typeof(RcnBnkGlResultController), "/"))
            };
        }

        /// <summary>
        /// GL-side exclusions. Any BTC selected, or grouping by BTC, hides every Opp_
        /// column in the list and skips the other rules.
        /// </summary>
        private static List<string> GetExcludedForGlStatement(RcnResultStatsFilter filter)
        {
            var result = new List<string>();
            if (filter.BTCs.Count > 0 || filter.DimentionForStats == RcnStatsDimention.BTC)
            {
                result.Add("Opp_EntriesOnStartCount");
                result.Add("Opp_RecOnStartCount");
                result.Add("Opp_Remaining");
                result.Add("Opp_ImportedCount2ARCount");
                result.Add("Opp_ImportedCount2ARMR");
                result.Add("Opp_ImportedCount2MRCount");
                result.Add("Opp_ImportedCount");
                result.Add("Opp_NotRecOnStartCount");
                result.Add("Opp_EntriesCount");
                result.Add("Opp_Entries2ARCount");
                result.Add("Opp_Entries2MRCount");
                result.Add("Opp_AutoReconciledCount");
                result.Add("Opp_ManualReconciledCount");
                result.Add("Opp_ProposalsCount");
                result.Add("Opp_NonReconciledCount");
                result.Add("Opp_ReconciledARMRMultipleInfo");
                return result;
            }
            // Grouping by Process or Rule keeps only the entries, auto-reconciled and proposals
            // counts.
            switch (filter.DimentionForStats)
            {
                case RcnStatsDimention.Process:
                case RcnStatsDimention.Rule:
                    result.Add("Opp_EntriesOnStartCount");
                    result.Add("Opp_RecOnStartCount");
                    result.Add("Opp_Remaining");
                    result.Add("Opp_ImportedCount2ARCount");
                    result.Add("Opp_ImportedCount2ARMR");
                    result.Add("Opp_ImportedCount2MRCount");
                    result.Add("Opp_ImportedCount");
                    result.Add("Opp_NotRecOnStartCount");
                    result.Add("Opp_Entries2ARCount");
                    result.Add("Opp_Entries2MRCount");
                    result.Add("Opp_ManualReconciledCount");
                    result.Add("Opp_NonReconciledCount");
                    result.Add("Opp_ReconciledARMRMultipleInfo");
                    break;
            }
            // Added on top of the grouping rule. With ModificationDate, the columns for start-of-period
            // and imported counts are hidden. With TrnDate, the entry counts are hidden.
            switch (filter.DateFilterType)
            {
                // This switch runs even after the Process/Rule branch. Overlapping codes are added
                // twice, which the membership test in UpdateStructureByFilter tolerates.
                case RcnStatsDateFilterType.ModificationDate:
                    result.Add("Opp_EntriesOnStartCount");
                    result.Add("Opp_RecOnStartCount");
                    result.Add("Opp_Remaining");
                    result.Add("Opp_ImportedCount2ARCount");
                    result.Add("Opp_ImportedCount2ARMR");
                    result.Add("Opp_ImportedCount2MRCount");
                    result.Add("Opp_ImportedCount");
                    result.Add("Opp_NotRecOnStartCount");
                    break;
                case RcnStatsDateFilterType.TrnDate:
                    result.Add("Opp_EntriesCount");
                    result.Add("Opp_Entries2ARCount");
                    result.Add("Opp_Entries2MRCount");
                    break;
            }
            // For Company, Bank, Branch or Account grouping with no BTCs and a date type other
            // than these two, the list is empty.
            return result;
        }
        /// <summary>
        /// Builds the bank-side list. Unlike the GL side, selected BTCs are ignored here and BTC
        /// grouping adds nothing from the dimension switch. The entity name, auto-reconciled,
        /// proposals and entries counts are never removed by the dimension rule.
        /// </summary>
        private static List<string> GetExcludedForBnkStatement(RcnResultStatsFilter filter)
        {
            var result = new List<string>();

            // For Company, Bank, Branch and Account only the column with the button is hidden. Process
            // and Rule hide almost all bank columns except the entity name, entries,
            // auto-reconciled and proposals counts.
            switch (filter.DimentionForStats)
            {
                // For these four dimensions, only the column with the button is dropped.
                case RcnStatsDimention.Company:
                case RcnStatsDimention.Bank:
                case RcnStatsDimention.Branch:
                case RcnStatsDimention.Account:
                    result.Add("Bnk_NonReconciledCountWithBtn");
                    break;
                case RcnStatsDimention.Process:
                case RcnStatsDimention.Rule:
                    result.Add("Bnk_EntriesOnStartCount");
                    result.Add("Bnk_RecOnStartCount");
                    result.Add("Bnk_Remaining");
                    result.Add("Bnk_ImportedCount2ARCount");
                    result.Add("Bnk_ImportedCount2ARMRMultiChart");
                    result.Add("Bnk_ImportedCount2MRCount");
                    result.Add("Bnk_ImportedCount");
                    result.Add("Bnk_NotRecOnStartCount");
                    result.Add("Bnk_Entries2ARCount");
                    result.Add("Bnk_Entries2MRCount");
                    result.Add("Bnk_ManualReconciledCount");
                    result.Add("Bnk_NonReconciledCount");
                    result.Add("Bnk_ReconciledARMRMultipleInfo");
                    result.Add("Bnk_NonReconciledCountWithBtn");
                    break;
            }

            // Same date rule as the GL side. ModificationDate hides the start-of-period and imported
            // columns, and TrnDate hides the entry counts.
            switch (filter.DateFilterType)
            {
                case RcnStatsDateFilterType.ModificationDate:
                    result.Add("Bnk_EntriesOnStartCount");
                    result.Add("Bnk_RecOnStartCount");
                    result.Add("Bnk_Remaining");
                    result.Add("Bnk_ImportedCount2ARCount");
                    result.Add("Bnk_ImportedCount2ARMRMultiChart");
                    result.Add("Bnk_ImportedCount2MRCount");
                    result.Add("Bnk_ImportedCount");
                    result.Add("Bnk_NotRecOnStartCount");
                    break;
                case RcnStatsDateFilterType.TrnDate:
                    result.Add("Bnk_EntriesCount");
                    result.Add("Bnk_Entries2ARCount");
                    result.Add("Bnk_Entries2MRCount");
                    break;
            }

            // This list may be empty, for example for BTC grouping with no matching date type.
            // Whether any column is removed then rests on the GL list.
            return result;
        }
    }
}
