/*
 * Builds a predefined grid over CashFlow records showing the master account code, a calculated
 * single-currency transaction amount, the transaction date and the amount, plus a line chart of
 * the same data. FillView adds the columns one after another on the parameters object it is given,
 * records the currency code "EUR" under the "Currency" key, and then configures the chart.
 * CalcFieldsConfigType names CashFlowCalcFieldConfig, the config type that the calculated column
 * reads its field from.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Data;


namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    [ViewApplicability(Id = "7")]
    public class ViewCashFlowCashStatisticCalculatedSeria : BasePredefinedView<CashFlow, EntityViewParameters> {
        public ViewCashFlowCashStatisticCalculatedSeria(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.CashStatisticCalculatedSeria; } }
        protected override Type CalcFieldsConfigType { get { return typeof(CashFlowCalcFieldConfig); } }
        //чтоб вытащить значение того или иного флажка(ниже)в конфиге calcFieldsConfig

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig) {
            if (parametersView == null) {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.GridType = GridControlType.Grid;

            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);

            // The `as` cast turns a config of any other type into null before it reaches
            // AddCalcColumn.
            parametersView.AddCalcColumn(calcFieldsConfig as CashFlowCalcFieldConfig, x => x.TrnAmountInSingleCurrency);

            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Amount);

            parametersView.EntitySpecificParameters.Add("Currency", "EUR");

            // Amount is the value, TrnDate the argument and the master code the series, so each
            // point is the summed Amount of one master code on one date.
            parametersView.AddChart<CashFlow>(SeriaType.Line, entity => entity.Amount, entity => entity.TrnDate, entity => entity.Account.Master.Code,
                AggregateFunction.Sum, ChartDisplayType.All).ChartLineType = ChartLineType.Smooth;
        }
    }
}
