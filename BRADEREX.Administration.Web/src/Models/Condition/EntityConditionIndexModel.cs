/*
 * Defines the read-only index of entity conditions. The constructor passes the path suffix and the
 * context filters to the base model. The overridden settings hook then adds five columns and a
 * sort on Code.
 */
using MiroLin.Tech.BL.Condition;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Administration.Web.Models.Condition
{
    /// <summary>
    /// Модель индекса условий по сущностям
    /// </summary>
    public class EntityConditionIndexModel : BaseReadOnlyModel<EntityConditionVM, int>
    {
        public EntityConditionIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix,
            contextDependentFilters)
        {

        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The settings object is required, because every column and the sort are added to it.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<EntityCondition, int>(entity => entity.Code);
            parametersView.AddColumn<EntityCondition, int>(entity => entity.Description);
            parametersView.AddColumn<EntityCondition, int>(entity => entity.IsAdvanced);
            parametersView.AddColumn<EntityCondition, int>(entity => entity.DependsONRootEntity);
            parametersView.AddColumn<EntityCondition, int>(entity => entity.ShowInFilters);

            // The index is sorted only by Code.
            parametersView.AddSorting<EntityCondition, int>(entity => entity.Code);
        }
    }
}
