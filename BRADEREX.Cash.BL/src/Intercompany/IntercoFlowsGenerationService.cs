/*
 * Marks cash flows as intercompany flows after a reconciliation run. The public entry loads the
 * run's reconciliation results and resyncs flows already flagged Interco. Then, for each
 * generation rule that has both a debit and a credit reconciliation rule, it handles every result
 * produced by either of them. Each result must pair one bank transaction with one cash flow. The
 * bank transaction's field, chosen by the account's string-to-search rule, is matched against each
 * generation setting, and a match writes interco data onto the cash flow, updates it and syncs its
 * interco flows.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Helpers;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Linq;

namespace BRADEREX.Cash.BL.Intercompany
{
    /// <summary>
    /// Implementation of the <see cref="IIntercoFlowsGenerationService"/> interface.
    /// </summary>
    public class IntercoFlowsGenerationService : IIntercoFlowsGenerationService
    {
        private readonly IRepository<IntercoFlowsGenerationRule, long> _genRuleRepo;
        private readonly IRepository<RcnBnkFlowResult, long> _cashRcnResRepo;
        private readonly BRADEREX.Cash.BL.Data.ICashFlowRepository _cashFlowRepo;
        private readonly IStringToSearchRuleRepository _strToSrchRuleRepo;

        public IntercoFlowsGenerationService(
            IRepository<IntercoFlowsGenerationRule, long> genRuleRepo,
            IRepository<RcnBnkFlowResult, long> cashRcnResRepo,
            ICashFlowRepository cashFlowRepo,
            IStringToSearchRuleRepository strToSrchRuleRepo)
        {
            _genRuleRepo = genRuleRepo ?? throw new ArgumentNullException(nameof(genRuleRepo));
            _cashRcnResRepo = cashRcnResRepo ?? throw new ArgumentNullException(nameof(cashRcnResRepo));
            _cashFlowRepo = cashFlowRepo ?? throw new ArgumentNullException(nameof(cashFlowRepo));
            _strToSrchRuleRepo = strToSrchRuleRepo ?? throw new ArgumentNullException(nameof(strToSrchRuleRepo));
        }

        /// <summary>
        /// Analyzes all credit and debit reconciliation rules in all the intercompany flows generation rules in the DB
        /// to see which rules must be processed for the provided reconciliation results (every result belongs to some reconciliation rule)
        /// </summary>
        public void ProcessIntercoFlowsGeneration(OperationRegistry operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            // Only results whose Run has the operation's Id are loaded. ToList materializes them
            // once, so both loops below reuse the same list.
            var rcnResults = _cashRcnResRepo.Queryable.Where(e => operation.Id == e.Run.Id).ToList();

            // Synchronize all existing interco flows
            // Because the data might be edited.
            foreach (var intercoFlow in rcnResults
                .SelectMany(r => r.Entities2)
                .Select(y => y.Ent)
                .Where(x => x.Interco)
                .ToList())
            {
                _cashFlowRepo.SyncIntercoFlowsState(intercoFlow);
            }

            // Every generation rule is loaded. Rules that lack either reconciliation rule are
            // skipped by the next check.
            var genRules = _genRuleRepo.Queryable.ToList();

            foreach (var genRule in genRules)
            {
                if (genRule.DebitRule == null || genRule.CreditRule == null)
                    continue;

                // Processing rules run by recengine
                foreach (var rcnResult in rcnResults
                    .Where(x => x.Rule.Id == genRule.DebitRule.Id
                        || x.Rule.Id == genRule.CreditRule.Id))
                {
                    // Where yields each result at most once, so a result whose rule is both the
                    // debit and the credit rule is processed once per generation rule.
                    ProcessIntercoFlowsGeneration(genRule, rcnResult);
                }
            }
        }

        /// <summary>
        /// Throws BLException unless Entities1 holds exactly one bank transaction and Entities2
        /// exactly one cash flow. It also throws when the account's master has no string-to-search
        /// rule. A field value that is null or not a string ends processing without error.
        /// </summary>
        private void ProcessIntercoFlowsGeneration(IntercoFlowsGenerationRule genRule, RcnBnkFlowResult rcnResult)
        {
            var bankTrnAndFlowInRelation = rcnResult.Entities1;
            var bankTrnHasTwinFlow = rcnResult.Entities2;

            if (bankTrnAndFlowInRelation.Count != 1 || bankTrnHasTwinFlow.Count != 1)
                throw new BLException("Reconciliation Rule must have \"one to one\" grouping type to generate intercompany flows");

            var bankTrn = bankTrnAndFlowInRelation.Single().Ent;
            var cashFlow = bankTrnHasTwinFlow.Single().Ent;
            var acc = bankTrn.Account;
            var stringRule = _strToSrchRuleRepo.GetByAccount(acc.Master);

            if (stringRule == null)
                throw new BLException("Cannot find String to Search Rule for account: " + acc.Master.Code);

            // The field read from the bank transaction is the one named by the rule's
            // BankTrnField.
            var propVal = StringToSearchResolver.GetPropertyValue(bankTrn, stringRule.BankTrnField) as string;

            if (propVal == null)
                return;

            foreach (var setting in genRule.GenerationSettings)
            {
                // A setting applies only when the field contains its StringToSearch under the
                // rule's substring mode and start position, and the bank transaction's account is
                // the setting's Acc. Every matching setting is applied in turn, so later matches
                // overwrite the values written by earlier ones.
                if (StringToSearchResolver.ContainsStringToSearch(propVal, setting.StringToSearch, stringRule.IsSubstring, stringRule.StartPosition)
                    && acc.Id == setting.Acc.Id)
                {
                    ProcessIntercoFlowsGeneration(cashFlow, setting);
                }
            }
        }

        void ProcessIntercoFlowsGeneration(CashFlow cashFlow, GenerationSetting setting)
        {
            // With a chart, routes are built from the flow's direction; otherwise the setting's
            // own interco accounts are copied and the chart flag and routes are cleared.
            if (setting.Owner.IntercoChart != null)
            {
                cashFlow.UseIntercoChart = true;
                // Route and VirtualRoute come from the setting for the flow's IsDebit side.
                cashFlow.Route = setting.GetRouteStr(cashFlow.IsDebit);
                cashFlow.VirtualRoute = setting.GetVirtualRouteStr(cashFlow.IsDebit);
            }
            else
            {
                cashFlow.UseIntercoChart = false;
                cashFlow.Route = null;
                cashFlow.VirtualRoute = null;
                // Without a chart the flow takes the setting's IAcc and ICAcc directly.
                cashFlow.IAcc = setting.IAcc;
                cashFlow.ICntpAcc = setting.ICAcc;
            }

            // Set interco flow properties
            cashFlow.Interco = true;
            // Counterpart company and debit/credit codes are copied in both branches.
            cashFlow.ICntpCmp = setting.Company;
            cashFlow.IDbCode = setting.IDbCd;
            cashFlow.ICrCode = setting.ICrCd;

            // The flow is updated first and then passed to SyncIntercoFlows with its interco
            // fields already set.
            _cashFlowRepo.Update(cashFlow);
            _cashFlowRepo.SyncIntercoFlows(cashFlow);
        }
    }
}
