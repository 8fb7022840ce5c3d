/*
 * Sets up the default list view of a read-only model over schedule view models keyed by int. The
 * constructor only passes the path suffix and the context filters to the base class. The override
 * adds three columns and an ascending sort by code to the view parameters it receives.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.DateAndTime;

namespace BRADEREX.Administration.Web.Models.Scheduler
{
    public class ScheduleModel : BaseReadOnlyModel<ScheduleVM, int>
    {
        #region ctor
        public ScheduleModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
        #endregion ctor

        #region Protected Methods
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null parameter set is rejected before any column is added, so the view is never
            // left half-filled.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<Schedule, int>(entity => entity.Code);
            parametersView.AddColumn<Schedule, int>(entity => entity.Description);
            parametersView.AddColumn<Schedule, int>(entity => entity.IsActivatedByDefault);
            parametersView.AddSorting<Schedule, int>(entity => entity.Code, OrderDirection.Asc);
        }
        #endregion Protected Methods
    }
}
