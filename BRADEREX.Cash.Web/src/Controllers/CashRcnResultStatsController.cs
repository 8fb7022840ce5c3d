/*
 * Dashboard portlet showing reconciliation result statistics in columns prefixed Bnk_ and Opp_.
 * GetBaseStructure supplies the default columns. UpdateStructureByFilter then removes the columns
 * that the filter's dimension and date filter type rule out, using the code lists built by
 * GetExcludedForBnkStatement and GetExcludedForGlStatement. The filter helper, the structure and
 * filter repositories and the data loader are all handed to BasePortletController. This class adds
 * the ledger model, the grid script and links to related tasks.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Portlet with reconciliation result statistics
    /// </summary>
    [DisplayEntityNameAttribute("RcnResStats", typeof(BRADEREX.Cash.BL.SR))]
    [ControllerTaskCategoryAttribute( typeof(PortletCategoryCash), EntityUsage.None, false, null, "CSH_RCN_RES_STATS", 30 )]
    public class CashRcnResultStatsController : BasePortletController<RcnBnkFlowResult, long, CashRcnResultStatsDto, CashRcnResultStatsModel, CashRcnResultStatsFilter, CashRcnResultStatsFilterModel, CashRcnResultStatsStructure,
        CashRcnResultStatsRights>
    {
        /// <summary>
        /// All dependencies are lazy and go straight to the base portlet, and this class keeps no
        /// state of its own.
        /// </summary>
        public CashRcnResultStatsController(Lazy<IBaseFilterControllerHelper<RcnBnkFlowResult, long, CashRcnResultStatsFilter, CashRcnResultStatsFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<CashRcnResultStatsStructure>> structureRepo, Lazy<IEntityProjectionSettingsRepository<CashRcnResultStatsFilter>> filterRepo,
            Lazy<IBaseDataLoader<CashRcnResultStatsFilter, CashRcnResultStatsDto, CashRcnResultStatsStructure>> dataLoader) : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
            
        }



        protected override void InitializeScriptForIndex() {
            base.InitializeScriptForIndex();
            JavascriptHelper.AddGridScript(ViewData, "cashRcnStatsPortlets");
        }

        protected override BaseSimpleGridLedgerModel CreateLedgerInstance() {
            return new CashRcnResultStatsLedgerModel();
        }

        /// <summary>
        /// Builds the default eight Bnk_ columns with ids 1 to 8 in display order. It has no Opp_
        /// columns, so on this structure only the Bnk_ exclusions can remove anything.
        /// </summary>
        protected override CashRcnResultStatsStructure GetBaseStructure() {
            int nextID = 1;
            var baseStructure = new CashRcnResultStatsStructure();
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID, "Bnk_EntityName", null));
            // The assignment inside the argument raises nextID before Create sees it, so this
            // column gets 2 and the last one gets 8.
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID = nextID + 1, "Bnk_AutoReconciledCount", null));
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID = nextID + 1, "Bnk_ImportedCount", null));
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID = nextID + 1, "Bnk_ProposalsCount", null));
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID = nextID + 1, "Bnk_ImportedCount2ARCount", null));
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID = nextID + 1, "Bnk_ImportedCount2MRCount", null));
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID = nextID + 1, "Bnk_ImportedCount2ARMRMultiChart", null));
            baseStructure.Columns.Add(EntityUnboundStructureField.Create(nextID = nextID + 1, "Bnk_NonReconciledCountWithBtn", null));

            return baseStructure;
        }


        /// <summary>
        /// Both arguments are required. Every excluded code is matched against PredefinedColCode.
        /// Codes that match no column are ignored, and a code listed twice removes nothing extra.
        /// Example on the base structure with the Process dimension and TrnDate: Bnk_ImportedCount,
        /// the three Bnk_ImportedCount2 columns and Bnk_NonReconciledCountWithBtn go, leaving
        /// Bnk_EntityName, Bnk_AutoReconciledCount and Bnk_ProposalsCount.
        /// </summary>
        protected override CashRcnResultStatsStructure UpdateStructureByFilter(CashRcnResultStatsFilter filter, CashRcnResultStatsStructure structure) {
            if (filter == null) {
                throw new ArgumentNullException("filter");
            }
            if (structure == null) {
                throw new ArgumentNullException("structure");
            }
            // The Bnk_ list is built first and the Opp_ codes are appended. The order does not
            // matter because the list is only searched.
            List<string> res = GetExcludedForBnkStatement(filter);
            res.AddRange(GetExcludedForGlStatement(filter));

            // With nothing excluded, the structure goes to the base method unchanged.
            if (res.Count == 0) {
                return base.UpdateStructureByFilter(filter, structure);
            }

            // Matches are collected first and removed in a second loop, so the foreach never
            // changes the collection it is enumerating.
            var newList = new List<EntityUnboundStructureField>();
            foreach (var col in structure.Columns) {
                if (res.Any(t => t == col.PredefinedColCode)) {
                    newList.Add(col);
                }
            }

            foreach (var col in newList) {
                structure.Columns.Remove(col);
            }

            // If every column was excluded, a single Bnk_EntityName column with id 1 is put back,
            // so the structure handed to the base is not empty.
            if (structure.Columns.Count == 0) {
                structure.Columns.Add(EntityUnboundStructureField.Create(1, "Bnk_EntityName", null));
            }

            return base.UpdateStructureByFilter(filter, structure);
        }

        /// <summary>
        /// Returns the Opp_ codes to hide. Any selected BTC, or the Bank dimension, hides the full
        /// list of sixteen and returns at once, skipping the date rules. Otherwise the Process and
        /// Rule dimensions add thirteen codes and other dimensions add none, and then the date
        /// filter type adds more. Duplicates such as Opp_Remaining coming from both steps stay in
        /// the list.
        /// </summary>
        static List<string> GetExcludedForGlStatement(CashRcnResultStatsFilter filter) {
            var res = new List<string>();
            // The BTC check comes first, so a Rule dimension with one BTC selected still takes
            // this branch.
            if (filter.BTCs.Count > 0 || filter.DimentionForStats == RcnStatsDimention.Bank) {
                res.Add("Opp_EntriesOnStartCount");
                res.Add("Opp_RecOnStartCount");
                res.Add("Opp_Remaining");
                res.Add("Opp_ImportedCount2ARCount"); 
                res.Add("Opp_ImportedCount2ARMR"); 
                res.Add("Opp_ImportedCount2MRCount"); 
                res.Add("Opp_ImportedCount");
                res.Add("Opp_NotRecOnStartCount");
                res.Add("Opp_EntriesCount");
                res.Add("Opp_Entries2ARCount"); 
                res.Add("Opp_Entries2MRCount"); 
                res.Add("Opp_AutoReconciledCount");
                res.Add("Opp_ManualReconciledCount");
                res.Add("Opp_ProposalsCount");
                res.Add("Opp_NonReconciledCount");
                res.Add("Opp_ReconciledARMRMultipleInfo");
                return res;
            }

            // For the Process and Rule dimensions, the entries count, auto reconciled count and proposals
            // count stay visible, unless the date rules below hide them.
            if (filter.DimentionForStats == RcnStatsDimention.Process || filter.DimentionForStats == RcnStatsDimention.Rule) {
                res.Add("Opp_EntriesOnStartCount");
                res.Add("Opp_RecOnStartCount");
                res.Add("Opp_Remaining");
                res.Add("Opp_ImportedCount2ARCount");
                res.Add("Opp_ImportedCount2ARMR");
                res.Add("Opp_ImportedCount2MRCount");
                res.Add("Opp_ImportedCount");
                res.Add("Opp_NotRecOnStartCount");
                res.Add("Opp_Entries2ARCount");
                res.Add("Opp_Entries2MRCount");
                res.Add("Opp_ManualReconciledCount");
                res.Add("Opp_NonReconciledCount");
                res.Add("Opp_ReconciledARMRMultipleInfo");
            }

            // ModificationDateTime hides the start-of-period and imported columns, while
            // TrnDate hides the entries columns. Both date rules add to the dimension rules.
            switch (filter.DateFilterType) {
                case RcnStatsDateFilterType.ModificationDateTime:
                    res.Add("Opp_EntriesOnStartCount");
                    res.Add("Opp_RecOnStartCount");
                    res.Add("Opp_Remaining");
                    res.Add("Opp_ImportedCount2ARCount");
                    res.Add("Opp_ImportedCount2ARMR");
                    res.Add("Opp_ImportedCount2MRCount");
                    res.Add("Opp_ImportedCount");
                    res.Add("Opp_NotRecOnStartCount");
                    break;
                case RcnStatsDateFilterType.TrnDate:
                    res.Add("Opp_EntriesCount");
                    res.Add("Opp_Entries2ARCount");
                    res.Add("Opp_Entries2MRCount");
                    break;
                default:
                    break;
            }

            return res;
        }


        /// <summary>
        /// Returns the Bnk_ codes to hide. Only the dimension and the date filter type count here,
        /// since the selected BTCs are not read. The date rules always run after the dimension
        /// rules, with no early return.
        /// </summary>
        static List<string> GetExcludedForBnkStatement(CashRcnResultStatsFilter filter) {
            var res = new List<string>();

            switch (filter.DimentionForStats) {
                case RcnStatsDimention.BTC:
                // The BTC dimension and the Bank dimension hide only the non-reconciled column
                // that has a button.
                case RcnStatsDimention.Bank:
                    res.Add("Bnk_NonReconciledCountWithBtn");
                    break;
                // Process and Rule hide fourteen codes. Bnk_EntriesCount, Bnk_AutoReconciledCount
                // and Bnk_ProposalsCount are not among them, so they stay unless a date rule hides
                // them.
                case RcnStatsDimention.Process:
                case RcnStatsDimention.Rule:
                    res.Add("Bnk_EntriesOnStartCount");
                    res.Add("Bnk_RecOnStartCount");
                    res.Add("Bnk_Remaining"); 
                    res.Add("Bnk_ImportedCount2ARCount"); 
                    res.Add("Bnk_ImportedCount2ARMRMultiChart"); 
                    res.Add("Bnk_ImportedCount2MRCount"); 
                    res.Add("Bnk_ImportedCount");
                    res.Add("Bnk_NotRecOnStartCount");
                    res.Add("Bnk_Entries2ARCount"); 
                    res.Add("Bnk_Entries2MRCount"); 
                    res.Add("Bnk_ManualReconciledCount");
                    res.Add("Bnk_NonReconciledCount");
                    res.Add("Bnk_ReconciledARMRMultipleInfo");
                    res.Add("Bnk_NonReconciledCountWithBtn");
                    break;
                default:
                    break;
            }
             
            // ModificationDateTime hides the start-of-period and imported columns, and TrnDate
            // hides the entries columns, on top of what the dimension hid. For Process or Rule
            // with ModificationDateTime, every code added here is already in the list.
            switch (filter.DateFilterType) {
                case RcnStatsDateFilterType.ModificationDateTime:
                    res.Add("Bnk_EntriesOnStartCount");
                    res.Add("Bnk_RecOnStartCount");
                    res.Add("Bnk_Remaining"); 
                    res.Add("Bnk_ImportedCount2ARCount"); 
                    res.Add("Bnk_ImportedCount2ARMRMultiChart"); 
                    res.Add("Bnk_ImportedCount2MRCount"); 
                    res.Add("Bnk_ImportedCount");
                    res.Add("Bnk_NotRecOnStartCount");
                    break;
                case RcnStatsDateFilterType.TrnDate:
                    res.Add("Bnk_EntriesCount");
                    res.Add("Bnk_Entries2ARCount"); 
                    res.Add("Bnk_Entries2MRCount"); 
                    break;
                default:
                    break;
            }

            return res;
        }


        /// <summary>
        /// Gives links to this portlet's structure and filter lists, captioned from MiroLin.Web.SR
        /// with the first letter upper-cased. The other three go to the manual reconciliation,
        /// process parameters and manual bank flow result tasks, captioned with their controller
        /// captions. Each link comes from ControllerTools.GetListTaskLink on the controller type.
        /// </summary>
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks() {
            return new List<LedgerRelatedLink>{
                new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(), ControllerTools.GetListTaskLink(typeof(CashRcnResultStatsStructureController), "/")),
                new LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(), ControllerTools.GetListTaskLink(typeof(CashRcnResultStatsFilterController), "/")),
                new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(Controllers.ManualRcn.ManualRcnController)), ControllerTools.GetListTaskLink(typeof(Controllers.ManualRcn.ManualRcnController), "/")),
                new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(CashRcnProcessParamsController)), ControllerTools.GetListTaskLink(typeof(CashRcnProcessParamsController), "/")),
                new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(ManualRcnBnkFlowResultController)), ControllerTools.GetListTaskLink(typeof(ManualRcnBnkFlowResultController), "/")),
            };
        }
    }
}
