/*
 * Defines the billing statement service entity, a versioned child of BillingStatement. It holds
 * one charged service's description, codes, volume, prices, taxes and settlement amounts, plus its
 * own set of tax identification records. BillingStatementServiceRights and
 * BillingStatementServiceRightDef register CRUD rights for the entity, pairing it with its
 * extended repository and a localized node name. BillingStatementServiceNhibMap maps the entity to
 * its table and the tax identification set to a separate table.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Envers;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
	/// <inheritdoc cref="EntityVersioned{TId} " />
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(nameof(BillingStatementService), typeof(SR))]
	[ClassId("49E7552F-0212-4180-AE90-5558D63B7ABC")]
	[EntityCategoryAttribute(typeof(BankAreaCategoryStp))]
	public class BillingStatementService : EntityVersioned<long>, IModificationTimeStamps
	{
		/// <summary>
		/// BillingStatementServiceNhibMap reads this table name, so changing it changes the table
		/// the entity maps to.
		/// </summary>
		public const string TABLE_NAME = "BLNGST_SRV";

		#region Fields 

		/// <summary>
		/// Backing set for TaxIdentification, read and written only through the
		/// EventedCollectionExtensions calls in that property, together with the wrapper below.
		/// </summary>
		private ISet<BillingStatementServiceTaxIdentification> _taxIdentification;
		/// <summary>
		/// Wrapper kept alongside the raw set and passed by reference to the same helpers, so both
		/// fields are handled in one place.
		/// </summary>
		private EventedSetWrapper<BillingStatementServiceTaxIdentification> _wrappedTaxIdentification;

		#endregion Fields

		#region AggregatedProperties

		public virtual ISet<BillingStatementServiceTaxIdentification> TaxIdentification
		{
			// The getter passes both fields by reference and this entity as owner, so the helper
			// can set up the set as details of this master before returning it.
			get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<BillingStatementServiceTaxIdentification, long, BillingStatementService>(ref _taxIdentification, ref _wrappedTaxIdentification, this);
			// A new set goes through SetContainer with the same two fields rather than being
			// stored directly, so the getter's helper sees fields it has prepared.
			set => EventedCollectionExtensions.SetContainer<BillingStatementServiceTaxIdentification, BillingStatementService>(ref _taxIdentification, ref _wrappedTaxIdentification, value, this);
		}
		#endregion


		#region RelationProperties

		/// <inheritdoc cref="BillingStatement" />
		public virtual BillingStatement BillingStatement { get; set; }

		#endregion RelationProperties

		#region ValueProperties

		public virtual string ServiceBankId { get; set; }
		public virtual string ServiceDescription { get; set; }
		public virtual string ServiceCommonCode { get; set; }
		public virtual string ServiceCommonCodeIssuer { get; set; }
		public virtual string ServiceType { get; set; }
		public virtual decimal? ServiceVolume { get; set; }
		public virtual string ServicePriceCurrency { get; set; }
		/// <summary>
		/// Each money value is kept as a nullable decimal amount, a currency string and a separate
		/// nullable bool sign, as three independent properties that must be set together.
		/// </summary>
		public virtual decimal? ServiceUnitPriceAmount { get; set; }
		public virtual string ServiceUnitPriceCurrency { get; set; }
		public virtual bool? ServiceUnitPriceSign { get; set; }
		/// <summary>
		/// Enum-typed properties are nullable, so an unset value stays null instead of defaulting
		/// to the enum's zero value.
		/// </summary>
		public virtual BillingChargeMethod? ServicePriceMethod { get; set; }
		public virtual ServicePaymentMethod? ServicePaymentMethod { get; set; }
		/// <summary>
		/// The original charge price and its settlement amount follow the same amount, currency and
		/// sign pattern, under shortened property names.
		/// </summary>
		public virtual decimal? ServiceOriginalChrgPriceAmnt { get; set; }
		public virtual string ServiceOriginalChrgPriceCurr { get; set; }
		public virtual bool? ServiceOriginalChrgPriceSign { get; set; }
		public virtual decimal? ServiceOrigChrgSettlementAmnt { get; set; }
		public virtual string ServiceOrigChrgSettlementCurr { get; set; }
		public virtual bool? ServiceOrigChrgSettlAmntSign { get; set; }
		public virtual ServiceTaxDesignation? ServiceTaxeCode { get; set; }
		public virtual string ServiceTaxeRegion { get; set; }
		public virtual DTSTaxCalculationMethod? ServiceTaxCalculation { get; set; }
		/// <summary>
		/// Host-currency charge and tax amounts and the pricing-currency tax amount repeat the
		/// triple pattern once more.
		/// </summary>
		public virtual decimal? ServiceChargeHostAmount { get; set; }
		public virtual string ServiceChargeHostCurrency { get; set; }
		public virtual bool? ServiceChargeHostAmountSign { get; set; }
		public virtual decimal? ServiceTaxHostAmount { get; set; }
		public virtual string ServiceTaxHostCurrency { get; set; }
		public virtual bool? ServiceTaxHostAmountSign { get; set; }
		public virtual decimal? ServiceTaxPricingAmount { get; set; }
		public virtual string ServiceTaxPricingCurrency { get; set; }
		public virtual bool? ServiceTaxPricingAmountSign { get; set; }

		
		
		#endregion ValueProperties
		/// <summary>Entity was created</summary>
		public virtual DateTime CreationDateTime { get; set; }
		/// <summary>Entity was modified</summary>
		public virtual DateTime ModificationDateTime { get; set; }
	}
	/// <summary>
	/// 	<see cref="Rights" /> for <see cref="BillingStatementService" />.
	/// </summary>
	[ClassId("5C4B3A16-918F-20DF-BDC2-2DD68F3D9DED")]
	public class BillingStatementServiceRights : CrudRights<global::BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService>
	{
		/// <summary>
		/// 	<see cref="IRight.NodeName" />
		/// </summary>
		public override String NodeName
		{
			// Read from SR on every access rather than cached.
			get { return SR.BillingStatementService; }
		}
	}

	/// <summary>
	/// 	<see cref="BillingStatementService" /> functional right definition.
	/// </summary>
	[ClassId("61219914-AD40-3691-996E-2F0BBE19E51A")]
	public class BillingStatementServiceRightDef :
		RepositoryFunctionalRightDef<global::BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService, long,
			IRepositoryExtended<global::BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService, long>,
			global::BRADEREX.GeneralSetup.BL.BankArea.BillingStatementServiceRights>
	{
	}

	/// <summary>
	/// Only table names are configured in this constructor, and property and relation mappings are
	/// not set here.
	/// </summary>
	public class BillingStatementServiceNhibMap : ClassMapping<global::BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService>
	{
		public BillingStatementServiceNhibMap()
		{
			this.TableName(BillingStatementService.TABLE_NAME);
			// The tax identification set is stored in its own table, separate from the entity's
			// table.
			this.TableName(t => t.TaxIdentification, "BLNGST_SRV_TXID");
		}
	}
}
