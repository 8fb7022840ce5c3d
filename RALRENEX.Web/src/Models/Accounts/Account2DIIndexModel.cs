/*
 * Defines the default read-only list for Account2DI records. FillPredefinedSettingsView adds six
 * columns, all read through the related master account, and two ascending sortings.
 * FillPredefinedQuickFilter adds an exact-match code filter and a contains-match description
 * filter. Both overrides only add to the parameters object they receive, and each throws
 * ArgumentNullException when that object is null. The constructor passes its path suffix and
 * context-dependent filters straight to BaseReadOnlyModel.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using System;
    using System.Collections.Generic;

    using BRADEREX.GeneralSetup.BL;

    using MiroLin.BL;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    using RALRENEX.BL.Setup.Accounts;

    public class Account2DIIndexModel : BaseReadOnlyModel<Account2DI, long>
    {
        public Account2DIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null parameters object is rejected before anything is added, so the view is never
            // left half-filled.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.Description);
            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.AccOwner.Code);
            // The branch and country columns use the two-step overload: Master is selected first,
            // and Branch is then read from it typed as Account. The code, description, owner and
            // currency columns instead read straight through Master.
            parametersView.AddColumn<Account2DI, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code);
            parametersView.AddColumn<Account2DI, long>(entity => entity.Master.Currency.Id);
            parametersView.AddColumn<Account2DI, long, Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Country.Description);

            // Country description is added as the first sorting and account code as the second,
            // both ascending. The country sorting uses the same Master-as-Account path as the
            // country column.
            parametersView.AddSorting<Account2DI, long, Account, long>(e => e.Master, d => d.Branch.Bank.Country.Description, OrderDirection.Asc);
            parametersView.AddSorting<Account2DI, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Code is matched with Equal and description with Contains. Both filters are
            // registered with an empty starting value.
            parametersFilter.AddFilter<Account2DI, long>(entity => entity.Master.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<Account2DI, long>(entity => entity.Master.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
