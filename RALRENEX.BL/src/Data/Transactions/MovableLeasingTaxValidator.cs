/*
 * Defines the tax entry of a movable leasing transaction, its NHibernate mapping and its
 * validator, all built on the shared TaxBase types with the table prefix "ML", which gives the
 * table name "ML_TX".
 */
using FastEnumUtility;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using MiroLin.BL.Attributes;

namespace RALRENEX.BL.Data.Transactions
{
	[ClassId("5F992993-C741-474E-AF8E-A71FD2392842")]
	[DisplayResource(typeof(SR))]
	public class MovableLeasingTax : TaxBase<MovableLeasing>, IMovableLeasingTax
	{
		public virtual bool ResidualValue { get; set; }
	}

	public class MovableLeasingTaxNhibMap : TaxBaseNhibMap<MovableLeasingTax, MovableLeasing>
	{
		public MovableLeasingTaxNhibMap()
			: base("ML")
		{
		}
	}

	public class MovableLeasingTaxValidator : TaxBaseValidator<MovableLeasingTax, MovableLeasing>
	{
		/// <summary>
		/// Adds no rules of its own, so the base constructor's check that Amount is not negative is
		/// the only rule here.
		/// </summary>
		public MovableLeasingTaxValidator()
		{
			
		}
	}

}
