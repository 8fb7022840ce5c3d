/*
 * Gives any grid of FileBase-derived files one calculated column: the ImportStructure's
 * EntityPath, read as a class id and shown as that entity's localized caption.
 */
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    /// <summary>The files' grids: the caption of the entity the file's structure is for.</summary>
    public class FileFieldsConfig<TFile> : BaseCalcFieldsConfig<TFile, long, object> where TFile : FileBase
    {
        /// <summary>
        /// Only a string path is looked up; null or any other value leaves the cell empty.
        /// AllConfigs lists just this column.
        /// </summary>
        public IEntityViewColumnConfig EntityName { get; } = CalculatedColumnConfig<TFile, long, object>.Create(
            new[] { SubPropertyConfig<TFile>.New(e => e.ImportStructure.EntityPath) },
            (v, d) => v[0] is string id ? LocalizationHelper.GetEntityCaption(ClassesByIdRegistry.GetTypeById(id)) : null,
            nameof(EntityName), MiroLin.Tech.BL.SR.Keys_SR.GetString(nameof(EntityName)));

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }
}
