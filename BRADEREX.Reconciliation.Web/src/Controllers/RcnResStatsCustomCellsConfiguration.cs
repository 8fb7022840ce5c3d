/*
 * Supplies the column set and cell captions for a reconciliation result statistics grid, on top of
 * a generic predefined custom-cell grid base. The base gets a grid code, an RcnResStatsGridBuilder
 * and a portlet name. A caption table maps bank-side (Bnk_) and opposite-side (Opp_) cell keys to
 * localized SR strings. The bank-side column setup then adds two columns of its own: an account
 * name link and a button that opens manual reconciliation filtered by the row's account.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using System.Web;
using BRADEREX.Reconciliation.BL.Data;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Controllers.ManualRcn;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    public class RcnResStatsCustomCellsConfiguration :
        RcnResultStatsPredefinedCustomCellGridBase<
        RcnResultStatsFilter, Account2Rec,
        RcnResultStatsFilterDto, RcnStatsDateFilterType,
        RcnResultStatsModel, RcnResultStatsDto,
        RcnResultStatsRights>
    {

        /// <summary>
        /// The first and third arguments are plain string codes, and each instance gets its own new
        /// grid builder.
        /// </summary>
        public RcnResStatsCustomCellsConfiguration()
            : base("RCN_RES_STATS", new RcnResStatsGridBuilder(), "RcnResStatsPortlet")
        {
        }

        /// <summary>
        /// Being expression-bodied, this property builds a new dictionary on every read, so the SR
        /// strings are read at lookup time. A repeated key would throw ArgumentException on that
        /// read, not at startup. Keys written with nameof are checked against RcnResultStatsModel
        /// at compile time; string-literal keys are not.
        /// </summary>
        protected static Dictionary<string, string> _localizationForCells => new Dictionary<string, string>()
        {
            { "Bnk_Entries2ARCount", SR.Entries2ARCount },
            { "Bnk_Entries2MRCount", SR.Entries2MRCount },
            { nameof(RcnResultStatsModel.Bnk_EntriesOnStartCount), SR.EntriesOnStartCount },
            { nameof(RcnResultStatsModel.Bnk_RecOnStartCount), SR.RecOnStartCount },
            { nameof(RcnResultStatsModel.Bnk_NotRecOnStartCount), SR.NotRecOnStartCount },
            { nameof(RcnResultStatsModel.Bnk_ImportedCount), SR.ImportedCount },
            { nameof(RcnResultStatsModel.Bnk_EntriesCount), SR.EntriesCount },
            { nameof(RcnResultStatsModel.Bnk_NonReconciledCount), SR.NonReconciledCount },
            { nameof(RcnResultStatsModel.Bnk_AutoReconciledCount), SR.AutoReconciledCount },
            { nameof(RcnResultStatsModel.Bnk_ManualReconciledCount), SR.ManualReconciledCount },
            { nameof(RcnResultStatsModel.Bnk_ProposalsCount), SR.ProposalsCount },
            { nameof(RcnResultStatsModel.Bnk_Remaining), SR.Remaining },
            { "Bnk_ReconciledARMRMultipleInfo", SR.Reconciled_AR_MR_MultipleInfo },
            { "Bnk_ImportedCount2ARCount", SR.CRemainingCount2ARCount },
            { "Bnk_ImportedCount2MRCount", SR.CRemainingCount2MRCount },
            { "Bnk_ImportedCount2ARMRMultiChart", SR.MCRemainingCount2AR_MR },
            { "Bnk_EntityName", SR.EntityCode },
            { "Bnk_NonReconciledCountWithBtn", SR.NonReconciledCountWithBtn },

            { "Opp_Entries2ARCount", SR.GL_Entries2ARCount },
            { "Opp_Entries2MRCount", SR.GL_Entries2MRCount },
            { nameof(RcnResultStatsModel.Opp_EntriesOnStartCount), SR.GL_EntriesOnStartCount },
            { nameof(RcnResultStatsModel.Opp_RecOnStartCount), SR.GL_RecOnStartCount },
            { nameof(RcnResultStatsModel.Opp_NotRecOnStartCount), SR.GL_NotRecOnStartCount },
            { nameof(RcnResultStatsModel.Opp_ImportedCount), SR.GL_ImportedCount },
            { nameof(RcnResultStatsModel.Opp_EntriesCount), SR.GL_EntriesCount },
            { nameof(RcnResultStatsModel.Opp_NonReconciledCount), SR.GL_NonReconciledCount },
            { nameof(RcnResultStatsModel.Opp_AutoReconciledCount), SR.GL_AutoReconciledCount },
            { nameof(RcnResultStatsModel.Opp_ManualReconciledCount), SR.GL_ManualReconciledCount },
            { nameof(RcnResultStatsModel.Opp_ProposalsCount), SR.GL_ProposalsCount },
            { nameof(RcnResultStatsModel.Opp_Remaining), SR.GL_Remaining },
            { "Opp_ReconciledARMRMultipleInfo", SR.GL_Reconciled_AR_MR_MultipleInfo },
            { "Opp_ImportedCount2ARCount", SR.GL_CRemainingCount2ARCount },
            { "Opp_ImportedCount2MRCount", SR.GL_CRemainingCount2MRCount },
            { "Opp_ImportedCount2ARMR", SR.GL_MCRemainingCount2AR_MR },
        };

        /// <summary>
        /// Every indexer lookup through this property, such as those in the caption lambdas below,
        /// rebuilds the whole caption dictionary.
        /// </summary>
        protected override Dictionary<string, string> LocalizationForCells => _localizationForCells;

        protected override void FillCollumnsForBank()
        {
            // Runs first so the predefined bank columns are set up before the two extra columns
            // below are added.
            base.FillCollumnsForBank();
            // Link to the Index action of ManualRcnController; it is passed to the button script
            // as link.
            var link = ControllerTools.GetControllerActionLink<ManualRcnController>(c => nameof(c.Index), true);
            // Text form of the Account.Id path on ManualRcnBnkGlStatement; it is URL-encoded
            // before being handed to the button script.
            var accountIdField = PropertyPathInfo.Create<ManualRcnBnkGlStatement, object>(t => t.Account.Id).ToString();
            // The caption is resolved lazily through the lambda; the link template is built from
            // the row's LinkOnDimentionEntity and AccountId values through the double-bracket
            // placeholders.
            AddColumn("Bnk_EntityName",()=> LocalizationForCells["Bnk_EntityName"],
                GridBuilder.LinkColumn(t => t.AccountName, () => $"[[data.LinkOnDimentionEntity]][[data.AccountId]]"));
            // The openMrWithFilter script gets the manual reconciliation link, the default
            // FilterOperator value as a string, the encoded Account.Id path and "AccountId" as the
            // row field whose value is used. SetCondition pairs the button with an anyNonRec check
            // on Bnk_NonReconciledCount and with an info column that shows that count. The final
            // array declares Bnk_NonReconciledCount as the DTO field this column needs.
            AddColumn("Bnk_NonReconciledCountWithBtn", () => LocalizationForCells["Bnk_NonReconciledCountWithBtn"],
            GridBuilder.ButtonColumn(SR.GoToMr, GetScript("openMrWithFilter", new { link, filterOperator = default(FilterOperator).ToStringEnum(), field = HttpUtility.UrlEncode(accountIdField), valueField = "AccountId" }))
                .SetCondition(GetScript("anyNonRec", new { field = nameof(RcnResultStatsModel.Bnk_NonReconciledCount) }),
                GridBuilder.InfoColumn(t => t.Bnk_NonReconciledCount).Done()),
            new Expression<Func<RcnResultStatsDto, object>>[] { t => t.Bnk_NonReconciledCount });

        }
    }
}
