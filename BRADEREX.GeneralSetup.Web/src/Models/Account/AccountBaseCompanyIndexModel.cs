/*
 * Sets up the read-only list model for AccountBaseCompany records: the columns and default sort of
 * the main grid, a slimmer column set for the lookup grid, and the fields offered by the quick
 * filter. The constructor passes the entity path suffix and context-dependent filters to the base
 * class. Each override fills the parameter object it is given and throws ArgumentNullException on
 * null before adding anything.
 */
using BRADEREX.GeneralSetup.BL;

using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class AccountBaseCompanyIndexModel : BaseReadOnlyModel<AccountBaseCompany, long>
    {
        public AccountBaseCompanyIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Main grid columns, added in this order: code, description, owner code and currency
            // id.
            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.Code);
            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.Description);
            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.Currency.Id);

            // Rows are ordered by Code ascending unless a user sorting replaces it.
            parametersView.AddSorting<AccountBaseCompany, long>(entity => entity.Code, OrderDirection.Asc);
        }

        /// <summary>
        /// The lookup grid leaves out Description and adds the owner's country id, so a picker can
        /// tell companies apart by owner and country.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.Code);
            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.AccOwner.Country.Id);
            parametersView.AddColumn<AccountBaseCompany, long>(entity => entity.Currency.Id);

            parametersView.AddSorting<AccountBaseCompany, long>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.AddFilter<AccountBaseCompany, long>(entity => entity.Code);
            // Description is matched with Contains, so a partial text finds a row; the other three
            // filters use AddFilter's default operator.
            parametersFilter.AddFilter<AccountBaseCompany, long>(entity => entity.Description, FilterOperator.Contains);
            parametersFilter.AddFilter<AccountBaseCompany, long>(entity => entity.AccOwner.Code);
            parametersFilter.AddFilter<AccountBaseCompany, long>(entity => entity.Currency.Id);
        }
    }
}
