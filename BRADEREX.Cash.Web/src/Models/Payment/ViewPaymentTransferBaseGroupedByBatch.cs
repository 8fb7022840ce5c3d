/*
 * Predefined list view of payment transfers grouped by banking batch number. FillView adds the
 * columns in display order: transaction number, transaction date, the debit and credit account
 * codes, banking status, lifecycle status and status notes. Two of these are calculated fields
 * read from the calc-fields config, which FillView casts to the type that CalcFieldsConfigType
 * returns.
 */
using System;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// Transfers grouped by their banking batch, as ViewPaymentTransferBaseGroupedByBankingFile groups
    /// them by banking file; the account types give the credit account column.
    /// </summary>
    public class ViewPaymentTransferBaseGroupedByBatch<TPaymentTransfer, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier> : BasePredefinedView<TPaymentTransfer, EntityViewParameters>
            where TPaymentTransfer : PaymentTransferBase<TParticipants, TProperties>, BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages.IEntityLifecycle
            where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
            where TProperties : PaymentTransferBaseProperties, new()
            where TAcc : AccountBase
            where TCreditAcc : EntityExtender<TAcc, long>
    {
        public ViewPaymentTransferBaseGroupedByBatch(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code { get { return SR.BalancingTransferViewGroupedByBatch; } }
        /// <summary>
        /// Must name the same type that FillView casts its config to.
        /// </summary>
        protected override Type CalcFieldsConfigType { get { return typeof(PaymentCalcFieldsConfig<TPaymentTransfer>); } }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            // Throws InvalidCastException when the config is of any other type; the null check on
            // the view runs first.
            var fields = (PaymentCalcFieldsConfig<TPaymentTransfer>)calcFieldsConfig;
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.GeneralInfo.TrnNumber);
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.Properties.TrnDate);
            // Debit and credit accounts are shown by the code of their Master account.
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.Participants.AccToDb.Master.Code);
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.Participants.AccToCr.Master.Code);
            parametersView.AddCalcColumn(fields, x => x.BankingStatusLoc);
            parametersView.AddColumn<TPaymentTransfer, long>(e => e.LifecycleStatus);
            parametersView.AddCalcColumn(fields, x => x.StatusNotes);
            // The grouping by batch number is added after the columns, so rows are gathered under
            // their batch.
            parametersView.AddGrouping<TPaymentTransfer, long>(e => e.BankingBatch.Number);
        }
    }
}
