/*
 * Marks every imported bank transaction as imported by overwriting its origin just before the
 * entity is imported.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionImportHelper : ImportHelperBase<BankTransaction>
	{
		public override void BeforeEntityImport(IEntityWithExtenders<BankTransaction> entity)
		{
			// A null wrapper or a wrapper without an entity is skipped silently rather than
			// throwing.
			if (entity?.Entity != null)
			{
				entity.Entity.Origin = new BankTransactionOrigin(StatementOriginCash.Imported);
			}
		}
	}
}
