using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;

using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Le repository des règles de substitution d'un code de budget.
    /// </summary>
    public class BudgetCodeSubstitutionRuleRepository : BestMatchTriangleRepository<BudgetCodeSubstitutionRule, int, Account2Cash>, IBudgetCodeSubstitutionRuleRepository
    {
        /// <inheritdoc/>
        protected override bool CheckExisting(BudgetCodeSubstitutionRule entity, IQueryable<BudgetCodeSubstitutionRule> query)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Duplicates are looked for at the same level of precision as the entity: same flow
            // code, else same subcategory without code, else neither.
            query = entity.FlowCode != null
                        ? query.Where(r => r.FlowCode.Id == entity.FlowCode.Id)
                        : entity.FlowSubcategory != null
                            ? query.Where(r => r.FlowSubcategory.Id == entity.FlowSubcategory.Id && r.FlowCode == null)
                            : query.Where(r => r.FlowSubcategory == null && r.FlowCode == null);

            // With a field set, a duplicate must share both the field and the value; without a
            // field, only rules without a field count.
            query = entity.CashFlowField != null
                        ? query.Where(r => r.CashFlowField == entity.CashFlowField && r.CashFlowFieldValue == entity.CashFlowFieldValue)
                        : query.Where(r => r.CashFlowField == null);

            return base.CheckExisting(entity, query);
        }

        /// <summary>
        /// Gets default budget code by existing rules.
        /// </summary>
        /// <param name="cashFlow">The cashFlow.</param>
        /// <returns>First budget code by searching rules which is not null or null if not found.</returns>
        public BudgetCode GetDefaultBudgetCode(CashFlow cashFlow)
        {
            var newCashFlowExt = new EntityWithExtenders<CashFlow, long>
            {
                Entity = cashFlow
            };

            // Every extender type of the cash flow is registered with a null instance so that
            // field paths into extenders can still be resolved.
            foreach (var type in MappingConvention.GetExtendesTypes(typeof(CashFlow)))
            {
                newCashFlowExt.AddExtender(type, null);
            }

            return GetDefaultBudgetCode(newCashFlowExt);
        }

        /// <inheritdoc />
        public BudgetCode GetDefaultBudgetCode(EntityWithExtenders<CashFlow, long> cashFlow)
        {
            if (cashFlow?.Entity == null)
            {
                throw new ArgumentNullException(nameof(cashFlow));
            }

            var rules = GetRules(cashFlow.Entity.Account, cashFlow.Entity.FlowCode);

            BudgetCode emptyRuleAsDefault = null;

            foreach (var rule in rules)
            {
                // A rule with no field value is never tested against the cash flow; the last such
                // rule seen becomes the fallback budget code.
                if (string.IsNullOrWhiteSpace(rule.CashFlowFieldValue))
                {
                    emptyRuleAsDefault = rule.BudgetCode;
                    continue;
                }

                // The first rule whose field value is found in the cash flow wins, so the order of
                // the rules returned decides the result.
                var contains = StringToSearchResolver.IsPropertyContainsStringToSearch(
                    cashFlow,
                    rule.CashFlowField,
                    rule.CashFlowFieldValue,
                    rule.IsSubstring,
                    rule.StartPosition);

                if (contains)
                {
                    return rule.BudgetCode;
                }
            }

            return emptyRuleAsDefault;
        }

        /// <summary>
        /// Gets ordered BudgetCodeSubstitutionRules by specific account and flow code.
        /// If 'flowCode' parameter is null or not found then method returns a list of rules by specific account and null in FlowCode property.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="flowCode">The flow code.</param>
        /// <returns>List of rules convenient for account and flowCode.</returns>
        private IReadOnlyCollection<BudgetCodeSubstitutionRule> GetRules(Account2Cash account, FlowCode flowCode)
        {
            IReadOnlyCollection<BudgetCodeSubstitutionRule> rules = new List<BudgetCodeSubstitutionRule>();
            if (account == null)
            {
                return rules;
            }

            if (flowCode != null)
            {
                // A rule matches if it names this flow code, or if it names this flow code's
                // subcategory and leaves the flow code empty.
                var rulesBflowCode = Queryable.Where(r => r.FlowCode.Id == flowCode.Id || (r.FlowSubcategory.Id == flowCode.FlowSubcategory.Id && r.FlowCode == null));
                rules = GetAllByAccount(account.Master, rulesBflowCode);
                if (rules.Count > 0)
                {
                    return rules;
                }
            }

            // Rules with neither flow code nor subcategory are used only when no code or
            // subcategory rule exists for the account.
            var rulesWithoutCode = Queryable.Where(r => r.FlowCode == null && r.FlowSubcategory == null);
            return GetAllByAccount(account.Master, rulesWithoutCode);
        }
    }
}
