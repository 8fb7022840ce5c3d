/*
 * Defines the read-only list view of general fee identification rules, with seven grid columns and
 * the same seven quick-filter fields. The base model is typed on GeneralFeeIdentificationRuleVM,
 * which derives from GeneralFeeIdentificationRule. Every column and filter path, however, is
 * written against the rule type itself. The constructor only forwards the path suffix and
 * context-dependent filters to the base model.
 */
using System;
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
    public class GeneralFeeIdentificationRuleIndexModel : BaseReadOnlyModel<GeneralFeeIdentificationRuleVM, int>
    {
        public GeneralFeeIdentificationRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Throws before touching the settings, so a null argument adds no columns.
            if(parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // Columns run from flow code through account, branch, bank and company to fee and
            // RetCode, each shown by its Code.
            parametersView.AddColumn<GeneralFeeIdentificationRule, int>(e => e.FlowCode.Code);
            parametersView.AddColumn<GeneralFeeIdentificationRule, int>(e => e.Account.Master.Code);
            parametersView.AddColumn<GeneralFeeIdentificationRule, int>(e => e.BankBranch.Code);
            parametersView.AddColumn<GeneralFeeIdentificationRule, int>(e => e.Bank.Code);
            parametersView.AddColumn<GeneralFeeIdentificationRule, int>(e => e.Company.Code);
            parametersView.AddColumn<GeneralFeeIdentificationRule, int>(e => e.Fee.Code);
            parametersView.AddColumn<GeneralFeeIdentificationRule, int>(e => e.RetCode.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if(parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Kept in step with the column list: a field listed there but missing here is visible
            // yet cannot be quick-filtered.
            parametersFilter.AddFilter<GeneralFeeIdentificationRule, int>(e => e.FlowCode.Code);
            parametersFilter.AddFilter<GeneralFeeIdentificationRule, int>(e => e.Account.Master.Code);
            parametersFilter.AddFilter<GeneralFeeIdentificationRule, int>(e => e.BankBranch.Code);
            parametersFilter.AddFilter<GeneralFeeIdentificationRule, int>(e => e.Bank.Code);
            parametersFilter.AddFilter<GeneralFeeIdentificationRule, int>(e => e.Company.Code);
            parametersFilter.AddFilter<GeneralFeeIdentificationRule, int>(e => e.Fee.Code);
            parametersFilter.AddFilter<GeneralFeeIdentificationRule, int>(e => e.RetCode.Code);
        }
    }
}
