/*
 * Defines the read-only list settings for counterparties: a default grid of six columns sorted by
 * Code, a narrower lookup grid of four columns sorted the same way, and a quick filter on Code and
 * Description. The default grid setup is an internal static helper, so
 * ViewCounterPartyWithWarnings can fill its view with exactly the same columns and sort without an
 * instance of this model. Every fill method throws ArgumentNullException on a null argument before
 * it registers anything.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CounterParty
{
    using System;
    using System.Collections.Generic;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class CounterPartyIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.CounterParty, int>
    {
        public CounterPartyIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Delegates to the shared static helper so that this model and the warnings view never
        /// drift apart in columns or sort.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            FillDefPredefinedSettingsView(parametersView);
        }

        /// <summary>
        /// Internal and static so other types in the assembly can fill a view without constructing
        /// this model; it registers six columns, then a single sort on Code.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof (parametersView));
            // Columns are registered in this order: Code, Description, Notes, the two country
            // values, then NonResident.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Code));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Description));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Notes));
            // Both country columns read through the Country navigation property, one showing its
            // Id and the next its Description.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Country.Id));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Country.Description));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.NonResident));
            // Code is the only sort key for the default grid.
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Code));
        }

        /// <summary>
        /// The lookup grid keeps Code, Description, Country.Id and NonResident, leaving out Notes
        /// and Country.Description, and uses the same Code sort.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof (parametersView));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Code));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Description));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Country.Id));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.NonResident));
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Code));
        }

        /// <summary>
        /// The quick filter offers only Code and Description.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof (parametersFilter));
            // Code is matched with Contains while Description is matched with Like, so the two
            // fields use different operators.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Code), MiroLin.BL.FilterOperator.Contains, string.Empty);
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.CounterParty, int>((System.Linq.Expressions.Expression<Func<BRADEREX.GeneralSetup.BL.CounterParty, object>>) (entity => entity.Description), MiroLin.BL.FilterOperator.Like, string.Empty);
        }
    }
}
