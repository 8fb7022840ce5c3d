/*
 * Sets up the read-only list of index rates: four columns sorted by code, plus a quick filter over
 * code, description and currency. The two overrides fill the view and filter parameter objects
 * passed to them, and the constructor only hands its arguments to the base model.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.IndexRate
{
    public class IndexRateIndexModel : BaseReadOnlyModel<BL.IndexRate, int>
    {
        public IndexRateIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The int type argument on each call matches the base model's key type, so columns and
        /// sorting are declared against IndexRate keyed by int.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null settings object is rejected at once instead of failing on the first
            // AddColumn.
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BL.IndexRate, int>(entity => entity.Code);
            parametersView.AddColumn<BL.IndexRate, int>(entity => entity.Description);
            // Currency appears by its Id rather than as the related entity, and the quick filter
            // below uses the same path.
            parametersView.AddColumn<BL.IndexRate, int>(entity => entity.Currency.Id);
            parametersView.AddColumn<BL.IndexRate, int>(entity => entity.Basis);
            
            // Code is the only sort key, and no direction is given here, unlike the descending
            // date sort in the interest rate list.
            parametersView.AddSorting<BL.IndexRate, int>(entity => entity.Code);
        }
        
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException("parametersFilter");

            // Code and currency id need an exact match while description matches on containment;
            // all three share the same "{0}" template.
            parametersFilter.AddFilter<BL.IndexRate, int>(entity => entity.Code, FilterOperator.Equal, "{0}");
            parametersFilter.AddFilter<BL.IndexRate, int>(entity => entity.Description, FilterOperator.Contains, "{0}");
            parametersFilter.AddFilter<BL.IndexRate, int>(entity => entity.Currency.Id, FilterOperator.Equal, "{0}");
        }
    }
}
