/*
 * Defines a read-only index over AccountBase2DI entities with long keys. Its two overrides supply
 * the predefined grid columns, the default sort and the quick-filter fields to the base read-only
 * model.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.Web.Models.Account;
using RALRENEX.BL.Setup.Accounts;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Accounts
{
    public class AccountBase2DIIndexModel : BaseReadOnlyModel<AccountBase2DI, long>
    {
        /// <summary>
        /// Passes the path suffix and the context-dependent filters to the base model unchanged.
        /// </summary>
        public AccountBase2DIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {}

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Throws ArgumentNullException instead of dereferencing a null settings object.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // Both columns read through the Master navigation, so they show the master account's
            // code and description.
            parametersView.AddColumn<AccountBase2DI, long>(entity => entity.Master.Code);
            parametersView.AddColumn<AccountBase2DI, long>(entity => entity.Master.Description);

            parametersView.AddSorting<AccountBase2DI, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            // The code filter matches exactly and the description filter matches by containment.
            // Both are registered with an empty initial value.
            parametersFilter.AddFilter<AccountBase2DI, long>(e => e.Master.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<AccountBase2DI, long>(e => e.Master.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
