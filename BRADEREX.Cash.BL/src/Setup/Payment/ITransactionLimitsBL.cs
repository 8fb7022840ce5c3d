/*
 * Contract for two boolean checks on a balancing transfer: validity and authorization.
 */
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.BL.Setup.Payment
{
    public interface ITransactionLimitsBL
    {
        bool IsTransactionValid(BalancingTransfer transaction);
        bool IsTransactionAuthorized(BalancingTransfer transaction);
    }
}
