/*
 * Builds the in-line cash flow statistics view as a pivot grid. It shows Amount unaggregated, the
 * bank code through the account's master account, and groups by flow direction and by flow code.
 * AddAggregate puts Max and Min of Amount in the footer, and AddChart adds the Max bar chart over
 * Status and direction. Apart from the footer functions and its Id and Code, the settings match
 * the in-column view. calcFieldsConfig is not read.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using MiroLin.Web.ViewModels;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
    [ViewApplicability(Id = "2")]
    public class ViewCashFlowCashStatisticInLine : BasePredefinedView<CashFlow, EntityViewParameters>
    {
        public ViewCashFlowCashStatisticInLine(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => SR.CashStatisticInLine;

        protected override Type CalcFieldsConfigType => typeof(CashFlowCalcFieldConfig);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parameters object is rejected before anything is set.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The pivot grid is needed for the parent (pivot) columns and aggregates below.
            parametersView.GridType = GridControlType.PivotGrid;

            // None leaves this column unaggregated; AddAggregate below decides the totals.
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.Amount,
                aggregateFunction: AggregateFunction.None
            );
            // The path runs from the cash flow to its account's master, then from that Account
            // through the branch to the bank Code.
            parametersView.AddColumn<CashFlow, long, Account, long>(
                baseEntity => baseEntity.Account.Master,
                derivedEntity => derivedEntity.Branch.Bank.Code
            );
            // Direction and flow code are both grouping columns, so rows are split along both.
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.FlowCode.FlowSubcategory.Direction,
                isGrouping: true
            );
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.FlowCode.Code,
                isGrouping: true
            );
            // Max and Min give the largest and smallest single Amount in the footer, with no Sum,
            // unlike the in-column view.
            parametersView.AddAggregate<CashFlow, long>(
                entity => entity.Amount,
                new List<AggregateFunction>() { AggregateFunction.Max, AggregateFunction.Min },
                ColumnAggregateType.Total, ColumnAggregateDisplay.Footer
            );
            // The chart aggregates with Max on its own, separate from the footer functions.
            parametersView.AddChart<CashFlow>(
                SeriaType.Bar,
                entity => entity.Status,
                entity => entity.FlowCode.FlowSubcategory.Direction,
                aggregateFunction: AggregateFunction.Max,
                chartDisplayType: ChartDisplayType.All
            );
        }
    }
}
