/*
 * Holds two read-only grid models, one for import/export structures and one for their row fields.
 * Each model only fills the grid's predefined columns and sort order, and passes its constructor
 * arguments unchanged to BaseReadOnlyModel.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    /// <summary>Grid of the import/export structures: code and description, by code.</summary>
    public class StructureIndexModel : BaseReadOnlyModel<Structure, long>
    {
        public StructureIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null parameters view fails fast with ArgumentNullException before any column or
            // sorting is added.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Columns appear in the order they are added, Code and then Description, and rows are
            // sorted by Code.
            parametersView.AddColumn<Structure>(entity => entity.Code);
            parametersView.AddColumn<Structure>(entity => entity.Description);
            parametersView.AddSorting<Structure>(entity => entity.Code);
        }
    }

    /// <summary>Grid of the fields of a structure's rows, in their order.</summary>
    public class StructureRowFieldIndexModel : BaseReadOnlyModel<StructureRowField, long>
    {
        /// <summary>
        /// Follows the same pattern as StructureIndexModel, for StructureRowField entities.
        /// </summary>
        public StructureRowFieldIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Order is both the first column and the sort key, so fields are listed in their set
            // sequence, followed by Path and FieldType.
            parametersView.AddColumn<StructureRowField>(entity => entity.Order);
            parametersView.AddColumn<StructureRowField>(entity => entity.Path);
            parametersView.AddColumn<StructureRowField>(entity => entity.FieldType);
            parametersView.AddSorting<StructureRowField>(entity => entity.Order);
        }
    }
}
