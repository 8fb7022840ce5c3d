/*
 * Defines the read-only list view for bank correspondence history entries, keyed by int. The base
 * class calls the two overrides to fill the predefined settings. One fills the grid's columns and
 * default sort, and the other fills the quick filter fields. Both reject a null parameter object
 * before adding anything.
 */
using System;
using System.Collections.Generic;
using BRADEREX.AccAuthorization.BL.Correspondence;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.AccAuthorization.BL;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.AccAuthorization.BL.Setup;




namespace BRADEREX.AccAuthorization.Web.Models.Correspondence
{
    public class BankCorrespondenceHistoryIndexModel : BaseReadOnlyModel<BankCorrespondenceHistory, int>
    {
        public BankCorrespondenceHistoryIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Guard against a null settings object, which the base class is expected to pass in.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }



            // Columns appear in the order they are added: Code first, then Description.
            parametersView.AddColumn<BankCorrespondenceHistory, int>(entity => entity.Code);
            parametersView.AddColumn<BankCorrespondenceHistory, int>(entity => entity.Description);

            // The default order of rows is by Code.
            parametersView.AddSorting<BankCorrespondenceHistory, int>(entity => entity.Code);
        }
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }



            // The quick filter offers Code with Contains and Description with Like, in the order
            // added.
            parametersFilter.AddFilter<BankCorrespondenceHistory, int>(entity => entity.Code, FilterOperator.Contains, "");
            parametersFilter.AddFilter<BankCorrespondenceHistory, int>(entity => entity.Description, FilterOperator.Like, "");
        }
    }

}
