/*
 * Tree comparer base for payment transfer types that adds nothing to the cash flows generator
 * comparer.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public abstract class PaymentTransferBaseTreeComparer<TEnt> : CashFlowsGeneratorTreeComparer<TEnt>
        where TEnt : PaymentTransferBase
    {
        protected PaymentTransferBaseTreeComparer()
        {
        }
    }
}
