/*
 * Validates contract terms in two layers. Field rules in the constructor reject negative amounts,
 * require Part to be above zero, and require DateEnd not to precede StartDate. An instance rule
 * then adds cross-field checks. It records every failure rather than stopping at the first one,
 * and it returns false when any check fails.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.GeneralSetup.BL.BMT;

	using MiroLin.BL.Validation.CustomValidation;
	using MiroLin.BL.Validation.CustomValidation.Core;
	using MiroLin.Tools;

	public class BankContractTermValidator : 
		BestMatchTriangleValidator<BankContractTerm, long, Account2Cash>
	{
		public BankContractTermValidator()
		{
			DefineComparison(e => e.AuthorizationLimit).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
			DefineComparison(e => e.NotUsed).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
			DefineComparison(e => e.Part).Compare(Relation.GreaterThan, decimal.Zero);
			DefineComparison(e => e.HighestOverdraft).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
			DefineComparison(e => e.AlwAmount).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
			DefineComparison(e => e.FeeAmount).Compare(Relation.GreaterOrEqualTo, decimal.Zero);
			DefineRelation(x => x.DateEnd, Relation.NullableGreaterOrEqualToNullable, x => x.StartDate);

			ValidateInstance.By((term, validationContext) =>
			{
				var isValid = true;

				// A term needs at least one of account, bank branch, bank or company. When all
				// four are empty, the same message is attached to each of the four fields so every
				// candidate is flagged.
				if (term.Account == null && term.BankBranch == null && term.Bank == null && term.Company == null)
				{
					isValid = false;
					validationContext.AddInvalid<BankContractTerm, Account2Cash>(BRADEREX.Cash.BL.SR.ValidationErrAccNotFilled, pp => pp.Account);
					validationContext.AddInvalid<BankContractTerm, BankBranch>(BRADEREX.Cash.BL.SR.ValidationErrAccNotFilled, pp => pp.BankBranch);
					validationContext.AddInvalid<BankContractTerm, Company>(BRADEREX.Cash.BL.SR.ValidationErrAccNotFilled, pp => pp.Company);
					validationContext.AddInvalid<BankContractTerm, Bank>(BRADEREX.Cash.BL.SR.ValidationErrAccNotFilled, pp => pp.Bank);
				}

				// A nonzero amount needs its currency, and a zero amount may leave it empty. For
				// example, FeeAmount 0 with no FeeCurr passes, while FeeAmount 5 without FeeCurr
				// fails; the allowance and fee checks below follow the same rule.
				if (term.AuthorizationLimit != decimal.Zero && term.AuthCurr == null)
				{
					isValid = false;
					// These errors are not bound to a field. The message is built with invariant
					// culture from the required-field text and the currency's label.
					validationContext.AddInvalid(
						string.Format(Cult.Inv(), BRADEREX.Cash.BL.SR.ValidationErrRequired, BRADEREX.Cash.BL.SR.AuthCurr));
				}

				if (term.AlwAmount != decimal.Zero && term.AlwCurr == null)
				{
					isValid = false;
					validationContext.AddInvalid(
						string.Format(Cult.Inv(), BRADEREX.Cash.BL.SR.ValidationErrRequired, BRADEREX.Cash.BL.SR.AlwCurr));
				}

				if (term.FeeAmount != decimal.Zero && term.FeeCurr == null)
				{
					isValid = false;
					validationContext.AddInvalid(
						string.Format(Cult.Inv(), BRADEREX.Cash.BL.SR.ValidationErrRequired, BRADEREX.Cash.BL.SR.FeeCurr));
				}

				// Periodicity values are compared by their underlying order. The term fails when
				// Periodicity ranks above PaymentEndOf and passes when the two are equal.
				if (term.Periodicity > term.PaymentEndOf)
				{
					isValid = false;
					validationContext.AddInvalid(BRADEREX.Cash.BL.SR.ValidationErrPaymentEndOf);
				}

				return isValid;
			});
		}
	}
}
