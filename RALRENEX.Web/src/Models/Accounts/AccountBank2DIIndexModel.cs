/*
 * Builds the default read-only list for AccountB2DI records, taking every column from the related
 * master account. FillPredefinedSettingsView adds six columns and sorts by the branch bank's
 * country, then by code. FillPredefinedQuickFilter adds an exact code filter and a contains
 * description filter. Each throws ArgumentNullException on a null argument and otherwise only adds
 * to the object it is given.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using System;
    using System.Collections.Generic;

    using MiroLin.BL;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    using RALRENEX.BL.Setup.Accounts;

    public class AccountBank2DIIndexModel : BaseReadOnlyModel<AccountB2DI, long>
    {
        public AccountBank2DIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Checked first so that a null argument fails before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<AccountB2DI, long>(entity => entity.Master.Code);
            parametersView.AddColumn<AccountB2DI, long>(entity => entity.Master.Description);
            parametersView.AddColumn<AccountB2DI, long>(entity => entity.Master.AccOwner.Code);
            // Branch is reached directly through Master here, without the two-step Account
            // overload that Account2DIIndexModel uses for the same column.
            parametersView.AddColumn<AccountB2DI, long>(entity => entity.Master.Branch.Code);
            parametersView.AddColumn<AccountB2DI, long>(entity => entity.Master.Currency.Id);
            parametersView.AddColumn<AccountB2DI, long>(entity => entity.Master.Branch.Bank.Country.Description);

            // The country sorting is added before the code sorting, and both are ascending.
            parametersView.AddSorting<AccountB2DI, long>(entity => entity.Master.Branch.Bank.Country.Description, OrderDirection.Asc);
            parametersView.AddSorting<AccountB2DI, long>(entity => entity.Master.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // The code filter uses Equal and the description filter uses Contains. Each starts
            // from an empty value.
            parametersFilter.AddFilter<AccountB2DI, long>(entity => entity.Master.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<AccountB2DI, long>(entity => entity.Master.Description, FilterOperator.Contains, string.Empty);
        }
    }
}
