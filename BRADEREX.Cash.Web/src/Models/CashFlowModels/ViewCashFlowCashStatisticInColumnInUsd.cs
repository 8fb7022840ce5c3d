/*
 * Sets up the same pivot layout as the in-column statistics view, with two differences. The amount
 * column is the calculated field TrnAmountInSingleCurrency instead of Amount, and there is no
 * footer aggregate. It also adds a Currency entry of USD to the entity-specific parameters, which
 * is the only currency setting in the view. The bank-code column, the direction and flow-code
 * grouping and the Max bar chart match the other statistic views.
 */
using System;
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
    [ViewApplicability(Id = "4")]
    public class ViewCashFlowCashStatisticInColumnInUsd : BasePredefinedView<CashFlow, EntityViewParameters>
    {
        public ViewCashFlowCashStatisticInColumnInUsd(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => SR.CashStatisticInColumnInUsd;

        protected override Type CalcFieldsConfigType => typeof(CashFlowCalcFieldConfig);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The as cast gives null, not an exception, when calcFieldsConfig is not the
            // CashFlowCalcFieldConfig that CalcFieldsConfigType names.
            var cashFlowCalcFieldConfig = calcFieldsConfig as CashFlowCalcFieldConfig;
            parametersView.GridType = GridControlType.PivotGrid;
            // Min and Max are joined by bitwise OR into one value, whereas AddAggregate in the
            // other views takes them as a list.
            parametersView.AddCalcColumn(
                cashFlowCalcFieldConfig,
                (t) => { return t.TrnAmountInSingleCurrency; },
                aggregateFunction: AggregateFunction.Min | AggregateFunction.Max
            );

            parametersView.AddColumn<CashFlow, long, Account, long>(
                baseEntity => baseEntity.Account.Master,
                derivedEntity => derivedEntity.Branch.Bank.Code
            );
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.FlowCode.FlowSubcategory.Direction,
                isGrouping: true
            );
            parametersView.AddColumn<CashFlow, long>(
                entity => entity.FlowCode.Code,
                isGrouping: true
            );
            // This is added after the columns and before the chart, as a literal string key and
            // value.
            parametersView.EntitySpecificParameters.Add("Currency", "USD");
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
