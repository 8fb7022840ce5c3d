/*
 * Declares the grid setup for a read-only list of quotation places. FillPredefinedSettingsView
 * adds four columns (code, description, country id, main currency id) and sorts by code.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.QuotationPlace
{
    public class QuotationPlaceIndexModel : BaseReadOnlyModel<BL.QuotationPlace, int>
    {
        public QuotationPlaceIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Called by the base read-only model to fill the default view. It rejects a null view
        /// before adding anything. The order of the AddColumn calls sets the column order of the
        /// default view.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<BL.QuotationPlace, int>(entity => entity.Code);
            parametersView.AddColumn<BL.QuotationPlace, int>(entity => entity.Description);
            parametersView.AddColumn<BL.QuotationPlace, int>(entity => entity.Country.Id);
            parametersView.AddColumn<BL.QuotationPlace, int>(entity => entity.MainCurrency.Id);
            parametersView.AddSorting<BL.QuotationPlace, int>(entity => entity.Code);
        }
    }
}
