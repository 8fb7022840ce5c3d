/*
 * Configures export and import of AccountCounterParty2Cash and marks Active as not required, so
 * imported rows may omit it.
 */
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    public class AccountCounterParty2CashExportImportFields : ExportImportFieldsConfig<AccountCounterParty2Cash>
    {
        public AccountCounterParty2CashExportImportFields()
        {
            NotRequired(e => e.Active);
        }
    }
}
