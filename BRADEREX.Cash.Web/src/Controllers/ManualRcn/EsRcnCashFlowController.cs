/*
 * Hidden cash flow grid for the EntrySearch screen. It binds the shared cash flow base to
 * EsRcnCashFlowIndexModel and EntrySearchRcnBnkFlowStatement, so its filter reloads use the
 * EntrySearch statement helper.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.Web.Controllers.ManualRcn
{
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.None)]
    public class EsRcnCashFlowController : BaseRcnCashFlowStatementController<EsRcnCashFlowIndexModel, EntrySearchRcnBnkFlowStatement>
    {
        /// <summary>
        /// Only forwards the edit controller helper to the base.
        /// </summary>
        public EsRcnCashFlowController(Lazy<IBaseEditControllerHelper<CashFlow, CashFlow, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}
