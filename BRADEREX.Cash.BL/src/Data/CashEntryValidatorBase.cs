/*
 * Holds validation rules shared by cash statement entry types, all registered once in the
 * constructor. An account is required, and every linked result needs a non-default ResTp unless a
 * reconciliation context is active. The transaction amount must be nonzero. An instance-level
 * check rejects entries dated on or before the account's initial balance dates unless a setting
 * allows such entries. Subclasses supply the concrete model, link and origin types.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Data
{
    public abstract class CashEntryValidatorBase<TModel, T, TEntLink, TOrigin> : ValidationDefEx<TModel>
        where TModel : EntityVersioned<long>,
                       IRcnStatement<T, long, RcnBnkFlowResult, TEntLink, TOrigin>, 
                       IAccountStatement<Account2Cash, AccountBaseCompany, long>
        where T : EntityVersioned<long>, IRcnStatement<T, long, RcnBnkFlowResult, TEntLink, TOrigin>
        where TEntLink : Ent2Result<T, long, RcnBnkFlowResult>
        where TOrigin : IOrigin
    {
        protected CashEntryValidatorBase()
        {
            Define(x => x.Account).NotNullable();

            // While a ReconciliationContext is active this rule passes outright. Otherwise every
            // result must carry a ResTp other than its default value. The rule is tagged for both
            // inserts and updates.
            Define(x => x.Results)
                .Satisfy(r => IocContainer.Get<IOprnContext>().IsContextActiveByType(typeof(ReconciliationContext))
                              || r.All(x => x.Result.ResTp != default))
                .WithMessage(SR.ValidationErrUpdateReconciledSt)
                .WithTags(ValidationScopeBoxed.InsAndUpdArr);

            // Only zero is rejected, so both positive and negative amounts pass.
            DefineComparison(x => x.TrnAmount).Compare(Relation.NotEqualTo, decimal.Zero);

            ValidateInstance.By((stmt, validationContext) =>
            {
                // With no context there is nowhere to record messages, so the entry is reported
                // invalid without any detail.
                if (validationContext == null)
                {
                    return false;
                }

                // The flag is not returned early, so the two date checks can both add their
                // messages in the same pass.
                var isValid = true;

                if (stmt == null)
                {
                    isValid = false;
                    validationContext.AddInvalid<TModel, TModel>(MiroLin.BL.SR.EntityNotFound + ": " + LocalizationHelper.GetEntityCaption(typeof(TModel)), e => e);
                }
                else if (stmt.Account != null && !IocContainer.Get<CashAllowEntriesBeforeInitialBalanceSetting>().Value)
                {
                    var balanceImpacts = IocContainer.Get<IAccountBalanceImpacts<T, long>>();
                    var initialBalDate = balanceImpacts.GetInitialBalanceDate(stmt.Account.Id, false);

                    // The dates are nullable, so when no initial balance date exists the
                    // comparison is false and the check passes. Because of this, .Value below is
                    // reached only when a date is present. An entry dated the same day as the
                    // initial balance fails, since >= includes equality.
                    if (initialBalDate >= stmt.TrnDate)
                    {
                        isValid = false;
                        validationContext.AddInvalid<TModel, DateTime>(string.Format(Cult.Inv(), SR.InitialBalEntriesWithGreaterTrnDateExistsMsg, initialBalDate.Value.ToShortDateString()), e => e.TrnDate);
                    }

                    // The date fetched with false is compared with TrnDate above, and the date
                    // fetched with true is compared with ValueDate.
                    var initialBalValueDate = balanceImpacts.GetInitialBalanceDate(stmt.Account.Id, true);

                    if (initialBalValueDate >= stmt.ValueDate)
                    {
                        isValid = false;
                        validationContext.AddInvalid<TModel, DateTime>(string.Format(Cult.Inv(), SR.InitialBalEntriesWithGreaterValueDateExistsMsg, initialBalValueDate.Value.ToShortDateString()), e => e.ValueDate);
                    }
                }

                return isValid;
            });
        }
    }
}
