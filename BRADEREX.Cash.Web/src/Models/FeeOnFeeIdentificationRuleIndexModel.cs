/*
 * Defines the read-only list view of fee-on-fee identification rules: which columns the grid shows
 * and which fields its quick filter offers. The constructor passes the path suffix and
 * context-dependent filters straight to the base model, and the two overrides fill the parameter
 * objects they are given. Both overrides list the same six related-entity codes in the same order,
 * so a column added to one without the other appears in the grid but cannot be quick-filtered.
 */
using System;
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
    public class FeeOnFeeIdentificationRuleIndexModel : BaseReadOnlyModel<FeeOnFeeIdentificationRule, int>
    {
        public FeeOnFeeIdentificationRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Throws before any column is added, so a null argument never leaves the view half
            // filled.
            if(parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // Condition fields come first and the resulting fee-on-fee code last.
            parametersView.AddColumn<FeeOnFeeIdentificationRule, int>(e => e.Fee.Code);
            parametersView.AddColumn<FeeOnFeeIdentificationRule, int>(e => e.Account.Master.Code);
            parametersView.AddColumn<FeeOnFeeIdentificationRule, int>(e => e.BankBranch.Code);
            parametersView.AddColumn<FeeOnFeeIdentificationRule, int>(e => e.Bank.Code);
            parametersView.AddColumn<FeeOnFeeIdentificationRule, int>(e => e.Company.Code);
            parametersView.AddColumn<FeeOnFeeIdentificationRule, int>(e => e.FeeOnFee.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if(parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            parametersFilter.AddFilter<FeeOnFeeIdentificationRule, int>(e => e.Fee.Code);
            parametersFilter.AddFilter<FeeOnFeeIdentificationRule, int>(e => e.Account.Master.Code);
            parametersFilter.AddFilter<FeeOnFeeIdentificationRule, int>(e => e.BankBranch.Code);
            parametersFilter.AddFilter<FeeOnFeeIdentificationRule, int>(e => e.Bank.Code);
            parametersFilter.AddFilter<FeeOnFeeIdentificationRule, int>(e => e.Company.Code);
            parametersFilter.AddFilter<FeeOnFeeIdentificationRule, int>(e => e.FeeOnFee.Code);
        }
    }
}
