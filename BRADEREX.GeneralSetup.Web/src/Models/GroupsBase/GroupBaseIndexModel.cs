/*
 * Configures the default read-only list for any group type. The predefined view shows the group's
 * code, its description and a count of its member entities, exposes the members as a detail list
 * and sorts by code. The quick filter searches by code and description. Both overrides are hooks
 * the base model calls, and they only add settings to the parameter object they are given.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.GeneralSetup.Web.Models.GroupsBase
{
    public class GroupBaseIndexModel<TEntityGroup, TEntity2Group, TId> : BaseReadOnlyModel<TEntityGroup, TId>
        where TEntityGroup : GroupBase<TEntity2Group, TId> where TEntity2Group : EntityVersioned<TId> where TId : IEquatable<TId>
    {
        public GroupBaseIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Fills the grid's default columns, and throws on null because every later call writes
        /// into the passed object.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<TEntityGroup, TId>(d => d.Code);
            parametersView.AddColumn<TEntityGroup, TId>(d => d.Description);
            // Counts member rows by their Id over the Entities collection, labelled with the
            // shared Entities resource string.
            parametersView.AddColumnDetailAggregate<TEntityGroup, TId, TEntity2Group, TId>(entity => entity.Entities, detail => detail.Id, MiroLin.Tech.BL.SR.Entities, AggregateFunction.Count);
            parametersView.AddDetail<TEntityGroup, TId>(entity => entity.Entities);
            parametersView.AddSorting<TEntityGroup, TId>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Both quick filters start with an empty value. Code matches with Contains while
            // Description matches with Like.
            parametersFilter.AddFilter<TEntityGroup, TId>(entity => entity.Code, FilterOperator.Contains, "");
            parametersFilter.AddFilter<TEntityGroup, TId>(entity => entity.Description, FilterOperator.Like, "");
        }
    }
}
