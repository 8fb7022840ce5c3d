/*
 * Hidden bank transaction grid for the EntrySearch screen. It binds the shared bank transaction
 * base to EsRcnBankTransactionIndexModel and EntrySearchRcnBnkFlowStatement, so its filter reloads
 * go through the EntrySearch statement helper.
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
    public class EsRcnBankTransactionController : BaseRcnBankTransactionController<EsRcnBankTransactionIndexModel, EntrySearchRcnBnkFlowStatement>
    {
        /// <summary>
        /// Only forwards the edit controller helper to the base.
        /// </summary>
        public EsRcnBankTransactionController(Lazy<IBaseEditControllerHelper<BankTransaction, BankTransaction, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}
