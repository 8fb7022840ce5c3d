/*
 * Defines the payment transfer entity together with its full-text, tree and export/import
 * configuration. When IsCreOccPrty is set, CreOccPrty is filled on its first read through
 * PaymentTransferRepository, and GetBeneficiaryIdentifier reads that occasional counterparty
 * instead of the stored beneficiary party. The two configuration classes list properties excluded
 * from the export tree or not required in import and export, and IsCreOccPrty is kept out of
 * import and export entirely.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityTemplates;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.FullText;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment.BLmanagement;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.BL.Data.Payment
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("PaymentTransfer", typeof(SR))]
	[ClassId("6D541832-8186-4D3B-A46F-A2045C469B3D")]
	[EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible, false, 50)]
	[EntityWithBLTypeProperty(typeof(PaymentTransfer), new[] { "CreOccPrty" })]
	public class PaymentTransfer : PaymentTransferBase<PaymentTransferParticipants, PaymentTransferProperties>, IEntityCreatableWithTemplate<PaymentTransferTemplate>, IEntityFunctionalExtension<PaymentTransfer, long>
	{
		// Backing field for CreOccPrty; the getter starts a load only while this is null.
		private OccasionalCounterPartyWithAccount _creOccPrty;
		// True only while the repository mapping runs, so a read of CreOccPrty from inside that
		// mapping returns the current field instead of starting the load again.
		private bool _isCreOccPrtyInitializing;

		public virtual bool IsCreOccPrty { get; set; }

		/// <summary>
		/// Occasional Counterparty.
		/// </summary>
		public virtual OccasionalCounterPartyWithAccount CreOccPrty
		{
			get
			{
				// Loads only when the flag is on and nothing is cached; if the mapping leaves the
				// field null, the next read tries again.
				if (!_isCreOccPrtyInitializing && IsCreOccPrty && _creOccPrty == null)
				{
					_isCreOccPrtyInitializing = true;

					try
					{
						PaymentTransferRepository.MapOccationalCounterpartyWithAccount(this);
					}
					finally
					{
						// Reset in finally so that an exception from the mapping does not leave
						// the guard set and block every later load.
						_isCreOccPrtyInitializing = false;
					}
				}

				return _creOccPrty;
			}
			set { _creOccPrty = value; }
		}

		#region methods from @Fields.Custom.cs

		public override IdentifierType GetInitiationPartyIdentifier()
		{
			// Takes the first main identifier of the owner of the master account and returns null
			// when none is marked main or it has no identifier; GetDebtorIdentifier uses the same
			// lookup.
			var okp = Participants.AccToDb.Master.AccOwner
				.Identifiers.FirstOrDefault(c => c.Main);
			return okp?.Identifier?.Type;
		}

		public override IdentifierType GetDebtorIdentifier()
		{
			var okp = Participants.AccToDb.Master.AccOwner
				.Identifiers.FirstOrDefault(c => c.Main);
			return okp?.Identifier?.Type;
		}

		public override IdentifierType GetBeneficiaryIdentifier()
		{
			// A regular beneficiary supplies its main identifier type; with an occasional
			// counterparty, reading CreOccPrty may first trigger the lazy load.
			if (!IsCreOccPrty)
				return Participants.BenPrty.Identifiers.FirstOrDefault(i => i.Main)
					?.Identifier?.Type;
			return CreOccPrty.BeneficiaryIdentifier;
		}
		#endregion
	}
	#region FullTextFieldsContainer Start
	public class PaymentTransferFTFields : FullTextFieldsContainer<PaymentTransfer>
	{
		/// <summary>
		/// Constructs FullText Search fields container with default fields
		/// </summary>
		public PaymentTransferFTFields()
			: base()
		{
		}
	}
	#endregion


	public class PaymentTransferConfiguration : EntityConfiguration<PaymentTransfer>
	{
		protected override void Initialize()
		{
			base.Initialize();
			// Each listed property is registered for conditional exclusion under the Export tree
			// category.
			ExcludeFromTreeConditional(e => e.IsWithWarnings, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.GenerateCashFlows, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.Properties.DbFlBdCdIsImported, EntityTreeRootCategory.Export);

			ExcludeFromTreeConditional(e => e.LifecycleStatus, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.BankingStatus, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.SendingDateTime, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.GeneralInfo.TrnNumber, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.Properties.Origin, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.Properties.TransactionType, EntityTreeRootCategory.Export);
			ExcludeFromTreeConditional(e => e.Properties.CntrvAmount, EntityTreeRootCategory.Export);
		}
	}

	public class PaymentTransferExportImportFields : PaymentTransferBaseExportImportFieldsConfig<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
	{
		public PaymentTransferExportImportFields() : base()
		{
			// These properties are marked as not required; IsCreOccPrty is excluded for both
			// directions.
			NotRequired(e => e.LifecycleStatus);
			NotRequired(e => e.IsWithWarnings);
			NotRequired(e => e.GenerateCashFlows);
			NotRequired(e => e.Properties.Origin);
			NotRequired(e => e.Properties.TransactionType);
			NotRequired(e => e.Properties.CntrvAmount);
			NotRequired(e => e.Properties.DbFlBdCd.Code);
			NotRequired(e => e.Properties.Purpose);
			NotRequired(e => e.SyncCashFlows);
			NotRequired(e => e.IsDetailsDirty);
			Exclude(e => e.IsCreOccPrty, ImpExpPropExcuded.Both);
		}
	}

}
