/*
 * Read-only index model for quotation place identification rules. Its predefined view shows three
 * columns in this order: the code of the quotation place, of the bank and of the branch.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.Web.Models.QuotationPlaceIdentificationRule
{
    public class QuotationPlaceIdentificationRuleIndexModel : BaseReadOnlyModel<BL.QuotationPlaceIdentificationRule, int>
    {
        #region  Constructors and Destructors

        public QuotationPlaceIdentificationRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region Methods

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view fails fast with ArgumentNullException before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Each column follows a navigation property to its Code, and the int type argument
            // matches the int key given to the base class.
            parametersView.AddColumn<BL.QuotationPlaceIdentificationRule, int>(entity => entity.QuotationPlace.Code);

            parametersView.AddColumn<BL.QuotationPlaceIdentificationRule, int>(entity => entity.Bank.Code);

            parametersView.AddColumn<BL.QuotationPlaceIdentificationRule, int>(entity => entity.Branch.Code);
        }

        #endregion
    }
}
