/*
 * Builds column layouts for statement grids by filling an EntityViewParameters object that the
 * caller creates and then uses. There are three view kinds, each with a Bnk statement filler and a
 * Gl statement filler: the manual reconciliation views, the Es views and the Grid views. Every
 * method first sets the same four display flags. It then adds a hidden comment count and some
 * grouping columns, then the detail columns. Calculated amount columns are taken from the calc
 * fields config passed in. The class keeps no state, so callers may use the methods in any order;
 * each one only writes to the parameters it is given.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using System;
using System.Linq;
using System.Web;
using SR = BRADEREX.Reconciliation.BL.SR;
namespace BRADEREX.Reconciliation.Web.Models.ManualReconciliation
{
    /// <summary>
    /// Has no fields and no constructor. Each method works only through its two arguments, so the
    /// same static methods serve every caller and every TStatement type.
    /// </summary>
    public static class PointpPredefinedViews
    {
        /// <summary>
        /// Fills the manual reconciliation layout for bank statements. TBnkStatement only types the
        /// calc fields config. The plain columns are all keyed on the BnkStatement base type, so
        /// any subclass gets the same columns. Only parameters is checked for null here; the config
        /// is first used at the countervalue amount column.
        /// </summary>
        public static void FillManualRcnBnkView<TBnkStatement>(EntityViewParameters parameters, BnkStatementCalcFieldsConfig<TBnkStatement> CalcFieldsConfig)
            where TBnkStatement : BnkStatement
        {
            // Throws before any flag or column is written, so a null target never leaves a partly
            // filled view behind.
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            // All six methods set these four flags the same way. Columns are sized to their
            // content and may be frozen. Paging is off and continuous scrolling is on, so the user
            // reaches the whole result set by scrolling rather than page by page.
            parameters.ColumnsWidthBestFit = true;
            parameters.AllowFrozenColumns = true;
            parameters.PagingDisabled = true;
            parameters.ForeverScroll = true;

            // Counts BnkStatementComment ids in a column marked hidden and grouping. The comment
            // count is carried in the view without being shown as a column of its own. With
            // RecState and the statement type code it makes three grouping columns ahead of the
            // detail columns.
            parameters.AddColumn<BnkStatementComment, long>(p => p.Id, aggregateFunction: AggregateFunction.Count, hidden: true, isGrouping: true);
            parameters.AddColumn<BnkStatement, long>(entity => entity.RecState, isGrouping: true);
            parameters.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code, isGrouping: true);

            // The countervalue amount is read from the calc fields config rather than from a
            // stored property. This is why the config passed in must be built for the statement
            // type this view shows.
            parameters.AddCalcColumn(CalcFieldsConfig, b => b.CntrvAmountFormatted);
            parameters.AddColumn<BnkStatement, long>(entity => entity.ValueDate);
            parameters.AddColumn<BnkStatement, long>(entity => entity.TrnDate);
            parameters.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);
            parameters.AddColumn<BnkStatement, long>(entity => entity.Description);
            // From here the columns reach into BnkFileEntryDetails. The first three read its Owner
            // and the rest read the details entity itself, covering payment references, instructed
            // amount, and debtor and creditor data.
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.PaymentInformationId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.AccountServicerReference);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.AdditionalTransactionInfo);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.RemittanceInformation);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.RemittanceInformationRef);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.EndToEndId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.MandateId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.InstructedAmount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.InstructedAmountSourceCurrency);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorAccount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorAccountId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorAccount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorAnyBIC);
            // CreationDateTime closes the layout. No sorting is added in this method, unlike the
            // two Grid views, so row order is left to whatever the parameters already hold.
            parameters.AddColumn<BnkStatement, long>(entity => entity.CreationDateTime);
        }

        /// <summary>
        /// Gl counterpart of FillManualRcnBnkView. It uses the same flags, the same hidden comment
        /// count and the same RecState grouping. The type code comes from GlTp, and VoucherNB
        /// replaces the whole set of bank file entry columns. Only parameters is checked for null.
        /// </summary>
        public static void FillManualRcnGlView<TStatement>(EntityViewParameters parameters, GlStatementCalcFieldsConfig<TStatement> CalcFieldsConfig)
            where TStatement : GlStatement
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            parameters.ColumnsWidthBestFit = true;
            parameters.AllowFrozenColumns = true;
            parameters.PagingDisabled = true;
            parameters.ForeverScroll = true;

            // Hidden Count over GlStatementComment ids, marked grouping like the bank version, so
            // both manual views start with the same three grouping columns.
            parameters.AddColumn<GlStatementComment, long>(p => p.Id, aggregateFunction: AggregateFunction.Count, hidden: true, isGrouping: true);
            parameters.AddColumn<GlStatement, long>(entity => entity.RecState, isGrouping: true);
            parameters.AddColumn<GlStatement, long>(entity => entity.GlTp.Code, isGrouping: true);

            parameters.AddCalcColumn(CalcFieldsConfig, b => b.CntrvAmountFormatted);
            parameters.AddColumn<GlStatement, long>(entity => entity.ValueDate);
            parameters.AddColumn<GlStatement, long>(entity => entity.TrnDate);
            parameters.AddColumn<GlStatement, long>(entity => entity.ChequeNB);
            parameters.AddColumn<GlStatement, long>(entity => entity.Description);
            parameters.AddColumn<GlStatement, long>(entity => entity.VoucherNB);
            parameters.AddColumn<GlStatement, long>(entity => entity.CreationDateTime);
        }

        /// <summary>
        /// Fills the Es layout for bank statements. It groups by account owner and account and
        /// shows, for each statement, maxima over its reconciliation results. Both arguments are
        /// checked before anything is written, so a null config raises ArgumentNullException here
        /// instead of failing later at the first calc column.
        /// </summary>
        public static void FillEsBnkView<TBnkStatement>(EntityViewParameters parameters, BnkStatementCalcFieldsConfig<TBnkStatement> calcFieldsConfig)
            where TBnkStatement : BnkStatement
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));
            if (calcFieldsConfig == null) throw new ArgumentNullException(nameof(calcFieldsConfig));

            parameters.ColumnsWidthBestFit = true;
            parameters.AllowFrozenColumns = true;
            parameters.PagingDisabled = true;
            parameters.ForeverScroll = true;

            parameters.AddColumn<BnkStatementComment, long>(p => p.Id, aggregateFunction: AggregateFunction.Count, hidden: true, isGrouping: true);
            parameters.AddColumn<BnkStatement, long>(entity => entity.RecState, isGrouping: true);
            // Grouping runs on account owner code and then account code. SR.Acc is passed for the
            // account column, while the owner column gets no such text.
            parameters.AddColumn<BnkStatement, long>(entity => entity.Account.Master.AccOwner.Code, isGrouping: true);
            parameters.AddColumn<BnkStatement, long>(entity => entity.Account.Master.Code, SR.Acc, isGrouping: true);
            // Results is a collection of RcnBnkGl2Bnk rows, so one statement can link to several
            // results. Each of these three columns takes its own Max over that collection, with
            // null in the text argument. The maxima are independent, so they need not come from
            // one result. For example, results on run 5 with ResNum 2 and on run 7 with ResNum 1
            // show run 7 and ResNum 2 in the same row.
            parameters.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.Job.Id, null, AggregateFunction.Max);
            parameters.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.Id, null, AggregateFunction.Max);
            parameters.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.ResNum, null, AggregateFunction.Max);
            // The statement type code is a plain column here, not a grouping one as in the manual
            // and Grid bank views.
            parameters.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code);

            parameters.AddColumn<BnkStatement, long>(entity => entity.TrnDate);
            // The transaction amount and the countervalue amount are both calculated columns. They
            // sit next to the transaction date and the value date respectively.
            parameters.AddCalcColumn(calcFieldsConfig, c => c.TrnAmountFormatted);
            parameters.AddColumn<BnkStatement, long>(entity => entity.ValueDate);

            parameters.AddCalcColumn(calcFieldsConfig, b => b.CntrvAmountFormatted);

            parameters.AddColumn<BnkStatement, long>(entity => entity.Description);
            parameters.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);
            // The same bank file entry columns as the manual bank view follow the description and
            // cheque number. Changes to that list have to be repeated in all three bank fillers.
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.PaymentInformationId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.AccountServicerReference);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.AdditionalTransactionInfo);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.RemittanceInformation);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.RemittanceInformationRef);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.EndToEndId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.MandateId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.InstructedAmount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.InstructedAmountSourceCurrency);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorAccount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorAccountId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorAccount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorAnyBIC);
            parameters.AddColumn<BnkStatement, long>(entity => entity.CreationDateTime);
        }

        /// <summary>
        /// Gl counterpart of FillEsBnkView. It aggregates over RcnBnkGl2Gl results and ends with
        /// VoucherNB and CreationDateTime instead of bank file entry fields. Only parameters is
        /// checked for null; a null config would first be touched at the transaction amount calc
        /// column.
        /// </summary>
        public static void FillEsGlView<TStatement>(EntityViewParameters parameters, GlStatementCalcFieldsConfig<TStatement> CalcFieldsConfig)
            where TStatement : GlStatement
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            parameters.ColumnsWidthBestFit = true;
            parameters.AllowFrozenColumns = true;
            parameters.PagingDisabled = true;
            parameters.ForeverScroll = true;

            parameters.AddColumn<GlStatementComment, long>(p => p.Id, aggregateFunction: AggregateFunction.Count, hidden: true, isGrouping: true);
            parameters.AddColumn<GlStatement, long>(entity => entity.RecState, isGrouping: true);
            parameters.AddColumn<GlStatement, long>(entity => entity.Account.Master.AccOwner.Code, isGrouping: true);
            // SR.GlAcc is passed for the account column, in place of the SR.Acc text used by the
            // bank Es view.
            parameters.AddColumn<GlStatement, long>(entity => entity.Account.Master.Code, SR.GlAcc, isGrouping: true);
            // This uses the same independent Max aggregation as the bank Es view, here over
            // RcnBnkGl2Gl rows. Job id, run id and ResNum may each come from a different linked
            // result.
            parameters.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Result.Run.Job.Id, null, AggregateFunction.Max);
            parameters.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Result.Run.Id, null, AggregateFunction.Max);
            parameters.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Result.ResNum, null, AggregateFunction.Max);
            parameters.AddColumn<GlStatement, long>(entity => entity.GlTp.Code);

            parameters.AddColumn<GlStatement, long>(entity => entity.TrnDate);
            // The transaction amount is calculated through the Gl config, so the config's
            // TStatement type has to match the Gl statements being listed.
            parameters.AddCalcColumn(CalcFieldsConfig, b => b.TrnAmountFormatted);

            parameters.AddColumn<GlStatement, long>(entity => entity.ValueDate);
            parameters.AddCalcColumn(CalcFieldsConfig, b => b.CntrvAmountFormatted);

            parameters.AddColumn<GlStatement, long>(entity => entity.Description);
            parameters.AddColumn<GlStatement, long>(entity => entity.ChequeNB);
            parameters.AddColumn<GlStatement, long>(entity => entity.VoucherNB);
            parameters.AddColumn<GlStatement, long>(entity => entity.CreationDateTime);
        }

        /// <summary>
        /// Fills the general grid layout for bank statements. It adds a reconciliation activity
        /// column, a calculated Origin and DocumentNB. It is the only bank layout here that sets a
        /// sort order: TrnDate descending, added as its last step. Only parameters is checked for
        /// null.
        /// </summary>
        public static void FillGridBnkView<TBnkStatement>(EntityViewParameters parameters, BnkStatementCalcFieldsConfig<TBnkStatement> CalcFieldsConfig)
            where TBnkStatement : BnkStatement
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            parameters.ColumnsWidthBestFit = true;
            parameters.AllowFrozenColumns = true;
            parameters.PagingDisabled = true;
            parameters.ForeverScroll = true;

            // Hidden comment count, as in the other bank views, placed first so it comes before
            // the grouping columns.
            parameters.AddColumn<BnkStatementComment, long>(p => p.Id, aggregateFunction: AggregateFunction.Count, hidden: true, isGrouping: true);

            parameters.AddColumn<BnkStatement, long>(entity => entity.RecState, isGrouping: true);
            // Activity is the Max over all linked RcnBnkGl2Bnk results, with
            // SR.ReconciliationResultActivity passed for its text. A statement with several
            // results therefore shows one activity value. This column sits between RecState and
            // the account groupings and is not marked grouping itself.
            parameters.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.Activity, SR.ReconciliationResultActivity, AggregateFunction.Max);


            // Owner code, account code and statement type code are all grouping columns here. With
            // the hidden comment count and RecState, that gives five grouping columns in this
            // view.
            parameters.AddColumn<BnkStatement, long>(entity => entity.Account.Master.AccOwner.Code, isGrouping: true);
            parameters.AddColumn<BnkStatement, long>(entity => entity.Account.Master.Code, isGrouping: true);
            parameters.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code, isGrouping: true);

            parameters.AddColumn<BnkStatement, long>(entity => entity.TrnDate);
            parameters.AddColumn<BnkStatement, long>(entity => entity.ValueDate);

            // The countervalue amount is the only calculated amount in the Grid views; there is no
            // transaction amount column as in the Es views.
            parameters.AddCalcColumn(CalcFieldsConfig, b => b.CntrvAmountFormatted);

            parameters.AddColumn<BnkStatement, long>(entity => entity.Description);
            parameters.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);
            parameters.AddColumn<BnkStatement, long>(entity => entity.CreationDateTime);
            // Origin comes from the calc fields config rather than from an entity property, like
            // the formatted amount above it.
            parameters.AddCalcColumn(CalcFieldsConfig, b => b.Origin);
            parameters.AddColumn<BnkStatement, long>(entity => entity.DocumentNB);
            // The bank file entry columns come last here, after CreationDateTime, Origin and
            // DocumentNB, so this view orders them differently from the manual and Es bank views.
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.PaymentInformationId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.AccountServicerReference);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.Owner.AdditionalTransactionInfo);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.RemittanceInformation);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.RemittanceInformationRef);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.EndToEndId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.MandateId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.InstructedAmount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.InstructedAmountSourceCurrency);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorAccount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.DebtorAccountId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateDebtorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorCode);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.CreditorAccount);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorName);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorId);
            parameters.AddColumn<BnkStatement, long>(entity => entity.BnkFileEntryDetails.UltimateCreditorAnyBIC);

            // To display the recent transaction on top in Account Statement screen
            parameters.AddSorting<BnkStatement, long>(t => t.TrnDate, OrderDirection.Desc);
        }

        /// <summary>
        /// Gl counterpart of FillGridBnkView. It has the activity aggregate over RcnBnkGl2Gl
        /// results, DocumentNB and VoucherNB as the last columns, and the same newest-first sort on
        /// TrnDate. Only parameters is checked for null.
        /// </summary>
        public static void FillGridGlView<TStatement>(EntityViewParameters parameters, GlStatementCalcFieldsConfig<TStatement> CalcFieldsConfig)
            where TStatement : GlStatement
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            parameters.ColumnsWidthBestFit = true;
            parameters.AllowFrozenColumns = true;
            parameters.PagingDisabled = true;
            parameters.ForeverScroll = true;

            parameters.AddColumn<GlStatementComment, long>(p => p.Id, aggregateFunction: AggregateFunction.Count, hidden: true, isGrouping: true);

            parameters.AddColumn<GlStatement, long>(entity => entity.RecState, isGrouping: true);
            // A single activity value per Gl statement is again the Max over its linked results,
            // with the same SR text as the bank grid.
            parameters.AddColumnDetailAggregate<GlStatement, long, RcnBnkGl2Gl, long>(entity => entity.Results, detail => detail.Result.Run.Activity, SR.ReconciliationResultActivity, AggregateFunction.Max);

            // The company and account grouping columns get explicit text from two different SR
            // classes. GeneralSetup.BL.SR has to be written out in full because the SR alias at
            // the top points at the Reconciliation class.
            parameters.AddColumn<GlStatement, long>(entity => entity.Account.Master.AccOwner.Code, GeneralSetup.BL.SR.Company, isGrouping: true);
            parameters.AddColumn<GlStatement, long>(entity => entity.Account.Account.Master.Code, SR.Account, isGrouping: true);
            parameters.AddColumn<GlStatement, long>(entity => entity.GlTp.Code, isGrouping: true);

            parameters.AddColumn<GlStatement, long>(entity => entity.TrnDate);

            parameters.AddColumn<GlStatement, long>(entity => entity.ValueDate);
            // The countervalue amount is the only calculated column in this view. The config is
            // first used here, after all the grouping columns have been added.
            parameters.AddCalcColumn(CalcFieldsConfig, b => b.CntrvAmountFormatted);

            parameters.AddColumn<GlStatement, long>(entity => entity.Description);
            parameters.AddColumn<GlStatement, long>(entity => entity.ChequeNB);
            parameters.AddColumn<GlStatement, long>(entity => entity.DocumentNB);
            parameters.AddColumn<GlStatement, long>(entity => entity.VoucherNB);

            // Sorts by TrnDate descending so the most recent transactions are listed first,
            // matching the bank grid layout.
            parameters.AddSorting<GlStatement, long>(t => t.TrnDate, OrderDirection.Desc);
        }
    }
}
