/*
 * Configures the read-only grid of EntityFileLinkVM records: its columns, its default sort, and a
 * link on the EntityId column. Plain columns come from EntityFileLink properties. Calculated
 * columns come from the EntityFileLinkCalcFieldsConfig, which GetCalcFieldsConfigFactory supplies
 * and CalcFieldsConfig returns when the columns are filled.
 */
using System;
using System.Collections.Generic;

using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.Controllers.Tools;
using BRADEREX.Administration.Web.Controllers;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public class EntityFileLinkIndexModel : BaseReadOnlyModel<EntityFileLinkVM, long>
	{
		public EntityFileLinkIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
					: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return GetCalcFieldsConfig<EntityFileLinkCalcFieldsConfig, object>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			// This cast yields the config created by GetCalcFieldsConfigFactory; the three
			// AddCalcColumn calls below read EntityName, StructureCode and FileName from it.
			EntityFileLinkCalcFieldsConfig cfg = CalcFieldsConfig as EntityFileLinkCalcFieldsConfig;

			// Columns appear in the order they are added, with the calculated columns interleaved
			// among the plain ones.
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.FileLinkType);
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.Run.Activity);
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.Run.StartDateTime);
			parametersView.AddCalcColumn(cfg, c => c.EntityName);
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.LineNumber);
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.Start);
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.Length);
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.Reject.Id);
			parametersView.AddCalcColumn(cfg, c => c.StructureCode);
			parametersView.AddCalcColumn(cfg, c => c.FileName);
			parametersView.AddColumn<EntityFileLink, long>(entity => entity.EntityId);

			parametersView.AddSorting<EntityFileLink, long>(entity => entity.LineNumber);
		}

		protected override ColumnLink GetColumnLink(PropertyPathInfo propertyPath)
		{
			if (propertyPath is null)
				throw new ArgumentNullException(nameof(propertyPath));

			// Only the EntityId column gets a custom link; every other path keeps the base
			// behaviour.
			if (propertyPath.PropertyPathFromRoot == nameof(EntityFileLink.EntityId))
			{
				// The link is the URL prefix joined with the action link for
				// EntityFileLinkController.GoToEntity.
				string baseLink = MModelContext.UrlPrefix + ControllerTools.GetActionLink<EntityFileLinkController>(c => c.GoToEntity(0, null));
				// If the prefix and the action link together give an empty string, the column gets
				// no link at all.
				if (string.IsNullOrEmpty(baseLink))
					return ColumnLink.EmptyLink;
				// The property name from GetRealEntityIdProperty is wrapped in #= and #. For a
				// base link "/a/GoToEntity" and property "EntityId", the result is
				// "/a/GoToEntity/#=EntityId#".
				return new ColumnLink(baseLink + "/#=" + GetRealEntityIdProperty(propertyPath) + "#", string.Empty);
			}
			return base.GetColumnLink(propertyPath);
		}
	}
}
