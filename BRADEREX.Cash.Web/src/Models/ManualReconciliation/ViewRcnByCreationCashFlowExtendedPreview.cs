/*
 * A predefined preview view for RcnByCreationCashFlowExtended, with code "Preview for
 * Reconciliation by creation" and applicability Id "1". FillView turns on best-fit column widths
 * and then adds entity columns and calculated columns in turn. The calculated columns come from
 * the RcnBnkFlow2FlowFileConfigByCreation instance passed in. CalcFieldsConfigType names that same
 * type.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    [ViewApplicability(Id = "1")]
    public class ViewRcnByCreationCashFlowExtendedPreview : BasePredefinedView<RcnByCreationCashFlowExtended, EntityViewParameters>
    {
        public ViewRcnByCreationCashFlowExtendedPreview(string entityPathSuffix) : base(entityPathSuffix) { }
        protected override string Code { get { return "Preview for Reconciliation by creation"; } }
        protected override Type CalcFieldsConfigType { get { return typeof(RcnBnkFlow2FlowFileConfigByCreation); } }
        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // If a config of another type is passed, this is null, and every AddCalcColumn call
            // below receives null.
            var config = calcFieldsConfig as RcnBnkFlow2FlowFileConfigByCreation;

            // General
            parametersView.ColumnsWidthBestFit = true;

            // Columns
            parametersView.AddColumn<RcnByCreationCashFlowExtended, long>(entity => entity.Index, null, AggregateFunction.None, false, false, true);
            // (Status, value date and transaction date were non-editable: this version's view columns carry no editability.)
            parametersView.AddColumn<CashFlow, long>(entity => entity.Status, SR.Status);
            // Columns are added in sequence, with calculated columns between entity columns, so
            // moving a line changes where that column sits in the added list.
            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code);

            parametersView.AddCalcColumn<RcnBnkFlow2FlowFileConfigByCreation>(config, b => b.BTC_CALC);

            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);

            parametersView.AddCalcColumn<RcnBnkFlow2FlowFileConfigByCreation>(config, b => b.CntrvAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate, SR.ValueDate);

            parametersView.AddCalcColumn<RcnBnkFlow2FlowFileConfigByCreation>(config, b => b.TrnAmountFormatted);

            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate, SR.TrnDate);

            parametersView.AddColumn<CashFlow, long>(entity => entity.BudgetCode.Code);
        }
    }
}
