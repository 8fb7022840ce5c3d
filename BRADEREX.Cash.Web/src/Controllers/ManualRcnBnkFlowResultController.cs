/*
 * Shows the results of reconciling bank transactions against cash flows as a hidden grid screen.
 * IndexByFilters prepares a filter model, adds an account condition when an account is given, and
 * opens the base Index with it. The property-path map pairs paths on the manual reconciliation
 * statement with the matching paths on the result.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// The results of the cash manual reconciliation (bank transactions to cash flows).
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.None, savedConfigSuffix: "*")]
    public class ManualRcnBnkFlowResultController : BaseRcnBnkFlowResultController
    {
        /// <summary>
        /// All three dependencies go to the base unchanged, and the Lazy wrappers put off creating
        /// the helpers until first use.
        /// </summary>
        public ManualRcnBnkFlowResultController(Lazy<IBaseEditControllerHelper<RcnBnkFlowResult, RcnBnkFlowResultVM, long>> controllerHelper,
            ICashRcnResultBaseRepository rcnResultRepo,
            Lazy<IRcnABResultControllerHelper<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>> rcnResultHelper)
            : base(controllerHelper, rcnResultRepo, rcnResultHelper)
        {
        }

        /// <summary>Opens the results narrowed to one account (none: all accounts).</summary>
        public ActionResult IndexByFilters(string accountId, GridFilterModel filterModel)
        {
            // The parameter has no default, so a missing model throws before any filter is built.
            if (filterModel == null) throw new ArgumentNullException(nameof(filterModel));
            // The list is created when absent so the account condition can be appended to it.
            if (filterModel.Filters == null) filterModel.Filters = new List<ConfigurationFilterItem>();
            // A null or empty accountId leaves the caller's filters as they are. The operator
            // argument is null here, where ManualRcnController passes the Equal operator string.
            if (!string.IsNullOrEmpty(accountId))
                filterModel.Filters.Add(GridControllerHelper.GetIndexFilterParameter(accountId, PropertyPathInfo.New<RcnBnkFlowResult>(p => p.Account.Id), null));
            // Index gets null for its first two arguments and receives the prepared model by name.
            return Index(null, null, filterModel: filterModel);
        }

        /// <summary>Maps the manual reconciliation statement's filters to the result's properties.</summary>
        protected override Dictionary<string, string> GetPPIsFilterMapFromIndexModel2RcnResult()
        {
            // Both keys and values are path strings. Account.Id maps to itself, while the
            // statement's TrnDate maps to the result's ReconciliationDate, so a transaction-date
            // filter becomes a reconciliation-date filter. A path that is not a key has no entry.
            return new Dictionary<string, string>
            {
                { PropertyPathInfo.Create<ManualRcnBnkFlowStatement, long>(x => x.Account.Id), PropertyPathInfo.Create<RcnBnkFlowResult, long>(x => x.Account.Id) },
                { PropertyPathInfo.Create<ManualRcnBnkFlowStatement, DateTime>(x => x.TrnDate), PropertyPathInfo.Create<RcnBnkFlowResult, DateTime>(x => x.ReconciliationDate) },
            };
        }
    }
}
