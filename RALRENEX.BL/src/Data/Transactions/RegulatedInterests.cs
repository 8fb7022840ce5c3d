/*
 * Holds the settings and results of a regulated interest calculation: mode, day count basis,
 * amount and currency, rates, period dates and number of days. RegulatedInterestsNHibMap maps it
 * as a component and leaves the two calculated values unpersisted, while
 * RegulatedInterestsTreeComparer lists the properties its entity tree comparison uses.
 */
using System;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Linq;
using NHibernate;
using MiroLin.Tech.BL.EntityTree;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using FastEnumUtility;
using Microsoft.AspNet.OData;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	[DisplayResource(typeof(SR))]
	public class RegulatedInterests : Cmp
	{
		public virtual InterestsCalculationMode CalculationMode { get; set; }

		public virtual DayCountBasis CalcBasis { get; set; }

		private TrnRates _rates;

		/// <summary>
		/// The attribute ties this amount to the currency held in Ccy.
		/// </summary>
		[AmountForCurrency(nameof(Ccy))]
		public virtual decimal Amount { get; set; }

		[Display(Name = nameof(BRADEREX.GeneralSetup.BL.SR.Currency), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
		public virtual Currency Ccy { get; set; }

		public virtual decimal PrevCcyAmount { get; set; }
		/// <summary>
		/// Never returns null: a missing rates object is created empty on first read.
		/// </summary>
		public virtual TrnRates Rates { get { return _rates ?? (_rates = new TrnRates()); } set { _rates = value; } }
		public virtual DateTime? ApplicationDate { get; set; }
		public virtual DateTime? StartDate { get; set; }
		public virtual DateTime? EndDate { get; set; }
		public virtual int NumberOfDays { get; set; }
		public virtual decimal CalculatedRate { get; set; }
		public virtual decimal CalculatedAWP { get; set; }
		public virtual bool IsDebit { get; set; }
		/// <summary>
		/// Starts at 1 rather than the decimal default of 0.
		/// </summary>
		public virtual decimal ChangeCcyRate { get; set; } = 1;
	}
	public class RegulatedInterestsNHibMap : ComponentMapping<RegulatedInterests>
	{
		public RegulatedInterestsNHibMap()
		{
			this.BasePropName(t => t.Rates, "RT");
			this.BasePropName(t => t.NumberOfDays, "N_DAYS");
			Property(entity => entity.ChangeCcyRate, map => map.Scale(6));
			// CalculatedRate and CalculatedAWP are not stored, so on a freshly loaded object they
			// hold 0.
			this.NotMapped(t => t.CalculatedRate);
			this.NotMapped(t => t.CalculatedAWP);
		}
	}
	public class RegulatedInterestsTreeComparer : EntityTreeComparer<RegulatedInterests>
	{
		protected override void Init()
		{
			// Adds the properties to one group in this order, leaving out the two unmapped
			// calculated values, and then registers the group ahead of the other groups.
			EntityTreeSortGroup<RegulatedInterests> cmpGroup = new EntityTreeSortGroup<RegulatedInterests>();

			cmpGroup.AddProperty(e => e.StartDate);
			cmpGroup.AddProperty(e => e.EndDate);
			cmpGroup.AddProperty(e => e.ApplicationDate);
			cmpGroup.AddProperty(e => e.NumberOfDays);
			cmpGroup.AddProperty(e => e.Ccy);
			cmpGroup.AddProperty(e => e.IsDebit);
			cmpGroup.AddProperty(e => e.Amount);
			cmpGroup.AddProperty(e => e.PrevCcyAmount);
			cmpGroup.AddProperty(e => e.ChangeCcyRate);
			cmpGroup.AddProperty(e => e.CalculationMode);
			cmpGroup.AddProperty(e => e.CalcBasis);
			cmpGroup.AddProperty(e => e.Rates);

			AddBeforeOtherGroup(cmpGroup);
		}
	}
}
