/*
 * Checks whether a balancing transfer's absolute amount is within the validation or authorization
 * limit stored for its transaction type, with both checks sharing one lookup that passes when the
 * type or its limits are missing.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Payment
{
    /// <summary>
    /// Checks a balancing transfer's amount against the limits set for its transaction type; a type
    /// without limits passes both checks.
    /// </summary>
    public class TransactionLimitsBL : ITransactionLimitsBL
    {
        public bool IsTransactionValid(BalancingTransfer transaction) =>
            IsWithin(transaction, l => l.ValidationLimit);

        public bool IsTransactionAuthorized(BalancingTransfer transaction) =>
            IsWithin(transaction, l => l.AuthorizationLimit);

        private static bool IsWithin(BalancingTransfer transaction, Func<TransactionLimits, decimal> limit)
        {
            if (transaction == null) throw new ArgumentNullException(nameof(transaction));
            var type = transaction.GeneralInfo.Type;
            if (type == null)
                return true;
            // Only one matching limits row is used, even if several share the type id.
            var limits = IocContainer.Get<IRepository<TransactionLimits, short>>().Queryable
                .FirstOrDefault(l => l.TransactionCode.Id == type.Id);
            // Amounts are compared by size and equality passes: -500 fails a limit of 400, while
            // 400 passes.
            return limits == null || Math.Abs(transaction.Properties.TrnAmount) <= limit(limits);
        }
    }
}
