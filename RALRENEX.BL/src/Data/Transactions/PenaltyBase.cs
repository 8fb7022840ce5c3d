/*
 * Defines a generic penalty owned by an entity of type T, with its amount, payment date,
 * calculation basis and linked cash flow entry. PenaltyBaseNhibMap builds the table name from a
 * prefix and stores Amount at six decimals, and PenaltyBaseValidator rejects negative amounts.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Attributes;
using MiroLin.Tools;
using NHibernate.Criterion;
using NHibernate;

namespace RALRENEX.BL.Data.Transactions
{
	[DisplayResource(typeof(SR))]
	public class PenaltyBase<T> : CmpPsevdoOwned<long, T>, IPenalty
		where T : IEntity
	{
		public virtual RedemptionCalculationBasis CalcBasis { get; set; }
		public virtual decimal Amount { get; set; }
		/// <summary>
		/// Defaults to the UTC time at which the object is constructed.
		/// </summary>
		public virtual DateTime PaymentDate { get; set; } = DateTime.UtcNow;

		[Display(Name = "CashFlowEntry", ResourceType = typeof(BRADEREX.Cash.BL.SR))]
		public virtual CashFlow CashFlow { get; set; }
	}

	public class PenaltyBaseNhibMap<T, TOwner> : ClassMapping<T>
		where T : PenaltyBase<TOwner>
		where TOwner : IEntity
	{
		public PenaltyBaseNhibMap(string tablePrefix)
		{
			// For example, the prefix "ML" gives the table "ML_PNLTY".
			var name = tablePrefix + "_PNLTY";
			this.TableName(name);
			Property(entity => entity.Amount, map => map.Scale(6));
		}
	}

	public class PenaltyBaseValidator<T, TOwner> : ValidationDefEx<T>
		where T : PenaltyBase<TOwner>
		where TOwner : IEntity
	{
		public PenaltyBaseValidator()
		{
			// Zero passes; only negative amounts fail.
			DefineComparison(t => t.Amount).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
		}
	}
}
