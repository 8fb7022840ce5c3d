/*
 * Configures the read-only account list: which columns and sorts the main grid shows, which
 * columns the lookup variant shows, and which fields the quick filter offers. The base class calls
 * the protected overrides. The main-grid setup lives in an internal static method, so it can be
 * called without an instance of this model. Each setup method throws ArgumentNullException on a
 * null parameters object before it adds anything.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class AccountIndexModel : BaseReadOnlyModel<BL.Account, long>
    {
        public AccountIndexModel(
          string entityPathSuffix,
          IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Builds the calculated-fields configuration from AccountCalcFieldsConfig, with
        /// IdentifiersFieldData as the field data type.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<AccountCalcFieldsConfig, IdentifiersFieldData>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            FillDefPredefinedSettingsView(parametersView);
        }

        /// <summary>
        /// Adds the main-grid columns: code, description, owner code, branch code, currency id, and
        /// the country description reached through branch, bank and country.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView is null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<BL.Account, long>(entity => entity.Code);
            parametersView.AddColumn<BL.Account, long>(entity => entity.Description);
            parametersView.AddColumn<BL.Account, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<BL.Account, long>(entity => entity.Branch.Code);
            parametersView.AddColumn<BL.Account, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<BL.Account, long>(entity => entity.Branch.Bank.Country.Description);
            // Country description sorting is added ahead of the code sorting.
            parametersView.AddSorting<BL.Account, long>(entity => entity.Branch.Bank.Country.Description);
            parametersView.AddSorting<BL.Account, long>(entity => entity.Code);
        }

        /// <summary>
        /// The lookup columns differ from the main grid. Description and bank country are left out,
        /// and the owner's and branch's country ids are added. The lookup is sorted by code alone.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView is null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<BL.Account, long>(entity => entity.Code);
            parametersView.AddColumn<BL.Account, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<BL.Account, long>(entity => entity.AccOwner.Country.Id);
            parametersView.AddColumn<BL.Account, long>(entity => entity.Branch.Code);
            parametersView.AddColumn<BL.Account, long>(entity => entity.Branch.Country.Id);
            parametersView.AddColumn<BL.Account, long>(entity => entity.Currency.Id);
            parametersView.AddSorting<BL.Account, long>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter is null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.AddFilter<BL.Account, long>(entity => entity.Code);
            // Only Description is matched with Contains. The other filters use the overload that
            // takes no operator.
            parametersFilter.AddFilter<BL.Account, long>(entity => entity.Description, MiroLin.BL.FilterOperator.Contains);
            parametersFilter.AddFilter<BL.Account, long>(entity => entity.AccOwner.Code);
            parametersFilter.AddFilter<BL.Account, long>(entity => entity.Branch.Code);
            parametersFilter.AddFilter<BL.Account, long>(entity => entity.Currency.Id);
            // Active is offered as a filter here but is not a column in either view.
            parametersFilter.AddFilter<BL.Account, long>(entity => entity.Active);
        }
    }
}
