/*
 * Sets up the default read-only list for AccountBB2DI records. FillPredefinedSettingsView adds
 * five master-account columns and two ascending sortings. FillPredefinedQuickFilter adds an exact
 * code filter and a contains description filter. Each method throws ArgumentNullException when its
 * argument is null.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using System;
    using System.Collections.Generic;

    using MiroLin.BL;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    using RALRENEX.BL.Setup.Accounts;

    public class AccountBankBranch2DIIndexModel : BaseReadOnlyModel<AccountBB2DI, long>
    {
        public AccountBankBranch2DIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<AccountBB2DI, long>(entity => entity.Master.Code);
            parametersView.AddColumn<AccountBB2DI, long>(entity => entity.Master.Description);
            parametersView.AddColumn<AccountBB2DI, long>(entity => entity.Master.AccOwner.Code);
            parametersView.AddColumn<AccountBB2DI, long>(entity => entity.Master.Currency.Id);
            // The country comes from the account owner's bank (AccOwner.Bank), not from a branch.
            // No branch column is added, unlike the Account2DI and AccountB2DI index models.
            parametersView.AddColumn<AccountBB2DI, long>(entity => entity.Master.AccOwner.Bank.Country.Description);

            // Sorting by this owner-bank country is added first, and sorting by account code
            // second.
            parametersView.AddSorting<AccountBB2DI, long>(entity => entity.Master.AccOwner.Bank.Country.Description, OrderDirection.Asc);
            parametersView.AddSorting<AccountBB2DI, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Both filters begin with an empty value. Code must match exactly, while description
            // only needs to contain the entered text.
            parametersFilter.AddFilter<AccountBB2DI, long>(entity => entity.Master.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<AccountBB2DI, long>(entity => entity.Master.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
