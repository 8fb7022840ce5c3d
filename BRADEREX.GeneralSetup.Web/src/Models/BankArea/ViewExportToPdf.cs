/*
 * Defines a predefined view over bank statement entries, with its code taken from the localized
 * SR.ExportToPdfView. FillView first adds three grouping levels from parent-statement data. It
 * then adds columns: a calculated OtherFields column, the statement's opening and closing balance
 * fields, each paired with a Min aggregate shown in the header, and per-entry details that include
 * a calculated FormattedAmount. Both calculated columns take their definitions from
 * calcFieldsConfig cast to the type named by CalcFieldsConfigType.
 */
namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    using System;
    using BRADEREX.GeneralSetup.BL.BankArea;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.BL;
    using MiroLin.BL.DB;
    using MiroLin.Tech.BL.CalcFields;

    [ViewApplicability(Id = "2")]
    public class ViewExportToPdf : BasePredefinedView<BnkFileStatementEntry, EntityViewParameters>
    {
        /// <summary>
        /// Only the path suffix is passed to the base; this view takes no context-dependent
        /// filters.
        /// </summary>
        public ViewExportToPdf(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => BRADEREX.GeneralSetup.Web.SR.ExportToPdfView;
        /// <summary>
        /// FillView casts calcFieldsConfig to this same type with as, so a config of any other type
        /// reaches AddCalcColumn as null.
        /// </summary>
        protected override Type CalcFieldsConfigType => typeof(BnkFileStatementEntryConfig);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parametersView throws before any grouping or column is added;
            // calcFieldsConfig itself is not checked.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            // Groupings are added in the order company code, IBAN account id, statement id. Since
            // statement ids differ per statement, the last level gives each statement its own
            // group.
            parametersView.AddGrouping<BnkFileStatementEntry,long>(x => x.ParentStatement.Company.Code, GeneralSetup.BL.SR.Company);
            parametersView.AddGrouping<BnkFileStatementEntry,long>(x => x.ParentStatement.IBANAccountId, GeneralSetup.BL.SR.Iban);
            parametersView.AddGrouping<BnkFileStatementEntry,long>(x => x.ParentStatement.Id, GeneralSetup.BL.SR.BnkFileStatement);

            // OtherFields comes from the calculated-fields config rather than an entity property,
            // and it is the first column added.
            parametersView.AddCalcColumn<BnkFileStatementEntryConfig>(calcFieldsConfig as BnkFileStatementEntryConfig, m => m.OtherFields);
            // The trailing arguments are passed by position: a null second argument,
            // AggregateFunction.None, false, false, true. All eight balance columns use this same
            // set, which keeps them configured alike.
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceAmount, null, AggregateFunction.None, false, false, true);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceCreditIndicator, null, AggregateFunction.None, false, false, true);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceCurrency, null, AggregateFunction.None, false, false, true);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceDateTime, null, AggregateFunction.None, false, false, true);
            
            // Each entry row repeats its parent statement's balance values, so Min over rows of
            // one statement returns that statement's value. For example, three entries of a
            // statement whose opening amount is 500 give 500.
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceAmount, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceCreditIndicator, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceCurrency, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.OpeningBalanceDateTime, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);


            // The closing balance columns mirror the opening ones field for field and use the same
            // arguments.
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceAmount, null, AggregateFunction.None, false, false, true);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceCreditIndicator, null, AggregateFunction.None, false, false, true);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceCurrency, null, AggregateFunction.None, false, false, true);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceDateTime, null, AggregateFunction.None, false, false, true);
            
            // These closing balance aggregates match the opening ones: Min, Total, shown in the
            // Header.
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceAmount, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceCreditIndicator, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceCurrency, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);
            parametersView.AddAggregate<BnkFileStatementEntry, long>(entity => entity.ParentStatement.ClosingBalanceDateTime, new[] { AggregateFunction.Min }, ColumnAggregateType.Total, ColumnAggregateDisplay.Header);

            // From here the columns hold per-entry data rather than parent-statement data, and
            // they use the plain AddColumn overload.
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.AdditionalInformation);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.BookingDateTime);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.ValueDateTime);
            // FormattedAmount is the second calculated column and sits between ValueDateTime and
            // AccountServicerReference.
            parametersView.AddCalcColumn<BnkFileStatementEntryConfig>(calcFieldsConfig as BnkFileStatementEntryConfig, m => m.FormattedAmount);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.AccountServicerReference);
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.BankTransactionCode);
            
            parametersView.AddColumn<BnkFileStatementEntry, long>(entity => entity.BankTransactionLocalCode);
        }
    }
}
