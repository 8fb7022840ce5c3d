/*
 * Defines the default grid columns, sorting and quick filters for the read-only listing of GL
 * accounts keyed by long. The main view and the lookup view share one column set through the
 * static FillDefPredefinedSettingsView, which is internal so other code in the assembly can call
 * it. Quick filters cover code, GL number and currency with the default operator, and owner code
 * and description with Like.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Gl
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.Web.Models.GroupsBase;

    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class GlAccountIndexModel : BaseReadOnlyModel<GlAccount, long>
    {
        /// <summary>
        /// Passes the path suffix and the context-dependent filters straight to the base class and
        /// adds nothing itself.
        /// </summary>
        public GlAccountIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            FillDefPredefinedSettingsView(parametersView);
        }

        /// <summary>
        /// Adds five columns in display order (code, GL number, currency id, owner code,
        /// description) and sorts by code. It throws on a null argument, so both callers get the
        /// same check.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<GlAccount, long>(entity => entity.Code);
            parametersView.AddColumn<GlAccount, long>(entity => entity.GlNumber);
            // The currency column shows the Id and the owner column shows the Code, each reached
            // through a navigation property.
            parametersView.AddColumn<GlAccount, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<GlAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<GlAccount, long>(entity => entity.Description);
            parametersView.AddSorting<GlAccount, long>(entity => entity.Code);
        }

        protected override void FillPredefinedSettingsViewLookup(
            EntityViewParameters parametersView)
        {
            // Lookup grids reuse the same columns and sorting as the main listing, so any change
            // to FillDefPredefinedSettingsView affects both.
            FillDefPredefinedSettingsView(parametersView);
        }

        protected override void FillPredefinedQuickFilter(
            EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.AddFilter<GlAccount, long>(entity => entity.Code);
            parametersFilter.AddFilter<GlAccount, long>(entity => entity.GlNumber);
            // Filters on the Currency reference itself, while the matching column shows
            // Currency.Id.
            parametersFilter.AddFilter<GlAccount, long>(entity => entity.Currency);

            // Like applies pattern matching to the owner code and the description instead of the
            // default operator.
            parametersFilter.AddFilter<GlAccount, long>(
                    entity => entity.AccOwner.Code,
                    FilterOperator.Like);

            parametersFilter.AddFilter<GlAccount, long>(
                    entity => entity.Description, FilterOperator.Like);
        }
    }
}
