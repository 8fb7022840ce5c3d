/*
 * Defines the read-only grid for saved heavy-job portlet filters. The base model is built from a
 * path suffix and context-dependent filters, and this class supplies the predefined column list
 * and the default sort.
 */
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Administration.Web.Models.HeavyJobPortlet
{
    public class HeavyJobPortletFilterIndexModel : BaseReadOnlyModel<HeavyJobPortletFilterVM, long>
    {
        public HeavyJobPortletFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
            
        }

        /// <summary>
        /// The override fills the default view settings with twelve filter fields, including the
        /// related profile's Code, and sorts the view by Code.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The method cannot work without a view to fill, so it fails fast instead of throwing
            // a NullReferenceException on the first AddColumn call.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.Code);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.TaskName);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.Profile.Code);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.JobState);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.JobRunState);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.FromDate);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.ToDate);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.IsOnlyMine);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.ScheduleStatus);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.DefaultView);
            parametersView.AddColumn<HeavyJobPortletFilter, long>(entity => entity.LayoutId);
            // Sorting by Code gives rows a stable order when the user has not chosen one.
            parametersView.AddSorting<HeavyJobPortletFilter, long>(entity => entity.Code);
        }
    }
}
