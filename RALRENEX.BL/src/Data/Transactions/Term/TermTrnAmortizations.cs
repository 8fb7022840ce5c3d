/*
 * Extends the transaction amortization settings with a calculation mode, rates and maturity dates,
 * and maps them as an NHibernate component on top of the base amortization columns.
 */
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation;
using MiroLin.BL.Localization;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using FastEnumUtility;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.BL.Data.Transactions.Term
{
	[DisplayResource(typeof(SR))]
	public class TermTrnAmortizations : TrnAmortizations
	{
		public virtual TermAmortizationsCalculationMode CalculationMode { get; set; }

		private TrnRates _rates;

		/// <summary>
		/// The getter creates an empty TrnRates on first read, so it never returns null. Setting
		/// null makes the next read create a new instance, and MaturityDates behaves the same way.
		/// </summary>
		public virtual TrnRates Rates
		{
			get { return _rates ?? (_rates = new TrnRates()); }
			set { _rates = value; }
		}

		private TrnMaturityDates _maturityDates;

		public virtual TrnMaturityDates MaturityDates
		{
			get { return _maturityDates ?? (_maturityDates = new TrnMaturityDates()); }
			set { _maturityDates = value; }
		}


	}

	public class TermTrnAmortizationsNHibMap : BaseTrnAmortizationsNHibMap<TermTrnAmortizations>
	{
		public TermTrnAmortizationsNHibMap()
		{
			// MaturityDates is given an empty table name, and Rates gets the column base name RT.
			this.TableName(t => t.MaturityDates, "");
			this.BasePropName(t => t.Rates, "RT");

		}
	}
}
