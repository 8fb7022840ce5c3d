/*
 * Builds the predefined grid layout for bank transactions in manual reconciliation against
 * EntrySearchRcnBnkFlowStatement. It enables frozen columns and best-fit widths and takes its page
 * size from DefPageSize. It then adds, in call order, the state, owner and account codes, the
 * per-result job, run and result numbers, formatted amounts with footer counts, dates,
 * description, cheque number and a comment count. The base FillPredefinedSettingsView is not
 * called, so this list is the whole predefined view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Helpers;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class EsRcnBankTransactionIndexModel : MnlRcnEsBankTransactionIndexModel<EntrySearchRcnBnkFlowStatement>
    {
        public EsRcnBankTransactionIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AllowFrozenColumns = true;
            parametersView.ColumnsWidthBestFit = true;

            // CalcFieldsConfig is cast to the bank-transaction config, so the calculated columns
            // below can be picked by lambda from its typed members.
            var calclFields = CalcFieldsConfig as BankTransactionCalcFieldsConfig<BankTransaction>;
            // The page size is 14 unless a subclass overrides DefPageSize. The base also appends
            // this value to the grid's page-size choices, so the default size can always be
            // selected.
            parametersView.PageSize = DefPageSize();

            // The trailing false, true pair is passed only to the three leading columns (state,
            // owner code and account code), which sets them apart from every later column.
            parametersView.AddColumn<BankTransaction, long>(entity => entity.RecState, null, default(AggregateFunction), false, true);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.Account.Master.AccOwner.Code, null, default(AggregateFunction), false, true);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.Account.Master.Code, null, default(AggregateFunction), false, true);

            // A transaction can have several reconciliation results, so job ids, run ids and
            // result numbers show one per cell (the highest: this version has no concatenating aggregate).
            parametersView.AddColumnDetailAggregate<BankTransaction, long, RcnBnkFlow2Flow, long>(
                entity => entity.Results,
                detail => detail.Result.Run.Job.Id, null, AggregateFunction.Max);

            parametersView.AddColumnDetailAggregate<BankTransaction, long, RcnBnkFlow2Flow, long>(
                entity => entity.Results,
                detail => detail.Result.Run.Id, null, AggregateFunction.Max);

            parametersView.AddColumnDetailAggregate<BankTransaction, long, RcnBnkFlow2Flow, long>(
                entity => entity.Results,
                detail => detail.Result.ResNum, null, AggregateFunction.Max);

            // The formatted amount columns get a Count aggregate shown in the footer, so the
            // footer gives a row count under the grid rather than an amount total.
            parametersView.AddCalcColumn(calclFields, 
                b => b.BTCCodeAndLocal, 
                aggregateFunction: AggregateFunction.Count, 
                aggregateDisplay: ColumnAggregateDisplay.Footer);
            // The counter-value amount follows the code and local column, with the same footer
            // count.
            parametersView.AddCalcColumn(calclFields, 
                b => b.CntrvAmountFormatted, 
                aggregateFunction: AggregateFunction.Count, 
                aggregateDisplay: ColumnAggregateDisplay.Footer);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.ValueDate);

            parametersView.AddCalcColumn(calclFields, b => b.TrnAmountFormatted, aggregateFunction: AggregateFunction.Count, aggregateDisplay: ColumnAggregateDisplay.Footer);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.TrnDate);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.Description);

            parametersView.AddColumn<BankTransaction, long>(entity => entity.ChequeNB);

            // This column is declared on BankTransactionComment rather than BankTransaction. With
            // the Count aggregate it shows how many comments there are instead of an id.
            parametersView.AddColumn<BankTransactionComment, long>(entity => entity.Id,
                aggregateFunction: AggregateFunction.Count);
        }
    }
}
