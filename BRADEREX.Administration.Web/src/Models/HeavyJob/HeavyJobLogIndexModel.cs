/*
 * Configures the read-only list of HeavyJobLog records: the base class receives the path suffix
 * and context-dependent filters, and this class supplies the calc-field config, the predefined
 * columns, sorting and groupings, and the quick-filter fields. Three groupings are added in order:
 * handler name with its column kept visible, job Id, then RunID.
 */
using System;
using System.Collections.Generic;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.BL;

namespace BRADEREX.Administration.Web.Models.HeavyJob
{
    public class HeavyJobLogIndexModel : BaseReadOnlyModel<HeavyJobLog, Int64>
    {
        #region constructors

        /// <param name="entityPathSuffix">Суффикс пути к сущности</param>
        /// <param name="contextDependentFilters">Фильтры, зависящие от контекста сущности</param>
        public HeavyJobLogIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region methtods

        /// <summary>
        /// Delegates to the generic helper with the HeavyJobLog calc-field config and data types as
        /// the pair to build from.
        /// </summary>
        protected override MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<HeavyJobLogCalcFieldConfig, HeavyJobLogCalcFieldData>();
        }

        /// <summary>
        /// Columns are added as event time, state, message; rows are sorted by event time.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {   
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<HeavyJobLog, Int64>(entity => entity.EventDateTime);
            
            parametersView.AddColumn<HeavyJobLog, Int64>(entity => entity.State);

            parametersView.AddColumn<HeavyJobLog, Int64>(entity => entity.Msg);

            parametersView.AddSorting<HeavyJobLog, Int64>(entity => entity.EventDateTime);

            // hideGroupingColumn false is passed explicitly so the handler name also stays as a
            // column.
            parametersView.AddGrouping<HeavyJobLog, long>(entity => entity.Job.HandlerName, hideGroupingColumn: false);

            parametersView.AddGrouping<HeavyJobLog, long>(entity => entity.Job.Id);

            parametersView.AddGrouping<HeavyJobLog, long>(entity => entity.RunID, true);
        }

        /// <summary>
        /// Only fields are listed, with no operator or value, so the quick filter offers event time
        /// and handler name without preset conditions.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.AddFilter<HeavyJobLog, long>(entity => entity.EventDateTime);

            parametersFilter.AddFilter<HeavyJobLog, long>(entity => entity.Job.HandlerName);
        }

        #endregion         
    }
}
