/*
 * Configures the read-only intercompany account list: the main-grid columns and sorts, a narrower
 * lookup layout, and the quick-filter fields. The base class calls the protected overrides. The
 * main-grid setup is an internal static method, so it can be called without an instance. Every
 * method throws ArgumentNullException on a null parameters object. Unlike the plain account list,
 * this model does not override the calculated-fields configuration.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.BL;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class IntercoAccountIndexModel : BaseReadOnlyModel<IntercoAccount, long>
    {
        public IntercoAccountIndexModel(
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
        /// The main grid lists owner code, related company code, currency, code and description,
        /// followed by a comment column.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView is null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<IntercoAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.RelatedCmp.Code);
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.Code);
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.Description);
            // This column is declared on the EntityComment type rather than IntercoAccount, and it
            // aggregates EntityComment's Id with Count.
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, null, AggregateFunction.Count);
            // Sorting is by owner code first, then by account code.
            parametersView.AddSorting<IntercoAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddSorting<IntercoAccount, long>(entity => entity.Code);
        }

        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView is null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The lookup drops description, related company and the comment count, and adds the
            // owner's country id.
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.Code);
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.AccOwner.Country.Id);
            parametersView.AddColumn<IntercoAccount, long>(entity => entity.Currency.Id);
            parametersView.AddSorting<IntercoAccount, long>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter is null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.AddFilter<IntercoAccount, long>(entity => entity.Code);
            // Only Description uses Contains. The code, owner and currency filters use the
            // overload that takes no operator, and no Active filter is offered here.
            parametersFilter.AddFilter<IntercoAccount, long>(entity => entity.Description, MiroLin.BL.FilterOperator.Contains);
            parametersFilter.AddFilter<IntercoAccount, long>(entity => entity.AccOwner.Code);
            parametersFilter.AddFilter<IntercoAccount, long>(entity => entity.Currency.Id);
        }
    }
}
