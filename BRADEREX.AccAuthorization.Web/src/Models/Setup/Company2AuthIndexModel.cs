/*
 * Sets the default grid for Company2Auth records, which use int keys. The base read-only model
 * calls FillPredefinedSettingsView, which adds the linked Master company's code and description
 * and sorts by that code.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    /// <summary>
    /// Companies of the authorisations, shown by the data of the linked company.
    /// </summary>
    public class Company2AuthIndexModel : BaseReadOnlyModel<Company2Auth, int>
    {
        public Company2AuthIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null settings object throws before any column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<Company2Auth, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Company2Auth, int>(entity => entity.Master.Description);
            // No sort direction is passed, so the method's default direction applies.
            parametersView.AddSorting<Company2Auth, int>(entity => entity.Master.Code);
        }
    }
}
