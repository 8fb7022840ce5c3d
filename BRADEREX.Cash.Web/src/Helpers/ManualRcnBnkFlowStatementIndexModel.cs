/*
 * Describes the read-only index of manual reconciliation bank flow statements and sets up its
 * predefined quick filters. FillPredefinedQuickFilter turns auto-apply off by default and sets its
 * storage key. It then registers equality filters on account, BTC code, flow code, run start time,
 * value date and amount, plus a lower bound on transaction date. Only the transaction date filter
 * gets a computed default, which is a sliding-date formula.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Helpers
{
    public class ManualRcnBnkFlowStatementIndexModel : BaseReadOnlyModel<ManualRcnBnkFlowStatement, long>
    {
        public ManualRcnBnkFlowStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The null check comes before any change to QfConfiguration, so a failing call leaves the
        /// quick-filter configuration as it was.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Quick filters do not auto-apply unless the setting stored under this key says
            // otherwise.
            QfConfiguration.SetAutoApplyDefault(false)
                .SetAutoApplyStorageKey("AUTO_SYNC_MR_ES_ENABLED");
            // The account filter narrows to one account.
            parametersFilter.AddFilter<ManualRcnBnkFlowStatement, long>(entity => entity.Account.Id, FilterOperator.Equal, "");

            // A formula is passed rather than a fixed date, so the lower bound stays relative to
            // the current date with a lag of 30 instead of being frozen when the filter is built.
            parametersFilter.AddFilter<ManualRcnBnkFlowStatement, long>(entity => entity.TrnDate, FilterOperator.GreaterThanOrEqual, SlidingDateCalculator.CurrentDateWithDayTimeLag(30).ToFormula());

            // This and the following filters are registered with no default value.
            parametersFilter.AddFilter<ManualRcnBnkFlowStatement, long>(entity => entity.BTC.Code, FilterOperator.Equal);

            parametersFilter.AddFilter<ManualRcnBnkFlowStatement, long>(entity => entity.FlowCode.Code, FilterOperator.Equal);

            // The path goes through Results.Result.Run, so statements are matched by the start
            // time of the reconciliation run that produced their result.
            parametersFilter.AddFilter<ManualRcnBnkFlowStatement, long>(entity => entity.Results.Result.Run.StartDateTime, FilterOperator.Equal);

            parametersFilter.AddFilter<ManualRcnBnkFlowStatement, long>(entity => entity.ValueDate, FilterOperator.Equal);

            parametersFilter.AddFilter<ManualRcnBnkFlowStatement, long>(entity => entity.Amount, FilterOperator.Equal);
        }
    }
}
