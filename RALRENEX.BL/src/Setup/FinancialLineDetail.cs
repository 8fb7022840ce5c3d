/*
 * Defines the financial line detail entity together with its access rights, NHibernate mapping,
 * validation rules and tree sort order. A detail carries an amount in a currency, its
 * main-currency amount and applied rate, and, depending on DetailType, a company, counterparty or
 * transaction type. Its Transactions set keeps each transaction's FinancialLine pointing back at
 * the detail. The validator ties DetailType to the reference that must be filled, and the comparer
 * keeps those same three references in their own group.
 */
namespace RALRENEX.BL.Setup
{
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using BRADEREX.GeneralSetup.BL;
	using NHibernate;
	using NHibernate.Mapping.ByCode;
	using NHibernate.Mapping.ByCode.Conformist;
	using NHibernate.Validator.Engine;
	using MiroLin.BL;
	using SR = RALRENEX.BL.SR;
	using MiroLin.BL.Attributes;
	using MiroLin.BL.EntityConfiguration.Attributes;
	using MiroLin.BL.EntityUsage;
	using MiroLin.BL.Localization;
	using MiroLin.BL.Validation;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.EntityTree;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Tools;
	using RALRENEX.BL.Data.Transactions;
	using RALRENEX.BL.Modularity;
	using RALRENEX.BL.Setup.Parties;
	using RALRENEX.BL.Setup.Transaction;

	[DisplayResource(new[] { typeof(RALRENEX.BL.SR) })]
	[DisplayEntityName("FinancialLineDetail", typeof(RALRENEX.BL.SR))]
	[ClassId("D05EDAC9-B1A0-49B4-9877-57A4DD02676A")]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupModuleSpecificCategoryDI), EntityUsage.AllPossible)]
	public class FinancialLineDetail : Entity<long>, IFinLineDetail, ICurrencyRateContainer<FinancialLineDetail>
	{
		private ISet<BaseTransactionDI> _transactions;
		private EventedSetWrapper<BaseTransactionDI> _wrapedTransactions;

		public virtual BaseFinancialLine FinancialLine { get; set; }

		public virtual FinLineDetailType DetailType { get; set; }

		public virtual string Global { get; set; }

		[AmountForCurrency("Currency")]
		public virtual decimal Amount { get; set; }

		public virtual Currency Currency { get; set; }

		public virtual decimal MainCcyAmount { get; set; }

		// Starts at 1, so a new detail passes the validator's rule that the rate be above zero
		// before any rate is applied.
		public virtual decimal AppliedRate { get; set; } = 1.0m;

		public virtual DITransactionType TrnType { get; set; }

		public virtual Company2DI Company { get; set; }

		public virtual PartyBase2DI Counterparty { get; set; }

		[Display(Name = nameof(RALRENEX.BL.SR.QuotationPlace), ResourceType = typeof(RALRENEX.BL.SR))]
		public virtual QuotationPlace QP { get; set; }

		public virtual ISet<BaseTransactionDI> Transactions
		{
			get
			{
				// Adding a transaction to the returned set sets its FinancialLine to this detail,
				// and removing it sets that to null, so both ends stay in step in memory.
				return EventedCollectionExtensions.ConfigureRelation<BaseTransactionDI, FinancialLineDetail>(ref _transactions, ref _wrapedTransactions, (x, _) => x.FinancialLine = this, (x, _) => x.FinancialLine = null);
			}
			set => EventedCollectionExtensions.SetContainer(ref _transactions, ref _wrapedTransactions, value, this);
		}

		// Held in memory only; the mapping excludes this and SpotRate from the table.
		public virtual string RateDirection { get; set; }
        public virtual string SpotRate { get; set; }
    }

	[ClassId("5F9115EB-A309-47CD-A1E7-CE58F9ACEB55")]
	public class FinancialLineDetailRights : CrudRightsWOComments<FinancialLineDetail>
	{
		public override string NodeName => SR.FinancialLineDetail;
	}

	public class FinancialLineDetailRightDef : RepositoryFunctionalRightDef<FinancialLineDetail, long, IRepositoryExtended<FinancialLineDetail, long>, FinancialLineDetailRights> { }

	public class FinancialLineDetailNhibMap : ClassMapping<FinancialLineDetail>
	{
		public FinancialLineDetailNhibMap()
		{
			this.TableName("FINLINE_DTLS");
			this.NotMapped(x => x.RateDirection);
			this.NotMapped(x => x.SpotRate);

			Set(x => x.Transactions, colmap =>
			{
				// Inverse tells NHibernate that the transaction end owns the link, so changes to
				// this set alone are not written; the back-reference kept by the getter carries
				// it.
				colmap.Inverse(true);
			});
		}
	}

	public class FinancialLineDetailValidator : ValidationDefEx<FinancialLineDetail>
	{
		public FinancialLineDetailValidator()
		{
			// Amount must be strictly positive, so a zero or negative detail fails validation.
			DefineComparison(x => x.Amount).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterThan, decimal.Zero);
			DefineComparison(x => x.AppliedRate).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterThan, decimal.Zero);
			Define(x => x.Currency).NotNullable();
			this.ValidateInstance.By((detail, validationContext) =>
			{
				var isValid = true;
				// && binds tighter than ||, so each type is checked only against its own
				// reference. A Company detail with no Company fails, while detail types other than
				// these three pass this rule. The message names the type by its localized enum
				// caption.
				if (detail.DetailType == FinLineDetailType.Company && detail.Company == null || 
					detail.DetailType == FinLineDetailType.Counterparty && detail.Counterparty == null ||
					detail.DetailType == FinLineDetailType.TrnType && detail.TrnType == null)
				{
					isValid = false;
					validationContext.AddInvalid(string.Format(LocalizationHelper.CurrentUserCultureInfo,
						SR.ErrorEntityCodeIsRequiredInFinLineDetails,
						LocalizationHelper.GetEnumElementCaption<FinLineDetailType>(detail.DetailType)));
				}

				return isValid;
			});
		}
	}

	public class FinancialLineDetailTreeComparer : EntityTreeComparer<FinancialLineDetail>
	{
		protected override void Init()
		{
			// Both groups are added before any other properties, and group1 holds the three
			// references that DetailType chooses between.
			var group0 = new EntityTreeSortGroup<FinancialLineDetail>();
			group0.AddProperty(e => e.FinancialLine);
			group0.AddProperty(e => e.Transactions);
			group0.AddProperty(e => e.DetailType);
			group0.AddProperty(e => e.Amount);
			group0.AddProperty(e => e.Currency);
			group0.AddProperty(e => e.Global);
			group0.AddProperty(e => e.MainCcyAmount);
			group0.AddProperty(e => e.AppliedRate);
			group0.AddProperty(e => e.QP);
			AddBeforeOtherGroup(group0);

			var group1 = new EntityTreeSortGroup<FinancialLineDetail>();
			group1.AddProperty(e => e.TrnType);
			group1.AddProperty(e => e.Company);
			group1.AddProperty(e => e.Counterparty);
			AddBeforeOtherGroup(group1);
		}
	}
}
