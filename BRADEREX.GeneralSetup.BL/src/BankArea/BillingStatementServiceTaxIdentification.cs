/*
 * Holds one tax identification line of a billing statement service as a persisted entity: a
 * number, description, rate, and two signed amounts, each with its own currency, one for the host
 * and one for pricing. The AutoMapper profile fills this entity from a DTSTaxIdentification
 * record, and the NHibernate class mapping ties it to the table named by TABLE_NAME.
 */
using AutoMapper;
using NHibernate.Mapping.ByCode.Conformist;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;

using MiroLin.Tools;

using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
	[DisplayResource(typeof(SR))]
	[ClassId("FD1C2188-A5EA-4584-95D6-6C6CC19215F1")]
	public class BillingStatementServiceTaxIdentification : CmpPsevdoOwned<long, BillingStatementService>
	{
		/// <summary>
		/// Table name read by the NHibernate mapping below.
		/// </summary>
		public const string TABLE_NAME = "BLNGST_SRV_TXID";

		//==========================================
		#region Properties
		/// <summary>
		/// Number
		/// </summary>
		public virtual string Number
		{
			get;
			set;
		}

		/// <summary>
		/// Description
		/// </summary>
		public virtual string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Rate
		/// </summary>
		public virtual decimal? Rate
		{
			get;
			set;
		}

		/// <summary>
		/// Amount
		/// </summary>
		public virtual decimal? HostAmount
		{
			get;
			set;
		}

		/// <summary>
		/// Currency
		/// </summary>
		public virtual string HostAmountCurrency
		{
			get;
			set;
		}

		/// <summary>
		/// HostAmountSign
		/// </summary>
		public virtual bool? HostAmountSign
		{
			// Nullable, so null means no sign was given. The profile never sets this from Sign,
			// which goes to PricingSign instead.
			get;
			set;
		}

        /// <summary>
        /// Amount
        /// </summary>
        public virtual decimal? PricingAmount
        {
            get;
            set;
        }

        /// <summary>
        /// Currency
        /// </summary>
        public virtual string PricingCurrency
        {
            get;
            set;
        }

        /// <summary>
        /// PricingSign
        /// </summary>
        public virtual bool? PricingSign
        {
            get;
            set;
        }

        #endregion Properties

        //==========================================
        #region Constructors
        public BillingStatementServiceTaxIdentification()
		{
		}

		#endregion Constructors

	} //BillingStatementServiceTaxIdentification

	//=========================================================
	public class BillingStatementServiceTaxIdentificationProfile : Profile
	{
		public BillingStatementServiceTaxIdentificationProfile()
		{
			// Members not named here are filled by AutoMapper's same-name convention, so renaming
			// a property on either type changes what gets copied.
			CreateMap<DTSTaxIdentification, BillingStatementServiceTaxIdentification>()
				.ForMember(m => m.Id, o => o.Ignore())
				.ForMember(m => m.Owner, o => o.Ignore())
				.ForMember(m => m.PricingSign, o => o.MapFrom(s => s.Sign));
		}
	}

	//=========================================================
	public class BillingStatementServiceTaxIdentificationNhibMap : ClassMapping<BillingStatementServiceTaxIdentification>
	{
		//=====================================================
		public BillingStatementServiceTaxIdentificationNhibMap()
		{
			// Only the table name is set in this mapping, taken from the entity's constant.
			this.TableName(BillingStatementServiceTaxIdentification.TABLE_NAME);
		}
	} //BillingStatementServiceTaxIdentificationNhibMap

} //namespace BRADEREX.GeneralSetup.BL.BankArea
