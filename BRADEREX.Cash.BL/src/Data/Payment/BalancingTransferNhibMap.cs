/*
 * Maps the balancing transfer entity, with its participants and properties parts, to the BLTF
 * table through the shared payment transfer base map.
 */
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferNhibMap : PaymentTransferBaseNhibMap<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>
    {
        public const string TABLE_NAME   = "BLTF";
        public const string TABLE_PREFIX = "BLTF_";

        public BalancingTransferNhibMap() : base(TABLE_NAME)
        {
        }
    }

}
