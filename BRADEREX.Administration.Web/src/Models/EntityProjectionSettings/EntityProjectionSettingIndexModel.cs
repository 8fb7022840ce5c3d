/*
 * Defines two read-only list models: one for saved filter settings and one for saved view
 * settings. Both are built the same way. Each returns its own calculated-field config through the
 * factory override. When the base asks for predefined view settings, each adds a code column, a
 * calculated entity-name column, the profile code and the default flag, and sorts by code.
 */
using System;
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.BL;

namespace BRADEREX.Administration.Web.Models.EntityProjectionSettings
{
    public class EntityFilterParametersIndexModel : BaseReadOnlyModel<EntityFilterParameters, long>
    {
        public EntityFilterParametersIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The base model calls this factory. The config type returned here must match the cast in
        /// FillPredefinedSettingsView, because an "as" cast to any other type yields null.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<EntityFilterParametersConfig, object>();
        }
        
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<EntityFilterParameters, long>(entity => entity.Code);
            // EntityName is not a column of the entity; it comes from the calculated-field config
            // that the factory above produced.
            parametersView.AddCalcColumn(this.CalcFieldsConfig as EntityFilterParametersConfig, b => b.EntityName);
            parametersView.AddColumn<EntityFilterParameters, long>(entity => entity.Profile.Code);
            parametersView.AddColumn<EntityFilterParameters, long>(entity => entity.IsDefault);
            parametersView.AddSorting<EntityFilterParameters, long>(entity => entity.Code);
        }
    }

    public class EntityViewParametersIndexModel : BaseReadOnlyModel<EntityViewParameters, long>
    {
        public EntityViewParametersIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// This returns the view-settings config, which the cast on the entity-name column below
        /// expects.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<EntityViewParametersConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<EntityViewParameters, long>(entity => entity.Code);
            // As in the filter model, the entity name is a calculated column taken from the config
            // returned by the factory.
            parametersView.AddCalcColumn(this.CalcFieldsConfig as EntityViewParametersConfig, b => b.EntityName);
            parametersView.AddColumn<EntityViewParameters, long>(entity => entity.Profile.Code);
            parametersView.AddColumn<EntityViewParameters, long>(entity => entity.IsDefault);
            parametersView.AddSorting<EntityViewParameters, long>(entity => entity.Code);
        }
    }

}
