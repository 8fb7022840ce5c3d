/*
 * Holds the base amortization settings of a transaction: a fictitious length, first redemption and
 * first annuity amounts, and two switches. It comes with a validator and an NHibernate component
 * map. The generic map is shared by TrnAmortizationsNHibMap and by TermTrnAmortizationsNHibMap,
 * which adds its own columns.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;


namespace RALRENEX.BL.Data.Transactions.Term
{
	[DisplayResource(typeof(SR))]
	public class TrnAmortizations : Cmp
	{

		public virtual Int32 FictitiousLength { get; set; }

		public virtual Decimal FirstRedemption { get; set; }

		public virtual Decimal FirstAnnuity { get; set; }

		public virtual Boolean UseFirstAnnuity { get; set; }

		public virtual Boolean AdjustFirstAmortization { get; set; }

	}

	public class TrnAmortizationsValidator : ValidationDefEx<TrnAmortizations>
	{
		public TrnAmortizationsValidator()
		{
			// Both amounts may be zero but not negative; FictitiousLength and the two switches get
			// no check here.
			DefineComparison(x => x.FirstRedemption).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
			DefineComparison(x => x.FirstAnnuity).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
		}
	}

	public class BaseTrnAmortizationsNHibMap<TAmortizations> : NHibernate.Mapping.ByCode.Conformist.ComponentMapping<TAmortizations>
		where TAmortizations : TrnAmortizations
	{
		protected BaseTrnAmortizationsNHibMap()
		{
			// Each call sets the column base name of one property. Since the constructor is
			// protected and generic, every derived amortization map gets these same names.
			this.BasePropName(t => t.FictitiousLength, "FCT_LNGTH");
			this.BasePropName(t => t.FirstRedemption, "RDMPT_AMNT");
			this.BasePropName(t => t.UseFirstAnnuity, "FRST_ANNTY");
			this.BasePropName(t => t.AdjustFirstAmortization, "ADJ_FRST_AMRT");
		}
	}

	/// <summary>
	/// Closes the base map over TrnAmortizations itself, with no extra columns.
	/// </summary>
	public class TrnAmortizationsNHibMap : BaseTrnAmortizationsNHibMap<TrnAmortizations>
	{
		public TrnAmortizationsNHibMap()
		{
		}
	}
}
