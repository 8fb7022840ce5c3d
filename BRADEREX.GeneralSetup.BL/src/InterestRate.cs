/*
 * Holds one interest-rate value for an index rate on a date. Each time borrower or lender is set,
 * it is rounded to 8 decimals with midpoints away from zero. The average is computed on read and
 * not stored.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[ClassId("C70EA908-461D-4F85-B2D8-1A7500D67D32")]
	[DisplayEntityName("InterestRate", typeof(SR))]
	[EntityCategory(typeof(MarketDataCategoryStp), EntityUsage.AllPossible, false, 50)]
	public class InterestRate : EntityVersioned<long>
	{
		public const byte SCALE = 6;

		public virtual IndexRate IndexRate { get; set; }
		public virtual DateTime Date { get; set; }

		private decimal _borrower;

		public virtual decimal Borrower
		{
			get
			{
				return _borrower;
			}
			set
			{
				_borrower = decimal.Round(value, 8, MidpointRounding.AwayFromZero);
			}
		}

		private decimal _lender;

		public virtual decimal Lender
		{
			get
			{
				return _lender;
			}
			set
			{
				_lender = decimal.Round(value, 8, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// Example: Borrower 1.00000001 and Lender 1.00000002 average 1.000000015, which rounds
		/// away from zero to 1.00000002.
		/// </summary>
		public virtual decimal Average => decimal.Round((Borrower + Lender) / 2, 8, MidpointRounding.AwayFromZero);
	}
}
