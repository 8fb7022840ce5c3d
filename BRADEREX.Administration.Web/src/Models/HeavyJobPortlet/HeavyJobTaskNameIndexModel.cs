/*
 * Provides the read-only list of heavy job task names. Data comes from
 * HeavyJobTaskNameDataProcessing, and the predefined view shows the Code and Value columns sorted
 * by Code ascending. The accompanying configurator adds nothing to its base ViewModelConfigurator.
 */
namespace BRADEREX.Administration.Web.Models.HeavyJobPortlet
{
    using System;
    using System.Collections.Generic;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Data;
    using MiroLin.Tech.BL.Dashboards;
    using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class HeavyJobTaskNameIndexModel : BaseReadOnlyModel<HeavyJobTaskName, long>
    {
        public HeavyJobTaskNameIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Chooses HeavyJobTaskNameDataProcessing as the source of the rows.
        /// </summary>
        protected override IDataProcessing GetDataProcessingFactory() => GetDataProcessing<HeavyJobTaskNameDataProcessing>();

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Columns appear in the order they are added, Code first and then Value, with no
            // aggregation.
            parametersView.AddColumn<HeavyJobTaskName, long>(entity => entity.Code, null, AggregateFunction.None);
            parametersView.AddColumn<HeavyJobTaskName, long>(entity => entity.Value, null, AggregateFunction.None);
            // Ascending sort on Code gives a stable order for the list.
            parametersView.AddSorting<HeavyJobTaskName, long>(entity => entity.Code, OrderDirection.Asc);
        }
    }

    /// <summary>
    /// Has only an empty constructor, so all configuration comes from ViewModelConfigurator.
    /// </summary>
    public class HeavyJobTaskNameViewModelConfigurator : ViewModelConfigurator<HeavyJobTaskName, long>
    {
        public HeavyJobTaskNameViewModelConfigurator()
        {
        }
    }
}
