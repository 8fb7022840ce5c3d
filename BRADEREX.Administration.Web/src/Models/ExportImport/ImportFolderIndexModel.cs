/*
 * Configures the read-only grid of import folders. It shows six columns in a fixed order: folder
 * path, description, import structure code, delete-after-import flag, extension to rename and
 * allow-duplicates flag. Rows sort by folder path by default. A null view-parameters argument
 * throws ArgumentNullException before any column is added.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public class ImportFolderIndexModel : BaseReadOnlyModel<ImportFolder, long>
	{
		public ImportFolderIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
					: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<ImportFolder, long>(entity => entity.FldrPath);
			parametersView.AddColumn<ImportFolder, long>(entity => entity.Description);
			// This column reads the code through the ImportStructure reference.
			parametersView.AddColumn<ImportFolder, long>(entity => entity.ImportStructure.Code);
			parametersView.AddColumn<ImportFolder, long>(entity => entity.AreFilesDeletedAfterImport);
			parametersView.AddColumn<ImportFolder, long>(entity => entity.ExtensionToRename);
			parametersView.AddColumn<ImportFolder, long>(entity => entity.AreFilesAllowedToDuplicate);

			parametersView.AddSorting<ImportFolder, long>(entity => entity.FldrPath);
		}
	}
}
