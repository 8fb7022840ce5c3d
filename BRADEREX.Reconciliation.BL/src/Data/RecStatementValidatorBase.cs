/*
 * Supplies the shared validation rules for reconciliation statements: a required account, a
 * nonzero amount, checks on the linked results for each save scope, and a business-logic-only
 * check against the account's initial balance date. Derived validators get all of these rules by
 * calling this constructor.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
	public abstract class RecStatementValidatorBase<T, TEntLink, TAccExtender, TAccount, TOrigin> : ValidationDefEx<T>
		where T : EntityVersioned<long>, IRcnStatement, IRcnStatement<T, long, RcnBnkGlResult, TEntLink, TOrigin>, IAccountStatement<TAccExtender, TAccount, long>
		where TEntLink : Ent2Result<T, long, RcnBnkGlResult>
        where TAccExtender : EntityExtender<TAccount, long>, IEntity<long>
        where TOrigin : IOrigin
        where TAccount : class, IEntity<long>
    {
		protected RecStatementValidatorBase()
		{
			Define(x => x.Account).NotNullable();
			DefineComparison(x => x.Amount).Compare(Relation.NotEqualTo, decimal.Zero).WithMessage(SR.ValidationErrAmountZero);
			// Tagged for Update only. The predicate passes when a reconciliation context or the
			// balance edit context is active, or when no linked result has type Reconciliation.
			Define(x => x.Results).Satisfy(r => IocContainer.Get<IOprnContext>().IsContextActiveByType(typeof(ReconciliationContext)) || IocContainer.Get<IOprnContext>().IsContextActive(BalanceModificationContext.Edit) || r.All(x => x.Result.ResTp != RcnType.Reconciliation))
				.WithMessage(SR.ValidationErrUpdateReconciledSt).WithTags(ValidationScope.Update);
			Define(x => x.Results).Satisfy(r => r.All(x => x.Result.ResTp != RcnType.Reconciliation))
				.WithMessage(SR.ValidationErrUpdateReconciledSt).WithTags(ValidationScope.Insert, ValidationScope.Update, ValidationScope.Delete);
			// Fails any insert, update or delete while a linked result has type Cancellation.
			Define(x => x.Results).Satisfy(r => r.All(x => x.Result.ResTp != RcnType.Cancellation))
				.WithMessage(SR.ValidationErrDeleteCanceledSt).WithTags(ValidationScope.Insert, ValidationScope.Update, ValidationScope.Delete);
			ValidateInstance.ByForBusinessLogicOnly((stmt, validationContext) =>
			{
				bool result = true;
				// When the setting allows entries before the initial balance, the date check is
				// skipped and the statement passes.
				if (!IocContainer.Get<RecAllowEntriesBeforeInitialBalanceSetting>().Value)
				{
					var d = IocContainer.Get<IAccountBalanceImpacts<T, long>>().GetInitialBalanceDate(stmt.Account.Id, false);
					// The comparison is inclusive, so a statement dated on the initial balance
					// date itself fails. If no date is returned, the lifted comparison is false
					// and the check passes.
					if(d >= stmt.TrnDate)
					{
						result = false;
						validationContext.AddInvalid<BnkStatement, DateTime>(string.Format(Cult.Inv(), SR.InitialBalEntriesWithGreaterDateExistsMsg, d.Value.ToShortDateString()),
							e => e.TrnDate);
				}
				}
				return result;
			});
		}
	}
}
