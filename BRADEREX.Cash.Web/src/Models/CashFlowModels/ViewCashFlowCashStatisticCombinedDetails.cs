/*
 * Builds a predefined CashFlow grid listing the amount, the bank code of the account's master, the
 * flow direction, the flow code and both dates, with Sum and Count totals of Amount and a smooth
 * line chart. FillView adds all the columns first and then the aggregate and the chart, all on the
 * parameters object passed in. The calc fields config is never read here.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    [ViewApplicability(Id = "5")]
    public class ViewCashFlowCashStatisticCombinedDetails : BasePredefinedView<CashFlow, EntityViewParameters> {
        public ViewCashFlowCashStatisticCombinedDetails(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.CashStatisticCombinedDetails; } }
        protected override Type CalcFieldsConfigType { get { return typeof(CashFlowCalcFieldConfig); } }
        //чтоб вытащить значение того или иного флажка(ниже)в конфиге calcFieldsConfig

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig) {
            if (parametersView == null) {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.GridType = GridControlType.Grid;

            parametersView.AddColumn<CashFlow, long>(entity => entity.Amount);
            // This overload takes a path to a related Account (Master) and then a path from that
            // Account (Branch.Bank.Code), so the column shows the bank code of the master account.
            parametersView.AddColumn<CashFlow, long, Account, long>(baseEntity => baseEntity.Account.Master, derivedEntity => derivedEntity.Branch.Bank.Code);

            // Direction, flow code and both dates can be grouped on (every column of this
            // version's grid can), so the Sum and Count aggregate below also yields per-group
            // subtotals.
            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.FlowSubcategory.Direction);
            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);

            // The two display flags are combined with OR, so Sum and Count of Amount appear both
            // in the footer and in each group header; for example, three flows of 100, 50 and 20
            // in one group show 170 and 3 in that group's header.
            parametersView.AddAggregate<CashFlow, long>(entity => entity.Amount, new List<AggregateFunction>() { AggregateFunction.Sum, AggregateFunction.Count },
                ColumnAggregateType.Total | ColumnAggregateType.Grouping, ColumnAggregateDisplay.Footer | ColumnAggregateDisplay.GroupHeader);

            // Named arguments skip the series selector, so Status is the value and direction is
            // the argument, summed over all rows without splitting into series.
            parametersView.AddChart<CashFlow>(SeriaType.Line, entity => entity.Status, entity => entity.FlowCode.FlowSubcategory.Direction, aggregateFunction: AggregateFunction.Sum, chartDisplayType: ChartDisplayType.All)
                .ChartLineType = ChartLineType.Smooth;
        }
    }
}
