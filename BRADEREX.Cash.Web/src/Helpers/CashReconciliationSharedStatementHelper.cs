/*
 * Turns the filters of a shared bank and flow statement into filters for each side's grid and
 * reads back selected filter values. Two lazily built rule maps rename statement properties to
 * each side's entity paths or drop them. ReConfigureGridFilter first rewrites a "not reconciled"
 * result-type choice into null tests and then lets the base class apply a rule map. The
 * grid-hiding checks read the EntriesToSearch choice, and the filter-item getters pick the first
 * filter on a property path that passes an operator test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine.Helpers;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace BRADEREX.Cash.Web.Helpers
{
    /// <summary>
    /// Maps the filters of a cash reconciliation screen's shared statement to its two grids: bank transactions (A)
    /// and cash flows (B). Fields both sides hold under the same name pass with the class id; the search's own
    /// fields go to the side that has them and are dropped on the other.
    /// </summary>
    public abstract class CashReconciliationSharedStatementHelper<TStatement>
        : BaseReconciliationSharedStatementHelper<TStatement, long, BankTransaction, CashFlow, Account2Cash, CashDiscrepancyLimit, CashDiscrepancyApplicability>
        where TStatement : BnkFlowBaseStatement
    {
        /// <summary>
        /// Built on first request and then reused; as static fields of a generic class, each closed
        /// statement type keeps its own pair, shared by all its instances.
        /// </summary>
        private static Dictionary<string, string> _entityAPropertyPathRules;
        private static Dictionary<string, string> _entityBPropertyPathRules;

        /// <summary>
        /// Marks a bare property name in a path, for example F("BnkIsDebit") gives "#BnkIsDebit".
        /// </summary>
        private static string F(string name) => "#" + name;

        public override IReadOnlyDictionary<string, string> GetEntityAPropertyPathRules()
        {
            // The bank side renames the Bnk-prefixed fields to BankTransaction's own names and
            // sends ResTp through the results, e.g. "#ResTp" becomes "#Results.Result.ResTp".
            // EntriesToSearch, Status, the Flow-prefixed fields and the three group fields map to
            // empty paths under this side's class id. BTC has no rule here, unlike on side B.
            return _entityAPropertyPathRules ?? (_entityAPropertyPathRules = new Dictionary<string, string>
            {
                { SharedStatementClassId, EntAStatementClassId },
                { F(nameof(EntrySearchRcnBnkFlowStatement.BnkIsDebit)), F(nameof(BankTransaction.IsDebit)) },
                { F(nameof(EntrySearchRcnBnkFlowStatement.BnkChequeNB)), F(nameof(BankTransaction.ChequeNB)) },
                { F(nameof(EntrySearchRcnBnkFlowStatement.BnkDescription)), F(nameof(BankTransaction.Description)) },
                { F(nameof(EntrySearchRcnBnkFlowStatement.ResTp)), F(nameof(BankTransaction.Results)) + ".Result.ResTp" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.EntriesToSearch)), "" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.Status)), "" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.FlowIsDebit)), "" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.FlowDescription)), "" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.FlowReference)), "" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.AccountGroup)), "" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.CompanyGroup)), "" },
                { EntAStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.BankGroup)), "" },
            });
        }

        public override IReadOnlyDictionary<string, string> GetEntityBPropertyPathRules()
        {
            // Mirrors side A for cash flows: Flow-prefixed fields take CashFlow's names and ResTp
            // goes through the results the same way. EntriesToSearch, BTC, the Bnk-prefixed fields
            // and the three group fields map to empty paths. Status has no rule on this side.
            return _entityBPropertyPathRules ?? (_entityBPropertyPathRules = new Dictionary<string, string>
            {
                { SharedStatementClassId, EntBStatementClassId },
                { F(nameof(EntrySearchRcnBnkFlowStatement.FlowIsDebit)), F(nameof(CashFlow.IsDebit)) },
                { F(nameof(EntrySearchRcnBnkFlowStatement.FlowDescription)), F(nameof(CashFlow.Description)) },
                { F(nameof(EntrySearchRcnBnkFlowStatement.FlowReference)), F(nameof(CashFlow.Reference)) },
                { F(nameof(EntrySearchRcnBnkFlowStatement.ResTp)), F(nameof(CashFlow.Results)) + ".Result.ResTp" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.EntriesToSearch)), "" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.BTC)), "" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.BnkIsDebit)), "" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.BnkChequeNB)), "" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.BnkDescription)), "" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.AccountGroup)), "" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.CompanyGroup)), "" },
                { EntBStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.BankGroup)), "" },
            });
        }

        /// <summary>
        /// A null collection returns null without reaching the base class. Otherwise the
        /// result-type rewrite changes the caller's collection in place, adding an item when
        /// needed, before the rules are applied to it.
        /// </summary>
        protected override IReadOnlyCollection<ConfigurationFilterItem> ReConfigureGridFilter(ICollection<ConfigurationFilterItem> baseFilterItems, IReadOnlyDictionary<string, string> rules)
        {
            if (baseFilterItems == null)
                return null;
            PrepareRcnTypeFilter(baseFilterItems);
            return base.ReConfigureGridFilter(baseFilterItems, rules);
        }

        /// <summary>
        /// "Not reconciled" has no result row: alone it becomes a null test on the result type, with other types
        /// it joins them in an OR group as a null test on the result.
        /// </summary>
        private static void PrepareRcnTypeFilter(ICollection<ConfigurationFilterItem> baseFilterItems)
        {
            // Only the first item whose path ends in "#ResTp" is examined, and only its first
            // filter; that filter's value is a ';'-separated list whose empty parts are ignored.
            var resultTypeItem = baseFilterItems.FirstOrDefault(t => t.PropertyPath.EndsWith("#ResTp", StringComparison.InvariantCulture));
            var resultTypeFilter = resultTypeItem?.FilterList.FirstOrDefault();
            var resultTypeValues = resultTypeFilter?.FilterValue?.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            var notRecStrValue = RcnTypeExtended.NotReconciled.ToStringEnumVal();
            // No such item, no value, or no NotReconciled among the values leaves the filters
            // untouched.
            if (resultTypeValues == null || !resultTypeValues.Contains(notRecStrValue))
                return;
            // Example: a value of just NotReconciled sets the operator to Null and, below, an
            // empty value, so rows with no result type match. "Reconciliation;NotReconciled"
            // instead puts this item in OR group 1 with a new null test on Results.Result, and the
            // value below keeps only Reconciliation, so reconciled rows or rows with no result
            // match.
            if (resultTypeValues.Length == 1)
            {
                resultTypeFilter.Operator = FilterOperator.Null;
            }
            else
            {
                resultTypeItem.IsInOrGroup = true;
                resultTypeItem.OrGroupNumber = 1;
                baseFilterItems.Add(new ConfigurationFilterItem
                {
                    PropertyPath = resultTypeItem.PropertyPath.Replace("#ResTp", "#Results.Result"),
                    IsInOrGroup = true,
                    OrGroupNumber = 1,
                    FilterList = new List<FilterItem> { new FilterItem { Operator = FilterOperator.Null } }
                });
            }
            // Runs in both branches, so NotReconciled is removed from the value whichever rewrite
            // was made.
            resultTypeFilter.FilterValue = string.Join(";", resultTypeValues.Where(t => t != notRecStrValue));
        }

        /// <summary>The bank grid is hidden when the search looks in cash flows only.</summary>
        public override bool IsGridAHidden(IEnumerable<ConfigurationFilterItem> filters) => EntriesToSearchIs(filters, EntriesToSearch.CashFlows);

        /// <summary>The cash flow grid is hidden when the search looks in bank transactions only.</summary>
        public override bool IsGridBHidden(IEnumerable<ConfigurationFilterItem> filters) => EntriesToSearchIs(filters, EntriesToSearch.BankTransactions);

        /// <summary>
        /// The item is found by exact, culture-invariant path under the shared statement's class
        /// id, and only its first filter's value is compared, whatever its operator. With no item,
        /// or with Both, the result is false and neither grid is hidden.
        /// </summary>
        private static bool EntriesToSearchIs(IEnumerable<ConfigurationFilterItem> filters, EntriesToSearch value)
        {
            var pp = SharedStatementClassId + F(nameof(EntrySearchRcnBnkFlowStatement.EntriesToSearch));
            var item = filters.FirstOrDefault(t => string.Equals(pp, t.PropertyPath, StringComparison.InvariantCulture));
            return item != null && string.Equals(item.FilterList.FirstOrDefault()?.FilterValue, value.ToStringEnumVal(), StringComparison.InvariantCulture);
        }

        /// <summary>
        /// A null model or null Filters gives null. Otherwise it returns the first filter item,
        /// across all items on the given path, that meets the condition, or null if none does.
        /// </summary>
        private static FilterItem FirstFilter(GridFilterModel filterModel, PropertyPathInfo path, Func<FilterItem, bool> condition)
        {
            return filterModel?.Filters?.Where(f => f.PropertyPath == path).SelectMany(f => f.FilterList).FirstOrDefault(condition);
        }

        /// <summary>
        /// Any operator on the account id counts, negated ones included.
        /// </summary>
        public override FilterItem GetAccountExtIdFilterItem(GridFilterModel filterModel)
            => FirstFilter(filterModel, PropertyPathInfo.New<TStatement>(a => (object)a.Account.Id), _ => true);

        public override FilterItem GetCompanyExtIdFilterItem(GridFilterModel filterModel)
            => FirstFilter(filterModel, PropertyPathInfo.New<TStatement>(a => (object)a.Account.Master.AccOwner.Id), _ => true);

        /// <summary>Only a lower bound (not negated) of the transaction date counts.</summary>
        public override FilterItem GetTransactionDateFilterItem(GridFilterModel filterModel)
            => FirstFilter(filterModel, PropertyPathInfo.New<TStatement>(a => (object)a.TrnDate), fi => fi.Operator == FilterOperator.GreaterThanOrEqual && !fi.IsNot);

        /// <summary>
        /// Shared by the two reconciliation-date getters below, so both look at the same path.
        /// </summary>
        public override PropertyPathInfo GetReconciliationDatePPI()
            => PropertyPathInfo.New<TStatement>(a => (object)a.Results.Result.ReconciliationDate);

        /// <summary>
        /// Accepts a lower bound given as &gt;= or &gt;, ignoring negated filters.
        /// </summary>
        public override FilterItem GetReconciliationDateFilterItem(GridFilterModel filterModel)
            => FirstFilter(filterModel, GetReconciliationDatePPI(), fi => (fi.Operator == FilterOperator.GreaterThanOrEqual || fi.Operator == FilterOperator.GreaterThan) && !fi.IsNot);

        /// <summary>
        /// Takes a non-negated Equal filter on the same path, where the getter above takes a lower
        /// bound.
        /// </summary>
        public override FilterItem GetReconciliationDateFromFilterItem(GridFilterModel filterModel)
            => FirstFilter(filterModel, GetReconciliationDatePPI(), fi => fi.Operator == FilterOperator.Equal && !fi.IsNot);

        /// <summary>
        /// Reads a non-negated &gt;= filter on the start time of the result's run.
        /// </summary>
        public override FilterItem GetCreateDateTimeFilterItem(GridFilterModel filterModel)
            => FirstFilter(filterModel, PropertyPathInfo.New<TStatement>(a => (object)a.Results.Result.Run.StartDateTime), fi => fi.Operator == FilterOperator.GreaterThanOrEqual && !fi.IsNot);

        /// <summary>Amount filters are widened by the account's discrepancy limit for manual reconciliation.</summary>
        public override void FillEntityFilterAmount(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters guiParams, MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters filterParameters, IReadOnlyCollection<string> propNames)
            => FillFilterAmount(guiParams, filterParameters, propNames, IocContainer.Get<ICashDiscrepancyLimitRepository>(), CashDiscrepancyApplicability.ManualRec);
    }

    /// <summary>The shared statement helper of the manual reconciliation screen.</summary>
    public class ManualRcnSharedStatementHelper : CashReconciliationSharedStatementHelper<ManualRcnBnkFlowStatement>
    {
    }

    /// <summary>The shared statement helper of the entry search screen.</summary>
    public class EntrySearchSharedStatementHelper : CashReconciliationSharedStatementHelper<EntrySearchRcnBnkFlowStatement>
    {
    }
}
