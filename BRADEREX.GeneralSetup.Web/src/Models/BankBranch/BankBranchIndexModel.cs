/*
 * Defines three sets of settings for the bank-branch list: the full index view, a smaller lookup
 * view and the quick filters. The full view is exposed as an internal static method so the
 * warnings view can rebuild the same columns. Both views sort by branch Code. The lookup view
 * shows only the branch's code and description, its bank's code and its country's key.
 */
using System;
using System.Collections.Generic;

using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BankBranch
{
    public class BankBranchIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.BankBranch, int>
    {
        public BankBranchIndexModel(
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
        /// ViewBankBranchWithWarnings calls this method too, so changing these columns also changes
        /// that view.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Description);
            // The property is used under its spelling, Domicliation.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Domicliation);
            // These three columns follow the Bank navigation, so each row shows the parent bank's
            // code, description and notes.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Bank.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Bank.Description);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Bank.Notes);
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Code);
        }

        /// <summary>
        /// The lookup omits Domicliation and the bank's description and notes, and it adds the
        /// country key instead.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Description);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Bank.Code);
            // The country appears by its Id here, not by a description.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Country.Id);
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));
            // Branch code and bank code are matched exactly, while description uses Like matching.
            // A user can therefore narrow branches by parent bank code.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Code, FilterOperator.Equal, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Description, FilterOperator.Like, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BankBranch, int>(entity => entity.Bank.Code, FilterOperator.Equal, "");
        }
    }
}
