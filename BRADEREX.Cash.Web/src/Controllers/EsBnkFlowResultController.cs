/*
 * Controller for results of manual reconciliation between bank transactions and cash flows in the
 * Es format. It sits in a hidden task category and passes its edit helper, result repository and
 * result helper on to BaseRcnBnkFlowResultController, which does the work. The only override maps
 * filter property paths on the statement search index model to the matching properties on
 * RcnBnkFlowResult.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using BRADEREX.Cash.Web.Models.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Класс-контроллер для представления результатов выполнения ручной сверки по флоу в формате Es
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.None, savedConfigSuffix: "*")]
    public class EsBnkFlowResultController : BaseRcnBnkFlowResultController
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public EsBnkFlowResultController(Lazy<IBaseEditControllerHelper<RcnBnkFlowResult, RcnBnkFlowResultVM, long>> controllerHelper,
            MiroLin.Tech.BL.RecEngine.IRcnResultBaseRepository<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnEngineStat, CashRcnProcess, CashRcnRule, AccountBalanceBnk, AccountBalanceCf, Account2Cash, Account2Cash, BankTransactionOrigin, CashFlowOrigin, RcnBnkFlowResultRights> rcnResultRepo,
            Lazy<IRcnABResultControllerHelper<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>> rcnResultHelper) 
            : base(controllerHelper, rcnResultRepo, rcnResultHelper)
        {
        }

        /// <summary>
        /// Keys are paths on EntrySearchRcnBnkFlowStatement and values are paths on
        /// RcnBnkFlowResult. Account.Id maps to Account.Id, TrnDate maps to ReconciliationDate, and
        /// ResTp of type RcnTypeExtended maps to ResTp of type RcnType.
        /// </summary>
        protected override Dictionary<string, string> GetPPIsFilterMapFromIndexModel2RcnResult()
        {
            // The cast to string turns each PropertyPathInfo into its path text, which serves as
            // the dictionary key or value.
            var pathStatement = (string)PropertyPathInfo.Create<EntrySearchRcnBnkFlowStatement, long>(filter => filter.Account.Id);
            var pathMatching = (string)PropertyPathInfo.Create<RcnBnkFlowResult, long>(filter => filter.Account.Id);

            var dateStatement = (string)PropertyPathInfo.Create<EntrySearchRcnBnkFlowStatement, DateTime>(filter => filter.TrnDate);
            var dateMatching = (string)PropertyPathInfo.Create<RcnBnkFlowResult, DateTime>(filter => filter.ReconciliationDate);

            var resTpStatement = (string)PropertyPathInfo.Create<EntrySearchRcnBnkFlowStatement, RcnTypeExtended>(filter => filter.ResTp);
            var resTpMatching = (string)PropertyPathInfo.Create<RcnBnkFlowResult, RcnType>(filter => filter.ResTp);

            // Dictionary.Add throws ArgumentException on a duplicate key, so each statement path
            // must be different. The three used here are.
            var res = new Dictionary<string, string>();
            res.Add(pathStatement, pathMatching);
            res.Add(dateStatement, dateMatching);
            res.Add(resTpStatement, resTpMatching);
            return res;
        }
    }
}
