/*
 * Holds the spot exchange's rate, margin, mirror and intercompany settings on top of the common
 * transaction properties, as a component persisted by SpotExchangePropertiesNHibMap.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	[DisplayResource(typeof (SR), typeof (GeneralSetup.BL.SR))]
	public class SpotExchangeProperties : TransactionProperties, ICurrencyRateContainer<SpotExchangeProperties>, IClassFunctionalExtension<SpotExchangeProperties>
	{
		public SpotExchangeProperties()
		{
			// The delivery date starts at the current UTC time rather than the DateTime default.
			DeliveryDate = DateTimeHelper.UtcNow;
		}

		[Display(Name = "QuotationPlace", ResourceType = typeof(GeneralSetup.BL.SR))]
		public virtual QuotationPlace QP { get; set; }
		public virtual DateTime? RateDate { get; set; }
		public virtual decimal AppliedRate { get; set; }

		public virtual decimal Margin { get; set; }

		/// <summary>
		/// On a top-level exchange, saving through SpotExchangeRepository creates or refreshes a
		/// mirror transaction while this is set; clearing it removes the first child transaction.
		/// </summary>
		public virtual bool Mirror { get; set; }

		[Display(Name = "IntercoAccounts", ResourceType = typeof(BL.SR))]
		public virtual bool IntercoAccounts { get; set; }

		[Display(Name = "IntercoFlowsFor", ResourceType = typeof(BL.SR))]
		public virtual IntercoFlowsType IntercoFlowsType { get; set; }

		public virtual IntercoFlowsCurrenciesType IntercoCcyType { get; set; }

		/// <summary>
		/// On the mirror these four are swapped: its Cmp accounts take the parent's Cntrp ones, and
		/// the reverse.
		/// </summary>
		public virtual Account2Cash IntercoInitialAccountCmp { get; set; }
		public virtual Account2Cash IntercoInitialAccountCntrp { get; set; }
		public virtual Account2Cash IntercoCntrvAccountCmp { get; set; }
		public virtual Account2Cash IntercoCntrvAccountCntrp { get; set; }
		public virtual DateTime DeliveryDate { get; set; }

	}
}
