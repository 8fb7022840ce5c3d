/*
 * A manual-reconciliation info-panel model that runs the base initialization, then renders the
 * _CashEsInfoPanel view and makes sure the discrepancy list is never null.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using BRADEREX.Cash.Web.Helpers;

#nullable enable
namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class CashEsRcnInfoModel : BaseCashRcnInfoModel<EntrySearchRcnBnkFlowStatement>
    {
        public override void Init(ControllerContext context, GridFilterModel filterModel)
        {
            // The base runs first, so the view name and the discrepancy default set here take
            // effect over anything it set.
            base.Init(context, filterModel);
            RenderViewName = "_CashEsInfoPanel";
            // An existing list is kept; only a null one is replaced by an empty list.
            Discrepancy = Discrepancy ?? new List<DiscrepancyInfo>();
        }
    }
}
