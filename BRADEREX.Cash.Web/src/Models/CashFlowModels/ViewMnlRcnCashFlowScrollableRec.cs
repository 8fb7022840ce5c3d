/*
 * Defines a CashFlow view for manual reconciliation that loads rows by continuous scrolling
 * instead of pages and names MnlRcnCashFlowIndexModel as its index model. FillView first sets the
 * paging options. It then adds the flow, amount, date, description and reference columns, two
 * columns that aggregate over each flow's reconciliation results, and a comment count.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.ManualReconciliation;


namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    [ViewApplicability(Id = "10")]
    public class ViewMnlRcnCashFlowScrollableRec : BasePredefinedView<CashFlow, EntityViewParameters> {
        public ViewMnlRcnCashFlowScrollableRec(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.ScrollableRec; } }

        public override Type IndexModelType => typeof(MnlRcnCashFlowIndexModel);

        protected override Type CalcFieldsConfigType { get { return typeof(CashFlowCalcFieldConfig); } }
        //чтоб вытащить значение того или иного флажка(ниже)в конфиге calcFieldsConfig

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig) {
            if (parametersView == null) {
                throw new ArgumentNullException("parametersView");
            }

            // Paging is turned off and forever scroll is turned on, while PageSize is still set to
            // 15.
            parametersView.PagingDisabled = true;
            parametersView.ForeverScroll = true;
            parametersView.PageSize = 15;

            var cfg = calcFieldsConfig as CashFlowCalcFieldConfig;

            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
            parametersView.AddCalcColumn(cfg, b => b.TrnAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);
            parametersView.AddCalcColumn(cfg, b => b.CntrvAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
            parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);

            // Max folds all of a flow's RcnBnkFlow2Flow links into one value per row; for example,
            // linked results with ResTp 1 and 3 show 3.
            parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(entity => entity.Results, detail => detail.Result.ResTp, SR.RcnResultType, AggregateFunction.Max);

            // Taking Max of each linked result's run StartDateTime shows the start of the latest
            // run. The caption comes from BL.SR rather than the web SR.
            parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(entity => entity.Results, detail => detail.Result.Run.StartDateTime, BL.SR.CreateDateTime, AggregateFunction.Max);

            // This column counts CashFlowComment Id values instead of listing them, so a flow with
            // two comments shows 2.
            parametersView.AddColumn<CashFlowComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
        }
    }

}
