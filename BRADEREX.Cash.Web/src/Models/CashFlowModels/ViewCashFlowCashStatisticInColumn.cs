/*
 * Builds a predefined cash flow view as a pivot grid. It shows Amount unaggregated, the bank code
 * reached through the account's master account, and groups by flow direction and by flow code.
 * AddAggregate puts Max and Sum totals of Amount in the footer, and AddChart adds a bar chart over
 * Status and direction. FillView only adds settings to the parameters it is handed;
 * calcFieldsConfig is not read.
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
    [ViewApplicability(Id = "3")]
    public class ViewCashFlowCashStatisticInColumn : BasePredefinedView<CashFlow, EntityViewParameters>
    {
        public ViewCashFlowCashStatisticInColumn(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => SR.CashStatisticInColumn;

        protected override Type CalcFieldsConfigType => typeof(CashFlowCalcFieldConfig);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parameters object is rejected before any setting is written.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The pivot grid is needed for the parent (pivot) columns and aggregates below.
            parametersView.GridType = GridControlType.PivotGrid;

            // None leaves this column unaggregated so only AddAggregate's functions apply.
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.Amount,
                aggregateFunction: AggregateFunction.None
            );
            // The first expression goes from the cash flow to the master of its account; the
            // second continues from that Account through its branch to the bank's Code.
            parametersView.AddColumn<CashFlow, long, Account, long>(
                baseEntity => baseEntity.Account.Master,
                derivedEntity => derivedEntity.Branch.Bank.Code
            );
            // Direction and flow code are both marked as grouping columns, so amounts are split by
            // direction and by flow code.
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.FlowCode.FlowSubcategory.Direction,
                isGrouping: true
            );
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.FlowCode.Code,
                isGrouping: true
            );
            // Here the footer pairs Max with Sum, giving the largest single Amount and the total;
            // the in-line view pairs Max with Min instead.
            parametersView.AddAggregate<CashFlow, long>(
                entity => entity.Amount,
                new List<AggregateFunction>() { AggregateFunction.Max, AggregateFunction.Sum },
                ColumnAggregateType.Total, ColumnAggregateDisplay.Footer
            );
            // The chart has its own Max aggregate, set apart from the footer functions above.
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
