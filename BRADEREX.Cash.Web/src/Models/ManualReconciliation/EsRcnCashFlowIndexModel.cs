/*
 * Builds the predefined grid layout for cash flows in manual reconciliation against
 * EntrySearchRcnBnkFlowStatement. It mirrors the bank-transaction layout: frozen columns, best-fit
 * widths and the DefPageSize page size. It lists the state, owner and account codes, per-result
 * job, run and result numbers, formatted amounts with footer counts, dates, description and a
 * comment count. The cash-flow version adds the flow code and the reference and has no cheque
 * number. The base FillPredefinedSettingsView is not called, so this list is the whole predefined
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.Web.Helpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class EsRcnCashFlowIndexModel : MnlRcnEsCashFlowIndexModel<EntrySearchRcnBnkFlowStatement>
    {
        public EsRcnCashFlowIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));
            // The page size comes from the overridable DefPageSize, so it matches the default that
            // the grid also offers among its size choices.
            parametersView.PageSize = DefPageSize();
            parametersView.AllowFrozenColumns = true;
            parametersView.ColumnsWidthBestFit = true;
            // The config is cast to the cash-flow calculated-field type, so the formatted amount
            // members below can be chosen by lambda.
            var calcFields = CalcFieldsConfig as CashFlowCalcFieldConfig;

            // The trailing false, true pair is passed only to state, owner code and account code,
            // the three leading columns.
            parametersView.AddColumn<CashFlow, long>(entity => entity.RecState, null, default(AggregateFunction), false, true);

            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.AccOwner.Code, null, default(AggregateFunction), false, true);

            parametersView.AddColumn<CashFlow, long>(entity => entity.Account.Master.Code, null, default(AggregateFunction), false, true);

            // Each cash flow can belong to several reconciliation results, so their job, run and
            // result numbers show one per cell (the highest: this version has no joining aggregate).
            parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(
                entity => entity.Results,
                detail => detail.Result.Run.Job.Id, null, AggregateFunction.Max);

            parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(
                entity => entity.Results,
                detail => detail.Result.Run.Id, null, AggregateFunction.Max);

            parametersView.AddColumnDetailAggregate<CashFlow, long, RcnBnkFlow2Flow, long>(
                entity => entity.Results,
                detail => detail.Result.ResNum, null, AggregateFunction.Max);

            // The flow code is placed right after the reconciliation numbers and before the
            // counter-value amount.
            parametersView.AddColumn<CashFlow, long>(entity => entity.FlowCode.Code);
            // Count in the footer gives the number of rows, not a sum of the formatted amounts.
            parametersView.AddCalcColumn(calcFields, 
                b => b.CntrvAmountFormatted,
                aggregateFunction: AggregateFunction.Count, 
                aggregateDisplay: ColumnAggregateDisplay.Footer);

            parametersView.AddColumn<CashFlow, long>(entity => entity.ValueDate);

            parametersView.AddCalcColumn(calcFields, 
                b => b.TrnAmountFormatted,
                aggregateFunction: AggregateFunction.Count, 
                aggregateDisplay: ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<CashFlow, long>(entity => entity.TrnDate);

            parametersView.AddColumn<CashFlow, long>(entity => entity.Description);
            // Cash flows show Reference in the place where the bank-transaction grid shows the
            // cheque number.
            parametersView.AddColumn<CashFlow, long>(entity => entity.Reference);

            // The column is declared on CashFlowComment and counted, so the cell shows how many
            // comments a flow has.
            parametersView.AddColumn<CashFlowComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
        }
    }
}
