/*
 * Builds a predefined list view of payment transfers that groups rows by the status of their
 * banking file. FillView adds plain columns for the transfer number, date, debit account master
 * code, lifecycle status and banking file id. It adds calculated columns for the banking status
 * and status notes, which it reads from a PaymentCalcFieldsConfig. It then sets the grouping and a
 * descending sort. The calculated columns depend on the config object passed into FillView being
 * of the type that CalcFieldsConfigType names.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.BL;


namespace BRADEREX.Cash.Web.Models.Payment
{
    public class ViewPaymentTransferBaseGroupedByBankingFile<TPaymentTransfer, TParticipants, TProperties> : BasePredefinedView<TPaymentTransfer, EntityViewParameters>
            where TPaymentTransfer : PaymentTransferBase<TParticipants, TProperties>, BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages.IEntityLifecycle
            where TParticipants : PaymentTransferBaseParticipants, new()
            where TProperties : PaymentTransferBaseProperties, new()
    {
        public ViewPaymentTransferBaseGroupedByBankingFile(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.BalancingTransferViewGroupedByBankingFile; } }
        protected override Type CalcFieldsConfigType { get { return typeof(PaymentCalcFieldsConfig<TPaymentTransfer>); } }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.GeneralInfo.TrnNumber);
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.Properties.TrnDate);
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.Participants.AccToDb.Master.Code);
            // This is a direct cast, so a config of any other type throws InvalidCastException
            // here; CalcFieldsConfigType must keep naming this same closed generic type.
            var Fields = (PaymentCalcFieldsConfig<TPaymentTransfer>)calcFieldsConfig;
            parametersView.AddCalcColumn(Fields, x => x.BankingStatusLoc);
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.LifecycleStatus);
            parametersView.AddCalcColumn(Fields, x => x.StatusNotes);
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.BankingFile.FileId);
            // Both the grouping and the sort read through the BankingFile reference: rows are
            // grouped by file status, and each group is ordered by the file's state date, latest
            // first.
            parametersView.AddGrouping<TPaymentTransfer, long>(e => e.BankingFile.FileStatus);
            parametersView.AddSorting<TPaymentTransfer, long>(e => e.BankingFile.StateDate, OrderDirection.Desc);
        }
    }
}
