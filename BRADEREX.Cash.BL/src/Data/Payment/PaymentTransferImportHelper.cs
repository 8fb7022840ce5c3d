/*
 * Before each PaymentTransfer is imported, sets its Properties.Origin to a new
 * PaymentTransferCashFlowOrigin built from 0.
 */
using Core = MiroLin.BL;
using CoreExportImport = MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Provides business logic for importing PaymentTransfer entity.
    /// </summary>
    public class PaymentTransferImportHelper : CoreExportImport.ImportHelperBase<PaymentTransfer>
    {
        public override void BeforeEntityImport(Core.IEntityWithExtenders<PaymentTransfer> entity)
        {
            // Any origin carried by the imported data is overwritten; a null wrapper or entity is
            // skipped.
            if (entity?.Entity != null) entity.Entity.Properties.Origin = new PaymentTransferCashFlowOrigin(0);
        }
    }
}
