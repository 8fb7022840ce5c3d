/*
 * Compares balancing transfers in the entity tree using only the base transfer comparer.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityTree;
namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferTreeComparer : PaymentTransferBaseTreeComparer<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>
    {
    }
}
