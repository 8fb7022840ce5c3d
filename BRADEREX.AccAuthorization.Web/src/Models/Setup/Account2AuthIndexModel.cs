/*
 * Builds the default grid layout for Account2Auth rows. The base read-only model calls the
 * override to fill the view settings: columns come from the linked Master account and its owner,
 * branch and currency, plus the record's own Active flag, and rows are sorted by account code.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    /// <summary>
    /// Accounts open to authorisation, shown by the data of the linked account.
    /// </summary>
    public class Account2AuthIndexModel : BaseReadOnlyModel<Account2Auth, long>
    {
        public Account2AuthIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null settings object throws before any column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.Description);
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.AccOwner.Code);
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.Branch.Code);
            // Currency is shown by its Id, while the owner and branch are shown by their Code.
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.Currency.Id);
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Active);
            // No direction is passed, so the sorting method's default direction applies.
            parametersView.AddSorting<Account2Auth, long>(entity => entity.Master.Code);
        }
    }
}
