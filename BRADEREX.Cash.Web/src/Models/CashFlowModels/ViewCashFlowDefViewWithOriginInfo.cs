/*
 * Builds a predefined CashFlow grid with status, master account code, flow code, the formatted
 * transaction and countervalue amounts, both dates, description, reference and record state. After
 * these come two origin columns: the generator's description and a calculated Origin field.
 * FillView casts the calc fields config once and reuses it for all three calculated columns, each
 * of which sits in the grid where it is added.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models.CashFlowModels {

    [ViewApplicability(Id = "9")]
    public class ViewCashFlowDefViewWithOriginInfo : BasePredefinedView<CashFlow, EntityViewParameters> {
        public ViewCashFlowDefViewWithOriginInfo(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.DefViewWithOriginInfo; } }
        protected override Type CalcFieldsConfigType { get { return typeof(CashFlowCalcFieldConfig); } }
        
        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig) {
            if (parametersView == null) {
                throw new ArgumentNullException(nameof(parametersView));
            }
            // `as` gives null if the config is not a CashFlowCalcFieldConfig, and that null is
            // then passed to every AddCalcColumn call below.
            var cfg = calcFieldsConfig as CashFlowCalcFieldConfig;

            parametersView.AddColumn<CashFlow, long>(entity => entity.Status);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
            // Only the formatted calculated amount is added; the raw Amount property has no column
            // in this view.
            parametersView.AddCalcColumn(cfg, t => t.TrnAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddCalcColumn(cfg, t => t.CntrvAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);

            // left out: this version has no AggregateFunction.SumFormat
            // parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(entity => entity.Results, detail => detail.Result.ResTp, SR.RcnResultType, AggregateFunction.SumFormat);
         
            parametersView.AddColumn<CashFlow, long>(entity => entity.RecState);
            // This goes from each flow to its Generator, so the column shows the description of
            // the generator that produced the flow.
            parametersView.AddColumn<CashFlow, long>(entity => entity.Generator.GeneratorDescription);

            // Origin is added last, so it is the rightmost of the origin columns.
            parametersView.AddCalcColumn(cfg, t => t.Origin);
        }
    }
}
