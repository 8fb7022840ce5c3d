/*
 * Defines the predefined columns, sorting and quick filters for the read-only company list and its
 * lookup, with entities keyed by int. The main list layout sits in a static method so that
 * ViewCompanyWithWarnings, a predefined view declared in this file, can reuse the same columns
 * before handing off to its base FillView. The main list and the lookup both sort by code
 * ascending. Their columns differ as noted below.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Company
{
    public class CompanyIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.Company, int>
    {
        public CompanyIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

        /// <summary>
        /// Delegates to the shared static method so that this model and ViewCompanyWithWarnings
        /// always show the same columns.
        /// </summary>
        protected override void FillPredefinedSettingsView(
            EntityViewParameters parametersView)
        {
            FillDefPredefinedSettingsView(parametersView);
        }

        /// <summary>
        /// Internal and static so the warnings view can build this layout without a
        /// CompanyIndexModel instance. It throws ArgumentNullException on a null parameter before
        /// adding anything.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Description);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Notes);
            // These navigation paths show the descriptions of the related region and country
            // rather than their keys.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.CountryRegion.Description);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Country.Description);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.NonResident);

            // Rows are ordered by code ascending unless the user changes the order.
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Code, OrderDirection.Asc);
        }

        /// <summary>
        /// The lookup has four columns: code, description, country Id and the non-resident flag. It
        /// drops notes and region and shows the country's key rather than its description.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Description);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Country.Id);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.NonResident);

            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.Company, int>(entity => entity.Code, OrderDirection.Asc);
        }

        /// <summary>
        /// The quick filter offers three Contains searches, on code, description and region code.
        /// Each starts with an empty value.
        /// </summary>
        protected override void FillPredefinedQuickFilter(
            EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Company, int>(
                entity => entity.Code,
                FilterOperator.Contains, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Company, int>(
                entity => entity.Description,
                FilterOperator.Contains, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Company, int>(
                entity => entity.CountryRegion.Code,
                FilterOperator.Contains, "");
        }
    }

    /// <summary>
    /// Predefined company view whose columns are the same as the main list built by
    /// CompanyIndexModel.
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewCompanyWithWarnings : BasePredefinedViewWithWarnings<BRADEREX.GeneralSetup.BL.Company, int, EntityViewParameters>
    {
        public ViewCompanyWithWarnings(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // The shared columns are added first, and then the base FillView runs with the same
            // parameters and calcFieldsConfig.
            CompanyIndexModel.FillDefPredefinedSettingsView(parametersView);

            base.FillView(parametersView, calcFieldsConfig);
        }
    }
}
