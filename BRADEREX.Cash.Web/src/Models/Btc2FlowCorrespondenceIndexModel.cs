using System;
using System.Collections.Generic;
using System.ComponentModel;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
namespace BRADEREX.Cash.Web.Models
{
    /// <summary>Represents the MVC model for a read-only projection for the Btc2FlowCorrespondence entity.</summary>
    public class Btc2FlowCorrespondenceIndexModel : ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<Btc2FlowCorrespondenceVM, long>
    {       
        ///<summary>Initializes a new instance of the Btc2FlowCorrespondenceIndexModel class.</summary>
        /// <param name="entityPathSuffix" type="string">The entity path for the entity sub entities.</param>
        /// <param name="contextDependentFilters" type="IReadOnlyCollection{MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter}">The filters on the base entity of the current entity.</param>
        public Btc2FlowCorrespondenceIndexModel(string entityPathSuffix, IReadOnlyCollection<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
        /// <summary>Fills predefined index settings to be displayed in UI.</summary>
        /// <param name="parametersView">Predefined index settings.</param>
        protected override void FillPredefinedSettingsView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView)
        {
            // A null settings object is rejected before any column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");
            // The correspondence list shows only code and description.
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence, long>(t => t.Code);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence, long>(t => t.Description);
            // Rows are sorted by Code ascending by default, matching the code the rule editor's
            // correspondence lookup displays.
            parametersView.AddSorting<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence, long>(entity => entity.Code);
        }
    }
}
