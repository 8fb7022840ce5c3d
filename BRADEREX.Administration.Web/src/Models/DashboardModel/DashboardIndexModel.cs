/*
 * Sets up the read-only list of dashboards. When the base model asks for its predefined view
 * settings, this adds columns for the name, the profile code and the default flag, and sorts the
 * rows by name.
 */
using System;
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL;
using MiroLin.BL;

namespace BRADEREX.Administration.Web.Models.DashboardModel
{
    public class DashboardIndexModel : BaseReadOnlyModel<Dashboard, long>
    {
        public DashboardIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected at once, so none of the column calls below run without a
            // target.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<Dashboard, long>(entity => entity.Name);
            parametersView.AddColumn<Dashboard, long>(entity => entity.Profile.Code);
            // The default-flag column gets a resource string as an extra argument.
            parametersView.AddColumn<Dashboard, long>(entity => entity.IsDefault, MiroLin.Tech.BL.SR.Default);
            parametersView.AddSorting<Dashboard, long>(entity => entity.Name);
        }
    }
}
