/*
 * Defines three calculated grid columns for file links. Each column reads one property path of an
 * EntityFileLink and turns the value into a display value. AllConfigs hands all three columns to
 * the grid in a fixed order.
 */
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    /// <summary>The file links' grid: the caption of the linked entity's class, the code of the structure used and the file's name.</summary>
    public class EntityFileLinkCalcFieldsConfig : BaseCalcFieldsConfig<EntityFileLink, long, object>
    {
        /// <summary>
        /// A ClassId that is a string is resolved to a type through the registry and shown as that
        /// type's localized caption. Any other value, null included, leaves the cell empty.
        /// </summary>
        public IEntityViewColumnConfig EntityName { get; } = CalculatedColumnConfig<EntityFileLink, long, object>.Create(
            new[] { SubPropertyConfig<EntityFileLink>.New(e => e.ClassId) },
            (v, d) => v[0] is string id ? LocalizationHelper.GetEntityCaption(ClassesByIdRegistry.GetTypeById(id)) : null,
            nameof(EntityName), MiroLin.Tech.BL.SR.Keys_SR.GetString(nameof(EntityName)));

        /// <summary>
        /// The code read from UsedStructure.Code is shown unchanged. The file name column below
        /// passes File.FileStore.Name through in the same way.
        /// </summary>
        public IEntityViewColumnConfig StructureCode { get; } = CalculatedColumnConfig<EntityFileLink, long, object>.Create(
            new[] { SubPropertyConfig<EntityFileLink>.New(e => e.UsedStructure.Code) }, (v, d) => v[0],
            nameof(StructureCode), MiroLin.Tech.BL.SR.Keys_SR.GetString(nameof(StructureCode)));

        public IEntityViewColumnConfig FileName { get; } = CalculatedColumnConfig<EntityFileLink, long, object>.Create(
            new[] { SubPropertyConfig<EntityFileLink>.New(e => e.File.FileStore.Name) }, (v, d) => v[0],
            nameof(FileName), MiroLin.Tech.BL.SR.Keys_SR.GetString(nameof(FileName)));

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName, StructureCode, FileName };
    }
}
