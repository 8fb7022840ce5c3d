/*
 * Configures the read-only grid of export folders. It shows five columns in a fixed order (code,
 * path, description, compress flag and search pattern) and sorts by code by default. A null
 * view-parameters argument throws ArgumentNullException before any column is added.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public class ExportFolderIndexModel : BaseReadOnlyModel<ExportFolder, long>
	{
		public ExportFolderIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
					: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<ExportFolder, long>(entity => entity.Code);
			parametersView.AddColumn<ExportFolder, long>(entity => entity.Path);
			parametersView.AddColumn<ExportFolder, long>(entity => entity.Description);
			parametersView.AddColumn<ExportFolder, long>(entity => entity.Compress);
			parametersView.AddColumn<ExportFolder, long>(entity => entity.SearchPattern);

			// Code is the only default sort key.
			parametersView.AddSorting<ExportFolder, long>(entity => entity.Code);
		}
	}
}
