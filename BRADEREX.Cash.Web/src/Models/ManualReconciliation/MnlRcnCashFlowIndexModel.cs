/*
 * Configures the cash-flow grid of the manual reconciliation screen. It adds a NotReconciled state
 * filter on top of the inherited filters and sets the page size and the column layout. The columns
 * follow the same order as the bank-transaction grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class MnlRcnCashFlowIndexModel : MnlRcnEsCashFlowIndexModel<ManualRcnBnkFlowStatement>
    {
        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            // A null argument throws before the base runs. The base filters are applied first so
            // that the state filter narrows them.
            base.FillPredefinedSettingsFilter(parameters, viewParameters);
            // Only entries not yet reconciled show (this version has no Fresh/Manual/Mixed states).
            var allPossibleStatuses = ReconciledEntityState.NotReconciled.ToStringEnumVal();
            parameters.AddFilter<CashFlow, long>(e => e.RecState, FilterOperator.Equal, allPossibleStatuses);
    }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            // DefPageSize returns 14 unless a subclass overrides it.
            parametersView.PageSize = DefPageSize();
            // This is null when CalcFieldsConfig is not a CashFlowCalcFieldConfig, and the two
            // formatted amount columns read from it.
            var calcFieldsConfig = CalcFieldsConfig as CashFlowCalcFieldConfig;

            #region columns: hiddenColumn & Sign & Amount

            // The order here is the display order: flow code, counter-value amount, value date,
            // then transaction amount.
            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
            parametersView.AddCalcColumn(calcFieldsConfig,
                                         b => b.CntrvAmountFormatted);
            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);
            parametersView.AddCalcColumn(calcFieldsConfig, b => b.TrnAmountFormatted);
            #endregion

            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);


            parametersView.AddColumn<CashFlow, long>(entity => entity.RecState, caption: SR.RcnResultType);

            // Aggregates comment ids with Count, so the column shows how many comments each cash
            // flow has.
            parametersView.AddColumn<CashFlowComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
            
            
            
        }

        /// <summary>
        /// Passes both arguments through unchanged.
        /// </summary>
        public MnlRcnCashFlowIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }
}
