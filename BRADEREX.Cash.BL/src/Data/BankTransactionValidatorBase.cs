/*
 * Holds validation rules shared by bank transaction types. BTC must be set, Amount must differ
 * from zero, and a directional flow-code subcategory must match BTC's direction. When either the
 * flow code or BTC is missing, the direction check passes and only the not-null rule reports it.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
	public abstract class BankTransactionValidatorBase<T1, T, TEntLink> : CashEntryValidatorBase<T1, T, TEntLink, BankTransactionOrigin> where T1 : BankTransaction, IRcnStatement<T, long, RcnBnkFlowResult, TEntLink, BankTransactionOrigin>, IAccountStatement<Account2Cash, AccountBaseCompany, long>
        where T : EntityVersioned<long>, IRcnStatement<T, long, RcnBnkFlowResult, TEntLink, BankTransactionOrigin>
        where TEntLink : Ent2Result<T, long, RcnBnkFlowResult>
    {
		protected BankTransactionValidatorBase()
		{
            Define(x => x.BTC).NotNullable();
			// Only zero is rejected, so negative amounts pass this rule.
			DefineComparison(x => x.Amount).Compare(Relation.NotEqualTo, decimal.Zero); 
			ValidateInstance
				.By
				((bnkTrn, validationContext) =>
					{
						bool isValid = true;
						// Returning true here leaves a missing BTC to the NotNullable rule and
						// treats a missing flow code as acceptable.
						if (bnkTrn.FlowCode == null || bnkTrn.BTC == null)
						{
                                return true;
						}
						TrxDirection flowSubCatDirection = bnkTrn.FlowCode.FlowSubcategory.Direction;
						TrxDirection btcDirection = bnkTrn.BTC.Direction;
						// An Undefined subcategory accepts any BTC direction. For example, a
						// Credit subcategory with a Debit BTC fails, while an Undefined
						// subcategory with a Debit BTC passes.
						if (flowSubCatDirection != btcDirection && flowSubCatDirection != TrxDirection.Undefined)
						{
							isValid = false;
							validationContext.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrDifferentDirections, SR.BTC, SR.FlowCode));
						}
						return isValid;
					});
		}
	}
}
