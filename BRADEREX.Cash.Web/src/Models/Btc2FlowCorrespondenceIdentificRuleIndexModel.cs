using System;
using System.Collections.Generic;
using System.ComponentModel;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
namespace BRADEREX.Cash.Web.Models
{
    /// <summary>Represents the MVC model for a read-only projection for the Btc2FlowCorrespondenceIdentificRule entity.</summary>
    public class Btc2FlowCorrespondenceIdentificRuleIndexModel : ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, long>
    {       
        ///<summary>Initializes a new instance of the Btc2FlowCorrespondenceIdentificRuleIndexModel class.</summary>
        /// <param name="entityPathSuffix" type="string">The entity path for the entity sub entities.</param>
        /// <param name="contextDependentFilters" type="IReadOnlyCollection{MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter}">The filters on the base entity of the current entity.</param>
        public Btc2FlowCorrespondenceIdentificRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
        /// <summary>Fills predefined index settings to be displayed in UI.</summary>
        /// <param name="parametersView">Predefined index settings.</param>
        protected override void FillPredefinedSettingsView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView)
        {
            // A null settings object is rejected before any column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");
            // Each rule is shown by account code and by the descriptions of branch, bank, country
            // and target correspondence, the five fields that make up a rule.
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, long>(t => t.Account.Master.Code);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, long>(t => t.BankBranch.Description);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, long>(t => t.Bank.Description);
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, long>(t => t.Country.Description);
            // No default sorting is set, so row order is left to the base model.
            parametersView.AddColumn<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, long>(t => t.Correspondence.Description);
        }
    }
}
