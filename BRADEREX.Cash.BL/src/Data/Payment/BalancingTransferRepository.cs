/*
 * Balancing-transfer repository that declares no members of its own and takes all behaviour from
 * the generic payment-transfer repository.
 */
namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferRepository :
        PaymentTransferBaseRepository<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>, 
        IBalancingTransferRepository
	{}
}
