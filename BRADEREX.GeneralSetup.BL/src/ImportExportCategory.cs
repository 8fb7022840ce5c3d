/*
 * Places the import/export category under module code "commonm".
 */
using MiroLin.BL.EntityUsage;

namespace BRADEREX.GeneralSetup.BL
{
    public class ImportExportCategory : ImpExpCategoryBase
    {
        public override string ModuleCode => "commonm";
    }
}
