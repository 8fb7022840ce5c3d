/*
 * The import hook replaces a balancing transfer's origin with one built from byte 0 and skips a
 * null wrapper or entity.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class BalancingTransferImportHelper : ImportHelperBase<BalancingTransfer>
	{
		public override void BeforeEntityImport(IEntityWithExtenders<BalancingTransfer> entity)
		{
			if (entity?.Entity != null)
			{
				entity.Entity.Properties.Origin = new PaymentTransferCashFlowOrigin((byte)0);
			}
		}
	}
}
