using System;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models.CashFlowModels {

    /// <summary>
    /// Default-style list with lifecycle status first and the reconciliation result types of each
    /// flow collected into one column.
    /// </summary>
    [ViewApplicability(Id = "8")]
    public class ViewCashFlowDefViewWithLifeCycleStatus : BasePredefinedView<CashFlow, EntityViewParameters> {
        public ViewCashFlowDefViewWithLifeCycleStatus(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.DefViewWithLifeCycleStatus; } }
        protected override Type CalcFieldsConfigType { get { return typeof(CashFlowCalcFieldConfig); } }
        //чтоб вытащить значение того или иного флажка(ниже)в конфиге calcFieldsConfig

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig) {
            if (parametersView == null) {
                throw new ArgumentNullException("parametersView");
            }
            // Cast once and reused by every calculated column; yields null when the config is of
            // another type.
            var cfg = calcFieldsConfig as CashFlowCalcFieldConfig;

            parametersView.AddColumn<CashFlow, long>(entity => entity.Status);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
            // Formatted transaction and countervalue amounts come from calculated fields, not raw
            // columns, each placed after its own date.
            parametersView.AddCalcColumn(cfg, t => t.TrnAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddCalcColumn(cfg, t => t.CntrvAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);

            // One column per flow, built from its Results links and folding each linked result's
            // ResTp with SumFormat under the reconciliation-result caption.
            // left out: this version has no AggregateFunction.SumFormat
            // parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(entity => entity.Results, detail => detail.Result.ResTp, SR.RcnResultType, AggregateFunction.SumFormat);
         
            parametersView.AddColumn<CashFlow, long>(entity => entity.RecState);
        }
    }
}
