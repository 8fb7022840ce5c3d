using MiroLin.Tech.BL.ExportImport;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>Export/import fields of a term transaction; the concrete kinds add their own inclusions and exclusions.</summary>
    public abstract class BaseTermTransactionExportImportFields<TTrn, TSetup> : ExportImportFieldsConfig<TTrn>
        where TTrn : BaseTermTransaction<TTrn, TSetup>
        where TSetup : TermTransactionSetup, new()
    {
    }
}
