/*
 * Configures the custom cells of the cash reconciliation result statistics grid. It hands the base
 * grid class a key, a grid builder and a portlet name, supplies a localized caption for every cell
 * key, and adds two bank-side columns after the inherited bank columns. Caption delegates index
 * LocalizationForCells only when they run, so every key passed to AddColumn must exist in the
 * table or the lookup throws KeyNotFoundException.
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
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Binds the generic reconciliation statistics grid base to the cash filter, DTO, model and
    /// rights types; the rest of the column setup is inherited and only the bank columns are
    /// extended here.
    /// </summary>
    public class CashRcnResStatsCustomCellsConfiguration :
        RcnResultStatsPredefinedCustomCellGridBase<CashRcnResultStatsFilter,
            Account2Cash,
            CashRcnResultStatsFilterDto,
            RcnStatsDateFilterType,
            CashRcnResultStatsModel,
            CashRcnResultStatsDto,
            CashRcnResultStatsRights>
    {
        /// <summary>
        /// Passes the fixed key "CSH_RCN_RES_STATS", a new CashRcnResStatsGridBuilder carrying the
        /// model-to-DTO dependency map, and the portlet name to the base; each configuration
        /// instance gets its own builder.
        /// </summary>
        public CashRcnResStatsCustomCellsConfiguration()
            : base(
                "CSH_RCN_RES_STATS",
                new CashRcnResStatsGridBuilder(),
                "CashRcnResStatsPortlet")
        {
        }

        /// <summary>
        /// Exposed through the property so the base class and the column factories below read one
        /// table, built on each read in the current user's culture.
        /// </summary>
        protected override Dictionary<string, string> LocalizationForCells { get { return _localizationForCells; } }

        /// <summary>
        /// Keys built with nameof follow renames of CashRcnResultStatsModel properties, while the
        /// string keys name cells that have no model property of their own. Because the expression
        /// body builds a new dictionary on every read, a duplicate key here would make every read
        /// throw ArgumentException.
        /// </summary>
        protected static Dictionary<string, string> _localizationForCells => new Dictionary<string, string>
        {
            { "Bnk_Entries2ARCount", SR.Entries2ARCount },
            { "Bnk_Entries2MRCount", SR.Entries2MRCount },
            { nameof(CashRcnResultStatsModel.Bnk_EntriesOnStartCount), SR.EntriesOnStartCount },
            { nameof(CashRcnResultStatsModel.Bnk_RecOnStartCount), SR.RecOnStartCount },
            { nameof(CashRcnResultStatsModel.Bnk_NotRecOnStartCount), SR.NotRecOnStartCount },
            { nameof(CashRcnResultStatsModel.Bnk_ImportedCount), SR.ImportedCount },
            { nameof(CashRcnResultStatsModel.Bnk_EntriesCount), SR.EntriesCount },
            { nameof(CashRcnResultStatsModel.Bnk_NonReconciledCount), SR.NonReconciledCount },
            { nameof(CashRcnResultStatsModel.Bnk_AutoReconciledCount), SR.AutoReconciledCount },
            { nameof(CashRcnResultStatsModel.Bnk_ManualReconciledCount), SR.ManualReconciledCount },
            { nameof(CashRcnResultStatsModel.Bnk_ProposalsCount), SR.ProposalsCount },
            { nameof(CashRcnResultStatsModel.Bnk_Remaining), SR.Remaining },
            { "Bnk_ReconciledARMRMultipleInfo", SR.Reconciled_AR_MR_MultipleInfo },
            { "Bnk_ImportedCount2ARCount", SR.CRemainingCount2ARCount },
            { "Bnk_ImportedCount2MRCount", SR.CRemainingCount2MRCount },
            { "Bnk_ImportedCount2ARMRMultiChart", SR.MCRemainingCount2AR_MR },

            { "Bnk_EntityName", SR.EntityCode },
            { "Bnk_NonReconciledCountWithBtn", SR.NonReconciledCountWithBtn },

            { "Opp_Entries2ARCount", SR.Cf_Entries2ARCount },
            { "Opp_Entries2MRCount", SR.Cf_Entries2MRCount },
            { nameof(CashRcnResultStatsModel.Opp_EntriesOnStartCount), SR.Cf_EntriesOnStartCount },
            { nameof(CashRcnResultStatsModel.Opp_RecOnStartCount), SR.Cf_RecOnStartCount },
            { nameof(CashRcnResultStatsModel.Opp_NotRecOnStartCount), SR.Cf_NotRecOnStartCount },
            { nameof(CashRcnResultStatsModel.Opp_ImportedCount), SR.Cf_ImportedCount },
            { nameof(CashRcnResultStatsModel.Opp_EntriesCount), SR.Cf_EntriesCount },
            { nameof(CashRcnResultStatsModel.Opp_NonReconciledCount), SR.Cf_NonReconciledCount },
            { nameof(CashRcnResultStatsModel.Opp_AutoReconciledCount), SR.Cf_AutoReconciledCount },
            { nameof(CashRcnResultStatsModel.Opp_ManualReconciledCount), SR.Cf_ManualReconciledCount },
            { nameof(CashRcnResultStatsModel.Opp_ProposalsCount), SR.Cf_ProposalsCount },
            { nameof(CashRcnResultStatsModel.Opp_Remaining), SR.Cf_Remaining },
            { "Opp_ReconciledARMRMultipleInfo", SR.Cf_Reconciled_AR_MR_MultipleInfo },
            { "Opp_ImportedCount2ARCount", SR.Cf_CRemainingCount2ARCount },
            { "Opp_ImportedCount2MRCount", SR.Cf_CRemainingCount2MRCount },
            { "Opp_ImportedCount2ARMR", SR.Cf_MCRemainingCount2AR_MR },
        };

        protected override void FillCollumnsForBank()
        {
            // Runs the inherited bank column setup first, so the two columns below are added after
            // the base's bank columns.
            base.FillCollumnsForBank();
            // Shows AccountName as a link whose target is the row's LinkOnDimentionEntity value
            // followed directly by its AccountId, with nothing between the two placeholders.
            AddColumn("Bnk_EntityName",
                () => LocalizationForCells["Bnk_EntityName"],
                GridBuilder.LinkColumn(t => t.AccountName, () => "[[data.LinkOnDimentionEntity]][[data.AccountId]]")
            );
            // Link to the manual reconciliation Index action, which the button below opens.
            var urlOfMrTable = ControllerTools.GetControllerActionLink<ManualRcnController>(c => nameof(c.Index), true);
            // Strongly typed path to Account.Id on ManualRcnBnkFlowStatement, so a rename there
            // changes the filter field instead of leaving a stale string.
            var prop = PropertyPathInfo.Create<ManualRcnBnkFlowStatement, object>(t => t.Account.Id);
            // Turned into text and URL-encoded below because it is sent along with the link as the
            // filter field.
            var propId = prop.ToString();
            // The GoToMr button runs openMrWithFilter to open manual reconciliation filtered on
            // Account.Id equal to the row's AccountId; for example, a row with AccountId 42 opens
            // the page filtered on Account.Id = 42. SetCondition ties the button to the anyNonRec
            // script over Bnk_NonReconciledCount, with an info cell showing that count. The
            // trailing array makes the grid fetch Bnk_NonReconciledCount, which the cell key alone
            // does not name.
            AddColumn("Bnk_NonReconciledCountWithBtn",
                () => LocalizationForCells["Bnk_NonReconciledCountWithBtn"],
                GridBuilder.ButtonColumn("GoToMr", GetScript("openMrWithFilter", new { url = urlOfMrTable, filterOperator = FilterOperator.Equal.ToStringEnum(), filterField = HttpUtility.UrlEncode(propId), dataField = nameof(CashRcnResultStatsModel.AccountId) }))
                    .SetCondition(GetScript("anyNonRec", new { field = nameof(CashRcnResultStatsModel.Bnk_NonReconciledCount) }), GridBuilder.InfoColumn(t => t.Bnk_NonReconciledCount).Done()),
                new Expression<Func<CashRcnResultStatsDto, object>>[] { t => t.Bnk_NonReconciledCount });
        }
    }
}
