/*
 * Binds the payment transfer repository contract to balancing transfers, adding no members.
 */
namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IBalancingTransferRepository : IPaymentTransferBaseRepository<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>
    {
    }
}
