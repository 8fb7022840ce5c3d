/*
 * Defines the default grid for BatchCreationTemplate records as a single description column that
 * is also the sort key. The base read-only model calls FillPredefinedSettingsView to get these
 * settings, and the DisplayEntityName attribute names the entity through a key in the SR resource
 * type.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL.Localization;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    /// <summary>
    /// Saved batch-creation templates, by description.
    /// </summary>
    [DisplayEntityName("BatchCreationTemplateIndexModel", typeof(SR))]
    public class BatchCreationTemplateIndexModel : BaseReadOnlyModel<BatchCreationTemplate, long>
    {
        public BatchCreationTemplateIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Null settings throw ArgumentNullException before the column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BatchCreationTemplate, long>(entity => entity.Description);
            // Rows are ordered by the same text that is shown, with no direction passed.
            parametersView.AddSorting<BatchCreationTemplate, long>(entity => entity.Description);
        }
    }
}
