/*
 * Builds the quick-filter panel for searching bank-statement lines in cash reconciliation: one
 * override fills the supplied filter set in display order. Two fixed filters (the
 * entries-to-search choice and a transaction-date lower bound) are added directly with their own
 * operators and values. All other filters go through two local helpers, which add empty-valued
 * filters using whatever operator the shared local variable holds at the time of the call.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Helpers
{
    /// <summary>
    /// Read-only index model whose quick-filter panel searches bank-statement lines for cash
    /// reconciliation, grouped into six tabs (this version's quick filter has no tabs: the filters show in order).
    /// </summary>
    public class EntrySearchRcnBnkFlowStatementIndexModel : BaseReadOnlyModel<EntrySearchRcnBnkFlowStatement, long>
    {
        public EntrySearchRcnBnkFlowStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            // A null filter set fails at once with ArgumentNullException, before any panel
            // configuration is touched.
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // The auto-apply setting is keyed by this storage key and defaults to off.
            QfConfiguration
                .SetAutoApplyStorageKey("AUTO_SYNC_MR_ES_ENABLED")
                .SetAutoApplyDefault(false);

            // Added directly with Equal and a preset value, so it ignores the operator used by the
            // helpers and is the first filter in the list.
            parametersFilter.AddFilter<EntrySearchRcnBnkFlowStatement, long>(x => x.EntriesToSearch, FilterOperator.Equal, EntriesToSearch.Both.ToStringEnumVal());

            // The local helpers read this variable when they are called, not when it is
            // declared, so each section must set it before adding its filters.
            FilterOperator currentOperator;

            // Helper functions
            void relationalPropertyForQf(System.Linq.Expressions.Expression<Func<EntrySearchRcnBnkFlowStatement, object>> exp, string caption, bool setShowRootInDisplayName = true)
            {
                // Turns the lambda into a property path and hands it to the second helper, so both
                // entry points end in the same call.
                var ppi = PropertyPathInfo.New(exp);
                relationalPropertyForQfUsed(ppi, caption, setShowRootInDisplayName);
            }

            void relationalPropertyForQfUsed(PropertyPathInfo ppi, string caption, bool setShowRootInDisplayName = true)
            {
                // Each helper filter starts with an empty value and the path's property type, and
                // takes its operator from the shared variable.
                parametersFilter.AddFilter(ppi, currentOperator, "", ppi.PropertyType);
            }

            // Basic data

            currentOperator = FilterOperator.Contains;

            relationalPropertyForQf(entity => entity.Account.Id, BRADEREX.GeneralSetup.BL.SR.Account);
            relationalPropertyForQf(entity => entity.ResTp, BRADEREX.Cash.BL.SR.ResTp);
            relationalPropertyForQf(entity => entity.Status, BRADEREX.Cash.BL.SR.ReportCashFlowStatus, false);
            relationalPropertyForQf(entity => entity.Account.Master.AccOwner.Id, BRADEREX.GeneralSetup.BL.SR.Company);
            // Bank is reached in two steps: an outer expression up to the account master and an
            // inner one from that Account to its branch's bank Id, joined into one path instead of
            // a single lambda.
            relationalPropertyForQfUsed(PropertyPathInfo.Create<EntrySearchRcnBnkFlowStatement, long, Account, long>(entity => entity.Account.Master, inner => inner.Branch.Bank.Id), BRADEREX.GeneralSetup.BL.SR.Bank);
            relationalPropertyForQf(entity => entity.Account.Master.Currency.Id, BRADEREX.GeneralSetup.BL.SR.Currency);

            // Groups

            currentOperator = FilterOperator.Contains;
            relationalPropertyForQf(entity => entity.AccountGroup.Id, BRADEREX.GeneralSetup.BL.SR.AccountGroup);
            relationalPropertyForQf(entity => entity.CompanyGroup.Id, BRADEREX.GeneralSetup.BL.SR.CompanyGroup);
            relationalPropertyForQf(entity => entity.BankGroup.Id, BRADEREX.GeneralSetup.BL.SR.BankGroup);

            // Dates

            var EQUAL_DATE_FORMAT = SlidingDateCalculator.CurrentDateWithDayTimeLag(30).ToFormula();
            // The lower bound is a sliding-date formula built from the current date with a lag of
            // 30, not a fixed date, and it always uses GreaterThanOrEqual whatever the current
            // operator is.
            parametersFilter.AddFilter<EntrySearchRcnBnkFlowStatement, long>(x => x.TrnDate, FilterOperator.GreaterThanOrEqual, EQUAL_DATE_FORMAT);

            // Value date and run start time match exactly.
            currentOperator = FilterOperator.Equal;
            relationalPropertyForQf(entity => entity.ValueDate, BRADEREX.Cash.BL.SR.ValueDate, false);
            relationalPropertyForQf(entity => entity.Results.Result.Run.StartDateTime, MiroLin.Tech.BL.SR.EntityName_OperationRegistry + " " + MiroLin.Tech.BL.SR.StartTime);

            // Amounts

            currentOperator = FilterOperator.Equal;
            relationalPropertyForQf(entity => entity.Amount, BRADEREX.Cash.BL.SR.Amount, false);
            relationalPropertyForQf(entity => entity.TrnAmount, BRADEREX.Cash.BL.SR.TrnAmount, false);
            relationalPropertyForQf(entity => entity.BnkIsDebit, SR.QfBnkIsDebit, false);
            relationalPropertyForQf(entity => entity.FlowIsDebit, SR.QfFlowIsDebit, false);

            // Codes

            currentOperator = FilterOperator.Equal;
            relationalPropertyForQf(entity => entity.BTC.Code, BRADEREX.GeneralSetup.BL.SR.BTC + " " + BRADEREX.GeneralSetup.BL.SR.Code);
            relationalPropertyForQf(entity => entity.FlowCode.Code, BRADEREX.Cash.BL.SR.FlowCode + " " + BRADEREX.GeneralSetup.BL.SR.Code);

            // Details

            currentOperator = FilterOperator.Like;
            // Free-text descriptions use Like, while the cheque number and flow reference between
            // them are reset to Equal. Each switch must come right before the filters it applies
            // to.
            relationalPropertyForQf(entity => entity.BnkDescription, SR.QfBnkDescription, false);

            currentOperator = FilterOperator.Equal;
            relationalPropertyForQf(entity => entity.BnkChequeNB, SR.QfBnkChequeNb, false);

            currentOperator = FilterOperator.Like;

            relationalPropertyForQf(entity => entity.FlowDescription, SR.QfFlowDescription, false);

            currentOperator = FilterOperator.Equal;
            relationalPropertyForQf(entity => entity.FlowReference, SR.QfFlowReference, false);
        }
    }
}
