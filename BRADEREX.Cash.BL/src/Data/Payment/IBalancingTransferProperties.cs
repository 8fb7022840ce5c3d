/*
 * Declares balancing transfer properties: the base transfer fields and interco routes, plus a
 * transaction type, a purpose and an interco creation flag.
 */
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IBalancingTransferProperties :IPaymentTransferPropertiesBase, IInterco
    {
        TreasuryZBAOrigin TransactionType { get; set; }
        TreasuryPurposeType Purpose { get; set; }
        bool CreateInterco { get; set; }
    }
}
