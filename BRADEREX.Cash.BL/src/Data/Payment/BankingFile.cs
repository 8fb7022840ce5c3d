/*
 * Defines the banking file entity and an empty full-text field container for it. The entity
 * records a file identifier, status, state date and error message, and links a set of payment
 * transfers.
 */
using BRADEREX.Cash.BL.Modularity;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BankingFile", typeof(SR))]
    [ClassId("6BEC1C58-908F-4FD6-B0EE-FC970A460C14")]
    [ExcludeFromBatchUpdate]
    [EntityCategory(typeof(ImpExpCategoryCash), EntityUsage.AllPossible, false, 11)]
    public class BankingFile : EntityVersioned<long>
    {
        private ISet<PaymentTransferBase> _transfers;
        private EventedSetWrapper<PaymentTransferBase> _wrappedTransfers;

        #region Properties

        [NHibernate.Envers.Configuration.Attributes.Audited(TargetAuditMode = NHibernate.Envers.Configuration.Attributes.RelationTargetAuditMode.NotAudited)]
        public virtual ISet<PaymentTransferBase> Transfers
        {
            get
            {
                // Adding a transfer sets its BankingFile to this file and removing one clears it.
                // The set is mapped inverse, so that transfer-side reference is what persists the
                // link.
                return EventedCollectionExtensions.ConfigureRelation<PaymentTransferBase, BankingFile>(ref _transfers, ref _wrappedTransfers,
                                                    (x, _) => x.BankingFile = this,
                                                    (x, _) => x.BankingFile = null);
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref _transfers, ref _wrappedTransfers, value, this);
            }
        }
        /// <summary>
        /// BankingFileValidator requires this to be unique and at least 1, so the default 0 fails
        /// validation.
        /// </summary>
        public virtual long FileId { get; set; }

        public virtual string FileStatus { get; set; }

        /// <summary>
        /// Kept as text, not as a date type.
        /// </summary>
        public virtual string StateDate { get; set; }

        public virtual string ErrorMessage { get; set; }

        #endregion
    }

    #region BankingFileFTFields

    public class BankingFileFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<BankingFile>
    {
    }

    #endregion

}
