using System;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Data;


namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    /// <summary>
    /// Collection grid whose chart draws one spline series per account master code, summing amounts
    /// over transaction dates.
    /// </summary>
    [ViewApplicability(Id = "6")]
    public class ViewCashFlowCashStatisticSeria : BasePredefinedView<CashFlow, EntityViewParameters> {
        public ViewCashFlowCashStatisticSeria(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.CashStatisticSeria; } }
        protected override Type CalcFieldsConfigType { get { return typeof(CashFlowCalcFieldConfig); } }
        //чтоб вытащить значение того или иного флажка(ниже)в конфиге calcFieldsConfig

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig) {
            if (parametersView == null) {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.GridType = GridControlType.Grid;

            // The master code column matches the series key given to the chart, so grid rows and
            // chart series split the same way.
            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);


            parametersView.AddColumn<CashFlow, long>(entity => entity.Amount);
            // The series selector splits the data into several series; each point sums Amount for
            // one master code on one TrnDate, drawn as a smooth line below the grid from its rows.
            parametersView.AddChart<CashFlow>(SeriaType.Line, entity => entity.Amount, entity => entity.TrnDate, entity => entity.Account.Master.Code, AggregateFunction.Sum, ChartDisplayType.All)
                .ChartLineType = ChartLineType.Smooth;
        }
    }
}
