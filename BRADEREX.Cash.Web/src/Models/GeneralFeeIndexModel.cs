/*
 * Defines the read-only list of GeneralFee records. It shows code, subcategory code and
 * description, sorts by code, and offers quick filters on the same three fields. The base class
 * calls the two overrides to build the predefined view and filter settings.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.Cash.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
    public class GeneralFeeIndexModel : BaseReadOnlyModel<GeneralFee, int>
    {
        /// <summary>
        /// The path suffix and context-dependent filters are passed straight to the base model,
        /// which holds them.
        /// </summary>
        public GeneralFeeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A missing parameters object is rejected at once, before any column or sorting is
            // added.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Columns appear in the order they are added, starting with the subcategory's code
            // reached through the FlowSubcategory navigation.
            parametersView.AddColumn<GeneralFee, int>(entity => entity.Code);
            parametersView.AddColumn<GeneralFee, int>(entity => entity.FlowSubcategory.Code);
            parametersView.AddColumn<GeneralFee, int>(entity => entity.Description);
            parametersView.AddSorting<GeneralFee, int>(entity => entity.Code);

        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Code is added without an operator and uses the default one. The two text fields
            // below use Like, so they match partial values.
            parametersFilter.AddFilter<GeneralFee, int>(
                    entity => entity.Code);
            parametersFilter.AddFilter<GeneralFee, int>(
                    entity => entity.FlowSubcategory.Code, FilterOperator.Like);
            parametersFilter.AddFilter<GeneralFee, int>(
                    entity => entity.Description, FilterOperator.Like);
        }
    }
}
