/*
 * Holds the state shared by payment transfers sent to the bank: general and additional info
 * sections created on first read, the banking batch and file, the lifecycle status, sending data
 * and warning text. The lifecycle status drives most behaviour. IsEditable and IsDeletable read
 * it, GetSyncCashFlowsImpl uses IsEditable to decide whether cash flows follow the transfer, and
 * the validators call both to block changes or deletion. GetNonEditableMessage builds the matching
 * user text from localized status captions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [DisplayResource(typeof(SR))]
    [ClassId("AD9E5D2D-A6C0-4D4B-B932-188C2D6455D7")]
    [LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.None, false, 100)]
    public class PaymentTransferBase : CashFlowsGenerator, IEntityLifecycle, IBaseTransactionGeneralInfo<PaymentTransferGeneralInfo, CashTransactionType>, IBaseTransactionAdditionalInfo<TransactionAdditionalInfo>
    {
        private PaymentTransferGeneralInfo _generalInfo;
        private TransactionAdditionalInfo _additionalInfo;

        public virtual PaymentTransferGeneralInfo GeneralInfo
        {
            get { return _generalInfo ?? (_generalInfo = new PaymentTransferGeneralInfo()); }
            set { _generalInfo = value; }
        }

        public virtual TransactionAdditionalInfo AdditionalInfo
        {
            get { return _additionalInfo ?? (_additionalInfo = new TransactionAdditionalInfo()); }
            set { _additionalInfo = value; }
        }

        public virtual BankingBatch BankingBatch { get; set; }
        public virtual BankingFile BankingFile { get; set; }

        /// <summary>
        /// New transfers start in ToComplete.
        /// </summary>
        public virtual PaymentTransactionStatus LifecycleStatus { get; set; }= PaymentTransactionStatus.ToComplete;

        public virtual User SentBy { get; set; }

        public virtual DateTime? SendingDateTime { get; set; }

        public virtual string BankingStatus { get; set; }

        [Display(Name = "SetupData", ResourceType = typeof(SR))]
        public new virtual PaymentTransferBaseSetup Setup { get; set; }

        public virtual string Warnings { get; set; }

        /// <summary>
        /// The value is computed from Warnings, and the empty setter lets the property be assigned
        /// without effect.
        /// </summary>
        public virtual bool IsWithWarnings
        {
            get { return !string.IsNullOrWhiteSpace(Warnings); }
            set { }
        }

        /// <summary>
        /// Cash flows sync while the transfer is editable and none of its flows is Actual, and
        /// otherwise only when the status is Completed. So a Completed transfer always syncs, and a
        /// non-editable transfer that is not Completed never does.
        /// </summary>
        protected override bool GetSyncCashFlowsImpl()
        {
            if (IsEditable() && CashFlows.All(f => f.Status != CashFlowStatus.Actual))
                return true;
            return LifecycleStatus == PaymentTransactionStatus.Completed;
        }


        /// <summary>
        /// A transfer is editable when the TransactionStatusEdit operation context is active, when
        /// its status is at or before Ready in enum order, or when it is in SendingError. It is
        /// also editable in BankingStatusError, but only if no banking file is linked or that
        /// file's FileId is 0. Because &amp;&amp; binds tighter than ||, the file test applies to
        /// that last status alone.
        /// </summary>
        protected internal virtual bool IsEditable()
        {
            var oprnCtx = IocContainer.Get<IOprnContext>();
            return oprnCtx.IsContextActive<string>("TransactionStatusEdit")
                || LifecycleStatus <= PaymentTransactionStatus.Ready
                   || LifecycleStatus == PaymentTransactionStatus.SendingError
                   || LifecycleStatus == PaymentTransactionStatus.BankingStatusError && (BankingFile == null || BankingFile.FileId == 0);
        }

        /// <summary>
        /// Unlike IsEditable, neither the error statuses nor the edit context allow deletion.
        /// </summary>
        public virtual bool IsDeletable()
        {
            return LifecycleStatus <= PaymentTransactionStatus.Ready;
        }

        /// <summary>
        /// Joins two localized texts with a space. The first is formatted with the ToComplete and
        /// Ready captions, the second with the SendingError and BankingStatusError captions, both
        /// using Cult.Inv() as the format provider.
        /// </summary>
        public static string GetNonEditableMessage()
        {
            var completedStatusName = LocalizationHelper.GetEnumElementCaption(PaymentTransactionStatus.ToComplete.ToStringEnum(), typeof(PaymentTransactionStatus));
            var readyStatusName = LocalizationHelper.GetEnumElementCaption(PaymentTransactionStatus.Ready.ToStringEnum(), typeof(PaymentTransactionStatus));

            var errEditMessage = SR.ErrNonEditableForAlreadySent;

            var sendErrorStatusName = LocalizationHelper.GetEnumElementCaption(PaymentTransactionStatus.SendingError);
            var bankingErrorStatusName = LocalizationHelper.GetEnumElementCaption(PaymentTransactionStatus.BankingStatusError);

            var errExtraMessage = SR.ErrNonEditableNotSendErrorNotErroneousSending;


            return string.Format(Cult.Inv(), errEditMessage, completedStatusName, readyStatusName) +
                   " "
                        + string.Format(Cult.Inv(), errExtraMessage, sendErrorStatusName, bankingErrorStatusName);
        }

        #region XEye

        /// <summary>
        /// These X-Eye identifiers return null here, and subclasses can override them.
        /// </summary>
        public virtual IdentifierType GetInitiationPartyIdentifier()
        {
            return null;
        }

        public virtual IdentifierType GetDebtorIdentifier()
        {
            return null;
        }

        public virtual IdentifierType GetBeneficiaryIdentifier()
        {
            return null;
        }
        #endregion
    }
}
