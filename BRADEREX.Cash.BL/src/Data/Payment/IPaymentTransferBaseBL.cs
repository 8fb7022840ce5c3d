/*
 * Declares cancelling sent transfers one at a time or by ids; the bulk form reports an error
 * message per id through the out dictionary.
 */
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IPaymentTransferBaseBL<in T> where T : PaymentTransferBase, IEntityLifecycle
    {
        void CancelSentTransfer(T entity);
        void CancelSentTransfers(long[] ids, out Dictionary<long, string> errs);
    }
}
