/*
 * Sets up the read-only list of user profiles by overriding hooks of BaseReadOnlyModel. The main
 * view shows Code, Description and Type, plus three count columns over each profile's layouts,
 * filters and dashboards, sorted by Type descending. Lookup pickers reuse exactly the same view
 * setup. The quick filter offers Code matched by equality and Description and Type matched with
 * the In operator.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRADEREX.Administration.Web.Models.UserProfile
{
    public class UserProfileIndexModel : BaseReadOnlyModel<UserProfileVM, long>
    {
        /// <summary>
        /// Both arguments go unchanged to the base model.
        /// </summary>
        public UserProfileIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// A null argument throws before any column is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<MiroLin.Tech.BL.Users.UserProfile, long>(entity => entity.Code);
            parametersView.AddColumn<MiroLin.Tech.BL.Users.UserProfile, long>(entity => entity.Description);
            parametersView.AddColumn<MiroLin.Tech.BL.Users.UserProfile, long>(entity => entity.Type);

            // Each aggregate column counts the Id of the detail rows in one collection, so a
            // profile with 3 layouts shows 3 under the Layouts caption; the Filters and Dashboards
            // columns below work the same way.
            parametersView.AddColumnDetailAggregate<MiroLin.Tech.BL.Users.UserProfile, long, EntityViewParameters, long>(entity => entity.Layouts, detail => detail.Id,
                    caption: MiroLin.Tech.BL.SR.Layouts, AggregateFunction.Count);

            parametersView.AddColumnDetailAggregate<MiroLin.Tech.BL.Users.UserProfile, long, EntityFilterParameters, long>(entity => entity.Filters, detail => detail.Id,
                    caption: MiroLin.Tech.BL.SR.Filters, AggregateFunction.Count);

            parametersView.AddColumnDetailAggregate<MiroLin.Tech.BL.Users.UserProfile, long, MiroLin.Tech.BL.Dashboards.Dashboard, long>(entity => entity.Dashboards, detail => detail.Id,
                caption: MiroLin.Tech.BL.SR.Dashboards, AggregateFunction.Count);

            // Profiles come sorted by Type in descending order.
            parametersView.AddSorting<MiroLin.Tech.BL.Users.UserProfile, long>(entity => entity.Type, OrderDirection.Desc);
        }

        /// <summary>
        /// Lookup pickers get the same columns, counts and sorting as the main list.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView) => FillPredefinedSettingsView(parametersView);

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // Code takes the Equal operator, while Description and Type take In.
            parametersFilter.AddFilter<MiroLin.Tech.BL.Users.UserProfile, long>(entity => entity.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<MiroLin.Tech.BL.Users.UserProfile, long>(entity => entity.Description, FilterOperator.In, string.Empty);
            parametersFilter.AddFilter<MiroLin.Tech.BL.Users.UserProfile, long>(entity => entity.Type, FilterOperator.In, string.Empty);
        }
    }
}
