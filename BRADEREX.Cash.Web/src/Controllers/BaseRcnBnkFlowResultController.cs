using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.RecEngine;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.Reconciliation;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Bank-to-flow result controller: binds the two-grid result base to bank transactions as side one and cash
    /// flows as side two, with RcnBnkFlow2Bnk and RcnBnkFlow2Flow as their links.
    /// </summary>
    public abstract class BaseRcnBnkFlowResultController :
        BaseTwoGridRcnResultController<RcnBnkFlowResult, RcnBnkFlowResultVM, long, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow,
            RcnBnkFlowResultIndexModel, RcnBnkFlowResultViewModelConfigurator, RcnBnkFlowResultRights, RcnBnkFlowResult, CashRcnEngineStat, CashRcnProcess, CashRcnRule,
            AccountBalanceBnk, AccountBalanceCf, Account2Cash, Account2Cash, BankTransactionOrigin, CashFlowOrigin>
    {
        protected BaseRcnBnkFlowResultController(Lazy<IBaseEditControllerHelper<RcnBnkFlowResult, RcnBnkFlowResultVM, long>> controllerHelper,
            IRcnResultBaseRepository<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnEngineStat, CashRcnProcess, CashRcnRule, AccountBalanceBnk, AccountBalanceCf, Account2Cash, Account2Cash, BankTransactionOrigin, CashFlowOrigin, RcnBnkFlowResultRights> rcnResultRepo,
            Lazy<IRcnABResultControllerHelper<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>> rcnResultHelper)
            : base(controllerHelper, rcnResultRepo, rcnResultHelper)
        {
        }

        /// <summary>
        /// Accepts a proposition through the Cash repository's manual process, in the posted mode (recMode), copy scheme
        /// (copySchemeId) and target cash flow of the Keep mode (targetCfId).
        /// </summary>
        protected override RcnBnkFlowResult AcceptPropositionResult(long id, DateTime? rcnDate, int ver)
        {
            T Posted<T>(string name) => (T)(ValueProvider.GetValue(name)?.ConvertTo(typeof(T)) ?? default(T));
            return ((ICashRcnResultBaseRepository)RcnResultRepo).AcceptPropositionResult(id, rcnDate, ver, Posted<ManRecMode>("recMode"), Posted<long>("copySchemeId"), Posted<long>("targetCfId"));
        }

        /// <summary>One result id per account of the reconciliation job (the smallest), so the job's accounts list once each.</summary>
        protected override List<long> GetRecResultsIdsOfRcnJob(long jobId)
        {
            return IocContainer.Get<IRepository<RcnBnkFlowResult, long>>().Queryable
                .Where(r => r.Run.Job.Id == jobId)
                .GroupBy(o => o.Account.Id)
                .Select(g => g.Min(x => x.Id))
                .ToList();
        }
    }
}
