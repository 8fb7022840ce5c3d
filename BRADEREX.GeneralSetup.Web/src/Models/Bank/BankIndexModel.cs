/*
 * Builds the default list settings for the bank index: which columns show, how rows are sorted and
 * which quick filters are offered. The instance override hands its work to a static method, so the
 * same column set can be filled in without a model instance.
 */
using System;
using System.Collections.Generic;

using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Bank
{
    public class BankIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.Bank, int>
    {
        public BankIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Delegating keeps the instance view and any static caller on one column definition,
            // so a column added there shows up everywhere.
            FillDefPredefinedSettingsView(parametersView);
        }

        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The guard throws before any column is added, so a null view never ends up partly
            // filled.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Bank, int>(entity => entity.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Bank, int>(entity => entity.Description);
            // This column follows the Country navigation to show the country's description rather
            // than its key.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Bank, int>(entity => entity.Country.Description);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Bank, int>(entity => entity.Notes);
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.Bank, int>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));
            // Code is matched exactly, while Description uses Like matching, so partial text finds
            // banks by description but not by code.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Bank, int>(entity => entity.Code, FilterOperator.Equal, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Bank, int>(entity => entity.Description, FilterOperator.Like, "");
        }
    }
}
