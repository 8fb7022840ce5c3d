/*
 * Declares the security rights node for balancing transfers, shown under the treasury transfer
 * name. It binds those rights to the balancing transfer repository for entities with long keys.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Data.Payment
{
    [ClassId("F164F23E-7D84-494F-88F7-AAAEB91BBE7E")]
    public class BalancingTransferRights : PaymentTransferBaseRights<BalancingTransfer>
    {
        public override string NodeName => SR.TreasuryTransfer;
    }

    public class BalancingTransferRightDef : RepositoryFunctionalRightDef<BalancingTransfer, long, BalancingTransferRepository, BalancingTransferRights>
    {
    }
}
