/*
 * Defines the banking batch entity, which groups payment transfers under a number and a status,
 * and an empty full-text field container for it. Transfers is a two-way relation: the evented set
 * points each added transfer's BankingBatch at this batch and clears it on removal. Because the
 * mapping is inverse, that transfer-side reference is what gets stored. BankingBatchRepository
 * fills Number from NUM_CODE when a new batch is saved without one.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Envers;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using NHibernate.Envers.Configuration.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Banking Batch
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BankingBatch", typeof(SR))]
    [ClassId("F6EB87FD-3745-437A-BB92-0D66355E4CE7")]
    [ExcludeFromBatchUpdate]
    [EntityCategory(typeof(ImpExpCategoryCash), EntityUsage.AllPossible, false, 10)]
    public class BankingBatch : EntityVersioned<long>, IModificationTimeStamps
    {
        private ISet<PaymentTransferBase> _transfers;
        private EventedSetWrapper<PaymentTransferBase> _wrappedTransfers;

        /// <summary>
        /// Number prefix code passed to the entity enumerator. A new batch saved with a blank
        /// Number gets a number generated from it with the date pattern yyyyMMdd.
        /// </summary>
        public const string NUM_CODE = "BB";

        #region Properties

        public virtual string Number { get; set; }
        /// <summary>
        /// New batches start in None.
        /// </summary>
        public virtual BankingBatchStatus Status { get; set; } = BankingBatchStatus.None;

        /// <summary>
        /// Transfers
        /// </summary>
        [Audited(TargetAuditMode = NHibernate.Envers.Configuration.Attributes.RelationTargetAuditMode.NotAudited)]
        public virtual ISet<PaymentTransferBase> Transfers
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelation<PaymentTransferBase, BankingBatch>(ref _transfers, ref _wrappedTransfers, (x, _) => x.BankingBatch = this, (x, _) => x.BankingBatch = null);
            }
            set
            {
                // Replaces the backing set through SetContainer, with this batch as the owner.
                EventedCollectionExtensions.SetContainer(ref _transfers, ref _wrappedTransfers, value, this);
            }
        }

        /// <summary>
        /// Id Service Job
        /// </summary>
        public virtual String IdServiceJob { get; set; }
        public virtual Guid TransactionType { get; set; }
        public virtual string Warnings { get; set; }

        [Display(Name = "SendDateTime", ResourceType = typeof(SR))]
        public virtual DateTime CreationDateTime { get; set; }
        [Display(Name = "UpdateDateTime", ResourceType = typeof(SR))]
        public virtual DateTime ModificationDateTime { get; set; }

        #endregion
    }

    #region BankingBatchFTFields

    public class BankingBatchFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<BankingBatch>
    {
    }

    #endregion

}
