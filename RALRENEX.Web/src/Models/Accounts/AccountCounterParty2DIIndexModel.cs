/*
 * Defines a read-only index over AccountCP2DI entities keyed by long. It picks six grid columns
 * drawn from the master account and its related owner, branch, currency and country. It also
 * registers two default sorts and two quick filters with the base read-only model.
 */
using System;
using System.Collections.Generic;
using RALRENEX.BL.Setup.Accounts;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Accounts
{
    public class AccountCounterParty2DIIndexModel : BaseReadOnlyModel<AccountCP2DI, long>
    {
        public AccountCounterParty2DIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null settings object is rejected before any column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // Every column is reached through Master, and the later ones walk further navigations
            // such as Branch.Bank.Country. Currency is shown by its Id rather than by a code.
            parametersView.AddColumn<AccountCP2DI, long>(entity => entity.Master.Code);
            parametersView.AddColumn<AccountCP2DI, long>(entity => entity.Master.Description);
            parametersView.AddColumn<AccountCP2DI, long>(entity => entity.Master.AccOwner.Code);
            parametersView.AddColumn<AccountCP2DI, long>(entity => entity.Master.Branch.Code);
            parametersView.AddColumn<AccountCP2DI, long>(entity => entity.Master.Currency.Id);
            parametersView.AddColumn<AccountCP2DI, long>(entity => entity.Master.Branch.Bank.Country.Description);

            // The country sort is added before the code sort, so swapping these two calls changes
            // the order in which they are registered.
            parametersView.AddSorting<AccountCP2DI, long>(entity => entity.Master.Branch.Bank.Country.Description, OrderDirection.Asc);
            parametersView.AddSorting<AccountCP2DI, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            // These are the same quick filters as the base account index: an exact match on code
            // and a substring match on description, each seeded with an empty value.
            parametersFilter.AddFilter<AccountCP2DI, long>(e => e.Master.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<AccountCP2DI, long>(e => e.Master.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
