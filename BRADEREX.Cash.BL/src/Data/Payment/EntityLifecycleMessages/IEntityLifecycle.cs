/*
 * Declares the lifecycle state of an entity: a payment transaction status, a warnings flag and the
 * warnings text.
 */
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages
{
    public interface IEntityLifecycle
    {
        PaymentTransactionStatus LifecycleStatus { get; set; }
        bool IsWithWarnings { get; set; }
        string Warnings { get; set; }
    }
}
