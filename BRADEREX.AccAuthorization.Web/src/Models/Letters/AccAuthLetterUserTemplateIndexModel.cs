/*
 * Defines the read-only list view for user letter templates keyed by int. The base class calls the
 * override to set the grid columns and default sort. A null settings object is rejected first.
 * Unlike the correspondence list, no quick filter override is given here.
 */
using System;
using System.Collections.Generic;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL;




namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
    public class AccAuthLetterUserTemplateIndexModel : BaseReadOnlyModel<AccAuthLetterUserTemplate, int>
    {
        public AccAuthLetterUserTemplateIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }



            parametersView.AddColumn<AccAuthLetterUserTemplate, int>(entity => entity.Code);
            parametersView.AddColumn<AccAuthLetterUserTemplate, int>(entity => entity.Description);
            // This column reaches through the Category navigation to show the category's
            // description beside each template.
            parametersView.AddColumn<AccAuthLetterUserTemplate, int>(entity => entity.Category.Description);

            // Rows are sorted by Code by default.
            parametersView.AddSorting<AccAuthLetterUserTemplate, int>(entity => entity.Code);
        }
    }

}
