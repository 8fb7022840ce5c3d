/*
 * Defines a payment transfer entity, its export/import field rules, its entity configuration and
 * an empty full-text field container. The entity widens the base rules for editing and deletion.
 * It reads identifier types from the owners of its two accounts: the initiating party and the
 * debtor both come from AccToDb, and the beneficiary comes from AccToCr. Export/import relaxes the
 * debtor, creditor, purpose and CreateInterco fields but requires both account master codes.
 */
using System.Data.SqlTypes;
using System.Linq;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityTemplates;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment {

    /// <summary>
    /// Entity for Intra Transfer between Own Accounts
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("TreasuryTransfer", typeof(SR))]
    [ClassId("052F26B4-3B9D-49F2-B33F-81A692AD3D40")]
    [EntityCategory(typeof(Modularity.MainDataCategoryCash), EntityUsage.AllPossible, false, 40)]
    public class BalancingTransfer : PaymentTransferBase<BalancingTransferParticipants, BalancingTransferProperties>,
        Data.Transaction.IBaseTransactionProperties<BalancingTransferProperties>,
        IIntercoTransaction<BalancingTransfer, BalancingTransferProperties>,
        IEntityFunctionalExtension<BalancingTransfer, long>, IEntityCreatableWithTemplate<BalancingTransferTemplate> {

        #region Public Methods

        /// <summary>
        /// A ZBA transaction type makes the entity editable whatever the base rule says; for any
        /// other type, base.IsEditable decides.
        /// </summary>
        protected internal override bool IsEditable() => Properties.TransactionType == StatementOriginCash.ZBA || base.IsEditable();

        /// <summary>
        /// Parsed as base OR (type Id 7 AND reconciliation context active). A null TransactionType
        /// gives a null Id that never equals 7, and the context service is resolved only when the
        /// Id matches.
        /// </summary>
        public override bool IsDeletable() => base.IsDeletable() ||
             Properties.TransactionType?.Id == 7 && IocContainer.Get<IOprnContext>().IsContextActive(ReconciliationContext.Reconciliation);

        /// <summary>
        /// Uses the AccToDb owner, the same source as GetDebtorIdentifier. The first identifier
        /// flagged Main wins, and the result is null when none is flagged or its Identifier is
        /// null. Participants, AccToDb, Master and AccOwner are not null-checked, so each must be
        /// set.
        /// </summary>
        public override IdentifierType GetInitiationPartyIdentifier() {
            return Participants.AccToDb.Master.AccOwner.Identifiers.FirstOrDefault(x => x.Main)?.Identifier?.Type;
        }

        public override IdentifierType GetDebtorIdentifier() {
            return Participants.AccToDb.Master.AccOwner.Identifiers.FirstOrDefault(x => x.Main)?.Identifier?.Type;
        }

        public override IdentifierType GetBeneficiaryIdentifier() {
            // Same lookup as the debtor's, but on the AccToCr owner, with the same null results.
            return Participants.AccToCr.Master.AccOwner.Identifiers.FirstOrDefault(i => i.Main)?.Identifier?.Type;
        }
        #endregion
    }

    /// <summary>
    /// Export/Import mapping for Balancing Transfer
    /// </summary>
    public class BalancingTransferExportImportFields : PaymentTransferBaseExportImportFieldsConfig<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties> {
        public BalancingTransferExportImportFields() {
            NotRequired(e => e.Participants.DebID);
            NotRequired(e => e.Participants.DebID.Id);
            NotRequired(e => e.Participants.CreID);
            NotRequired(e => e.Participants.CreID.Id);
            NotRequired(e => e.Properties.Purpose);
            NotRequired(e => e.Properties.CreateInterco);

            Required(e => e.Participants.AccToDb.Master.Code);
            Required(e => e.Participants.AccToCr.Master.Code);
        }
    }

    /// <summary>
    /// Configuration of the Balancing Transfer
    /// </summary>
    public class BalancingTransferConfiguration : EntityConfiguration<BalancingTransfer> {
        protected override void Initialize() {
            base.Initialize();
            // base.Initialize runs first so this definition is added on top of the inherited ones;
            // CntrvAmountCre is left out of batch updates.
            Define(x => x.Properties.CntrvAmountCre).SetExcludeFromBatchUpdate();
        }
    }

    /// <summary>
    /// Full Text Search Fields for Balancing Transfer
    /// </summary>
    public class BalancingTransferFTFields : FullTextFieldsContainer<BalancingTransfer> {
    }
}
