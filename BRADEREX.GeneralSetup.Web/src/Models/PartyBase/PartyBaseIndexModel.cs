/*
 * Read-only list model for the PartyBase entity with an int key: the grid shows Code and
 * Description, and the quick filter covers the same two fields. Unlike the counterparty index
 * model, it sets no sort order and does not override the lookup view.
 */
namespace BRADEREX.GeneralSetup.Web.Models.PartyBase
{
    using System;
    using System.Collections.Generic;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class PartyBaseIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.PartyBase, int>
    {
        public PartyBaseIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// A null view throws ArgumentNullException before anything is registered; only the Code
        /// and Description columns are added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof (parametersView));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.PartyBase, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.PartyBase, object>>) (entity => entity.Code));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.PartyBase, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.PartyBase, object>>) (entity => entity.Description));
        }

        /// <summary>
        /// Code is matched with Contains and Description with Like, the same operators the
        /// counterparty quick filter uses.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof (parametersFilter));
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.PartyBase, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.PartyBase, object>>) (entity => entity.Code), MiroLin.BL.FilterOperator.Contains, string.Empty);
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.PartyBase, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.PartyBase, object>>) (entity => entity.Description), MiroLin.BL.FilterOperator.Like, string.Empty);
        }
    }
}
