/*
 * Defines the shared base for transaction taxes: flags for what the tax applies to, a calculation
 * basis and an amount, owned by an entity of type TOwner. TaxBaseNhibMap builds the table name
 * from a prefix, TaxBaseValidator rejects a negative Amount, and TermTrnTaxValidator adds flag
 * rules on top of that check, since its base constructor runs first.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	/// функциональные требования Cam 2
	/// </summary>
	[DisplayResource(typeof(SR))]
	public abstract class TaxBase<TOwner> : CmpPsevdoOwned<long, TOwner>, ITermTransactionTax
		where TOwner : IEntity
	{
		public virtual bool Tax { get; set; }
		public virtual bool Interests { get; set; }
		public virtual bool Amortization { get; set; }
		public virtual TrnTaxCalculationBasis CalcBasis { get; set; }
		public virtual decimal Amount { get; set; }
	}
	public class TaxBaseNhibMap<T, TOwner> : ClassMapping<T>
		where T : TaxBase<TOwner>
		where TOwner : IEntity
	{
		public TaxBaseNhibMap(string tablePrefix)
		{
			// For example, the prefix "ML" gives the table "ML_TX".
			this.TableName(tablePrefix + "_TX");
			Property(entity => entity.Amount, map => map.Scale(6));
		}
	}
	public class TaxBaseValidator<T, TOwner> : ValidationDefEx<T>
		where T : TaxBase<TOwner>
		where TOwner : IEntity
	{
		public TaxBaseValidator()
		{
			DefineComparison(t => t.Amount).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
		}
	}
	public class TermTrnTaxValidator<T, TOwner> : TaxBaseValidator<T, TOwner>
		where T : TaxBase<TOwner>
		where TOwner : IEntity
	{
		public TermTrnTaxValidator()
		{			
			ValidateInstance.By((tax, validationContext) =>
			{
				// All three checks run without returning early, so every broken rule is reported
				// at once; for example, both flags false with CalcBasis PercentOfInterests yields
				// two errors and false.
				bool IsValid = true;
				if (!tax.Amortization && !tax.Interests)
				{
					IsValid = false;
					validationContext.AddInvalid(SR.ValidationErrTaxFlagRequired);
				}
				// A percentage-of-amortization basis needs the Amortization flag; the error points
				// at that property.
				if (tax.CalcBasis == TrnTaxCalculationBasis.PercentOfAmortization && !tax.Amortization)
				{
					IsValid = false;
					validationContext.AddInvalid<T, bool>(SR.ValidationErrTaxAmortizationRequired, a => a.Amortization);
				}
				if (tax.CalcBasis == TrnTaxCalculationBasis.PercentOfInterests && !tax.Interests)
				{
					IsValid = false;
					validationContext.AddInvalid<T, bool>(SR.ValidationErrTaxInterestRequired, a => a.Interests);
				}
				return IsValid;
			});
		}
	}
}
