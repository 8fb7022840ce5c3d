/*
 * Helpers for validating payment setup entities and deciding when their warnings may be cleared.
 * Validation runs through the entity validation manager inside the SETUP_VALIDATION operation
 * context, which is what lets SetupValidatorBase.IsValidInContext apply its rules. Use of a setup
 * is judged from open transfers: account predicates become lists of account ids, and balancing or
 * payment transfers at or below Ready that reference those ids count as use. Warnings are cleared
 * only when no such transfer exists, and IsAccountIdValid collects every identifier failure into
 * the constraint context.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public static class PaymentSetupValidatorsHelper
    {
        /// <summary>
        /// Operation context names: SETUP_VALIDATION is pushed by ValidateSetup, and an active
        /// TRN_VALIDATION makes SetupValidatorBase.WarningValidation skip its checks.
        /// </summary>
        public const string SETUP_VALIDATION = "SetupValidation";
        public const string TRN_VALIDATION = "TrnValidation";

        /// <summary>
        /// Tag set shared by IsPaymentSetupValid and the instance validator registered in
        /// SetupWithWarningsValidatorBase, combining the setup tag with a Warnings business-logic
        /// context.
        /// </summary>
        internal static readonly object[] _IsPaymentSetupValid_tags = new object[]
        {
            SETUP_VALIDATION,
            new BusinessLogicOnlyValidationContext<string>("Warnings"),
        };

        #region validators

        private static IReadOnlyCollection<IValidationResult> ValidateSetup<T>(
            T setupEntity,
            object[] tags)
            where T : class, IEntity<int>, IEntityWithWarnings
        {
            var setupManager = IocContainer.Get<IEntityValidationManager<T, int>>();
            // The context is active only inside the using block, so rules that test for
            // SETUP_VALIDATION run only during this call.
            using (IocContainer.Get<IOprnContext>().AddContext<string?>(SETUP_VALIDATION))
            {
                return setupManager.OptionalValidation(
                    setupEntity, tags,
                    new IValidationResult[] { });
            }
        }

        public static bool IsPaymentSetupValid<T>(T setupEntity, out IEnumerable<IValidationResult> results)
            where T : class, IEntity<int>, IEntityWithWarnings
        {
            if (setupEntity == null)
            {
                throw new ArgumentNullException(nameof(setupEntity));
            }

            // Results with a null or empty message are dropped, and the setup counts as valid when
            // none remain.
            results = ValidateSetup(setupEntity, _IsPaymentSetupValid_tags).Where(x => !x.Message.IsNullOrEmpty());

            return !results.Any();
        }

        private static void ClearSetupWarnings<T>(T setupEntity)
            where T : class, IEntity<int>, IEntityWithWarnings
        {
            if (setupEntity == null)
            {
                throw new ArgumentNullException(nameof(setupEntity));
            }

            // Runs validation with no tags; the results are discarded.
            ValidateSetup(setupEntity, new object[] { });
        }

        private static Func<BalancingTransfer, bool> GetTreasuryTransferInUse(
            IReadOnlyCollection<long> accList, long? trnId = null)
        {
            // Matches balancing transfers still at or below Ready, other than trnId, whose debit
            // or credit account master is in accList; a null trnId excludes no transfer.
            return t => t.LifecycleStatus <= PaymentTransactionStatus.Ready
                && (trnId != t.Id)
                && (accList.Contains(t.Participants!.AccToDb!.Master.Id)
                || accList.Contains(t.Participants!.AccToCr!.Master.Id));
        }

        private static Func<PaymentTransfer, bool> GetPaymentTransferInUseDeb(IReadOnlyCollection<long> accList, long? trnId = null)
        {
            return t => t.LifecycleStatus <= PaymentTransactionStatus.Ready
                && (trnId != t.Id)
                && accList.Contains(t.Participants!.AccToDb!.Master.Id);
        }

        private static Func<PaymentTransfer, bool> GetPaymentTransferInUseCre(IReadOnlyCollection<long> accList, long? trnId = null)
        {
            return t => t.LifecycleStatus <= PaymentTransactionStatus.Ready
                && (trnId != t.Id)
                && accList.Contains(t.Participants!.AccToCr?.Master.Id ?? 0L);
        }

        private static bool IsSetupInUseTre(Func<Account, bool> accPredicate, IReadOnlyCollection<long> accList, long? trnId)
        {
            return IsSetupInUse<BalancingTransfer, Account>(GetTreasuryTransferInUse(accList, trnId), accPredicate);
        }

        private static bool IsSetupInUsePay(Func<Account, bool> accPredicate, IReadOnlyCollection<long> accList, long? trnId)
        {
            return IsSetupInUse<PaymentTransfer, Account>(GetPaymentTransferInUseDeb(accList, trnId), accPredicate);
        }
        private static bool IsSetupInUsePay(Func<CounterPartyAccount, bool> accPredicate, IReadOnlyCollection<long> accList, long? trnId)
        {
            return IsSetupInUse<PaymentTransfer, CounterPartyAccount>(GetPaymentTransferInUseCre(accList, trnId), accPredicate);
        }

        private static bool IsSetupInUse<T, TAccount>(Func<T, bool> trnPredicate, Func<TAccount, bool> a)
            where T : PaymentTransferBase, IEntityWithWarnings
            where TAccount : class, IEntity<long>
        {
            // True as soon as any transfer in the repository satisfies trnPredicate.
            return IocContainer.Get<IRepository<T, long>>().Queryable.Any(trnPredicate);
        }

        private static List<long> GetAccountIds<TAccount>(Func<TAccount, bool> predicate)
            where TAccount : class, IEntity<long>
        {
            return IocContainer.Get<IRepository<TAccount, long>>().Queryable.Where(predicate).Select(a => a.Id).ToList();
        }

        internal static bool IsSetupInUseForTreasury(Func<Account, bool> predicate, long? trnId = null)
        {
            // The predicate is first resolved to the ids of matching accounts, which are then
            // checked against both sides of balancing transfers.
            return IsSetupInUseTre(predicate, GetAccountIds(predicate), trnId);
        }

        internal static bool IsSetupInUseForPayment(Func<Account, bool> predicate, long? trnId = null)
        {
            // Account predicates are checked against the debit side of payment transfers.
            return IsSetupInUsePay(predicate, GetAccountIds(predicate), trnId);
        }
        internal static bool IsSetupInUseForPayment(Func<CounterPartyAccount, bool> predicate, long? trnId = null)
        {
            // Counterparty account predicates are checked against the credit side of payment
            // transfers.
            return IsSetupInUsePay(predicate, GetAccountIds(predicate), trnId);
        }

        public static void ClearSetupWarnings<TSetupEntity>(
            TSetupEntity setupEntity, long? trnId,
            Func<Account, bool> accPredicate, Func<CounterPartyAccount, bool>? cpPredicate)
            where TSetupEntity : class, IEntity<int>, IEntityWithWarnings
        {
            // Checks run in order and stop at the first use found: treasury transfers, then
            // payment debits, then payment credits, the last only when cpPredicate is given.
            // Example: an account referenced only by a Ready payment debit blocks the clear, but
            // if that payment is trnId itself it is ignored and the warnings are cleared.
            if (!IsSetupInUseForTreasury(accPredicate, trnId)
                && !IsSetupInUseForPayment(accPredicate, trnId)
                && (cpPredicate == null || !IsSetupInUseForPayment(cpPredicate, trnId)))
            {
                ClearSetupWarnings(setupEntity);
            }
        }

        public static void ClearSetupWarnings<TSetupEntity>(
            TSetupEntity setupEntity, long? trnId,
            Func<CounterPartyAccount, bool> cpPredicate)
            where TSetupEntity : class, IEntity<int>, IEntityWithWarnings
        {
            // This overload checks only the credit side of payment transfers.
            if (!IsSetupInUseForPayment(cpPredicate, trnId))
            {
                ClearSetupWarnings(setupEntity);
            }
        }
        #endregion
        #region account id validation

        internal static bool IsAccountIdValid<TAccountId, TAccount>(TAccountId? accountId, IConstraintValidatorContext ctx)
            where TAccountId : BankAccountIdentifierBase<TAccountId, TAccount>, IBankAccountIdentifier
            where TAccount : AccountBase, IRealAccount
        {
            if (accountId == null)
            {
                throw new ArgumentNullException(nameof(accountId));
            }

            if (ctx == null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }

            // Every check runs even after a failure, so the context receives all messages and the
            // result is false if any check failed.
            var isValidSoFar = true;

            var accIdIdnCaption = LocalizationHelper.GetEntityCaption(accountId.GetTypeUnproxied());

            // Owner must not be null; an inactive owning account is reported under the owner's
            // caption.
            if (!accountId!.Owner!.Active)
            {
                isValidSoFar = false;
                ctx.AddInvalid(LocalizationHelper.GetEntityCaption(accountId.Owner.GetTypeUnproxied()) +
                    " " + SR.ErrShouldBeActive);
            }

            if (!accountId.Main)
            {
                isValidSoFar = false;
                ctx.AddInvalid(accIdIdnCaption + " " + SR.ErrShouldBeMain);
            }

            var value = accountId.Value;
            if (string.IsNullOrWhiteSpace(value))
            {
                isValidSoFar = false;
                ctx.AddInvalid(accIdIdnCaption + " " + SR.ErrShouldNotBeEmpty);
            }

            // The value goes to format validation against the owner's Format even when blank, so
            // both the empty and invalid-value messages may be reported.
            if (!BankAccountIdentifierBaseHlp.IsValueValid(value, false,
                accountId, accountId.Owner.Format, out var result, out var allIsValid))
            {
                isValidSoFar = false;
                ctx.AddInvalid(accIdIdnCaption + " " + SR.ErrValueShouldBeValid);
                // Detailed messages are forwarded only when both text and property name are
                // present.
                result.InvalidMessages.Where(m => !string.IsNullOrEmpty(m.Message) && !string.IsNullOrEmpty(m.PropertyName))
                    .ForEach(m =>
                {
                    ctx.AddInvalid(m.Message, m.PropertyName);
                });
            }

            return isValidSoFar;
        }
        #endregion
    }
}
