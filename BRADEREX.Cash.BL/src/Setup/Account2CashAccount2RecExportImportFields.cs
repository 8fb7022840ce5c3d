using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Selects what fields of the <see cref="Account2Cash"/> entity are exported or imported.
    /// </summary>
    public class Account2CashAccount2RecExportImportFields : ExportImportFieldsConfig<Account2Cash>
    {
        public Account2CashAccount2RecExportImportFields()
        {
            // Master is left out of export only.
            Exclude(e => e.Master, ImpExpPropExcuded.Exp);
            // Lets imported rows leave out Active.
            NotRequired(e => e.Active);
        }
    }
}
