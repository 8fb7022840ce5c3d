/*
 * Hidden bank transaction grid for the ManualRcn screen. It binds the shared bank transaction base
 * to MnlRcnBankTransactionIndexModel and ManualRcnBnkFlowStatement, so its filter reloads use the
 * ManualRcn statement helper.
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
    public class MnlRcnBankTransactionController : BaseRcnBankTransactionController<MnlRcnBankTransactionIndexModel, ManualRcnBnkFlowStatement>
    {
        /// <summary>
        /// Only forwards the edit controller helper to the base.
        /// </summary>
        public MnlRcnBankTransactionController(Lazy<IBaseEditControllerHelper<BankTransaction, BankTransaction, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}
