/*
 * Defines the rec summary portlet grid by pairing each column key constant with a localized header
 * and a field of the tree list row model. The constructor fixes the tree list builder, and
 * FillColumns later reads it back through GridBuilder to bind each column to a
 * RecSummaryPortletModel property.
 */
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
    public class RecSummaryPortletCustomCellsConfiguration : BasePredefinedCustomCellGridConfig<RecSummaryPortletModel, RecSummaryPortletDto>
    {
        /// <summary>
        /// AddColumn receives these string values as keys, so renaming a constant is harmless but
        /// changing its value changes the column key.
        /// </summary>
        public const string NAME = "Name";
        public const string CURRENCY = "Currency";
        public const string TRX_GLDATE = "Trx_GLDate";
        public const string VALUEDATE = "ValueDate";
        public const string DESCRIPITION = "Descripition";
        public const string COMMENTS = "Comments";
        public const string CHEQUE = "Cheque";
        public const string R = "R";
        public const string RECDATE = "RecDate";
        public const string DEBITAMOUNT = "DebitAmount";
        public const string CREDITAMOUNT = "CreditAmount";
        public const string DEBITBALANCE = "DebitBalance";
        public const string CREDITBALANCE = "CreditBalance";
        public const string THEORDEBITBALANCE = "TheorDebitBalance";
        public const string THEORCREDITBALANCEME = "TheorCreditBalance";
        /// <summary>
        /// The builder created here is the instance FillColumns casts back, so passing any other
        /// builder type breaks that cast.
        /// </summary>
        public RecSummaryPortletCustomCellsConfiguration()
			: base("RecSummaryReport", new RecSummaryPortletTreeListBuilder(), "RecSummaryPortletPortler") { }

        protected override void FillColumns()
        {
            // The as cast yields null for any other builder type, and the first Field call would
            // then throw NullReferenceException.
            var treeGridBuilder = GridBuilder as RecSummaryPortletTreeListBuilder;

            // Headers are passed as lambdas, so SR is read when the base invokes them rather than
            // once here.
            AddColumn(NAME, () => SR.Dimension, treeGridBuilder.Field(t => t.Name));
            AddColumn(CURRENCY, () => SR.Currency, treeGridBuilder.Field(t => t.Currency));
            AddColumn(TRX_GLDATE, () => SR.Trx_GlDate, treeGridBuilder.Field(t => t.TrxDate));  
            AddColumn(VALUEDATE, () => SR.ValueDate, treeGridBuilder.Field(t => t.ValDate));
            AddColumn(DESCRIPITION, () => SR.Description, treeGridBuilder.Field(t => t.Description));
            AddColumn(COMMENTS, () => SR.Report_Comments, treeGridBuilder.Field(t => t.Comments));
            AddColumn(CHEQUE, () => SR.Cheque, treeGridBuilder.Field(t => t.Cheque));
            // The R key binds to IsReconcilied, which the model holds as a string rather than a
            // bool.
            AddColumn(R, () => SR.IsReconcilied, treeGridBuilder.Field(t => t.IsReconcilied)); 
            AddColumn(RECDATE, () => SR.ReconciliationDate, treeGridBuilder.Field(t => t.ReconciliationDate));
            AddColumn(DEBITAMOUNT, () => SR.DebitAmount, treeGridBuilder.Field(t => t.DebitAmount));
            AddColumn(CREDITAMOUNT, () => SR.CreditAmount, treeGridBuilder.Field(t => t.CreditAmount));
            AddColumn(DEBITBALANCE, () => SR.DebitBalance, treeGridBuilder.Field(t => t.DebitBalance));
            AddColumn(CREDITBALANCE, () => SR.CreditBalance, treeGridBuilder.Field(t => t.CreditBalance));
            AddColumn(THEORDEBITBALANCE, () => SR.TheoreticalDebitBalance, treeGridBuilder.Field(t => t.TheoreticalDebitBalance));
            AddColumn(THEORCREDITBALANCEME, () => SR.TheoreticalCreditBalance, treeGridBuilder.Field(t => t.TheoreticalCreditBalance)); 
        }
    }
}
