/*
 * Adds one calculated column to the grid of the import status filters. The column shows the
 * caption of the entity whose class id is stored in ImportedEntityPath.
 */
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;

namespace MiroLin.Tech.BL.Dashboards.ImportStatusPortlet
{
    /// <summary>The import status filters' grid: the caption of the imported entity (ImportedEntityPath holds its class id).</summary>
    public class ImportStatusPortletFilterFieldsConfig : BaseCalcFieldsConfig<ImportStatusPortletFilter, long, object>
    {
        /// <summary>
        /// The sub-property value v[0] is looked up in the class id registry. When the registry
        /// returns a type, its localized entity caption is shown; otherwise the cell is null.
        /// </summary>
        public IEntityViewColumnConfig EntityName { get; } = CalculatedColumnConfig<ImportStatusPortletFilter, long, object>.Create(
            SubPropertyConfig<ImportStatusPortletFilter>.Single(e => e.ImportedEntityPath),
            (v, _) => MiroLin.Tools.ClassesByIdRegistry.GetTypeById(v[0] as string) is System.Type type ? LocalizationHelper.GetEntityCaption(type) : null,
            nameof(EntityName), SR.Keys_SR.GetString(nameof(EntityName)));

        /// <summary>
        /// This column is the only one the config offers.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }
}
