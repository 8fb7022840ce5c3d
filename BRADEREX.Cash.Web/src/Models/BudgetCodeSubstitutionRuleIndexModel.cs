/*
 * Sets up the read-only index view for budget code substitution rules. The constructor only
 * forwards the entity path suffix and context filters to the base model. The overrides supply the
 * calculated-field configuration, the default grid columns and the quick filters. Columns show the
 * Code of each related entity, while most quick filters take the related entity itself.
 */
namespace BRADEREX.Cash.Web.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using BL.Setup;
    using MiroLin.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    public class BudgetCodeSubstitutionRuleIndexModel : BaseReadOnlyModel<BudgetCodeSubstitutionRule, Int32>
    {
        public BudgetCodeSubstitutionRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Calculated fields come from BudgetCodeSubstitutionRuleConfig, with the second type
            // argument left as object.
            return GetCalcFieldsConfig<BudgetCodeSubstitutionRuleConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null parameter set is rejected by name before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            
            // default grid settings
            parametersView.AddColumn<BudgetCodeSubstitutionRule, int>(entity => entity.FlowSubcategory.Code);
            parametersView.AddColumn<BudgetCodeSubstitutionRule, int>(entity => entity.FlowCode.Code);
            // Account is shown through its Master, so this column holds the master account's code
            // rather than a code of the account itself.
            parametersView.AddColumn<BudgetCodeSubstitutionRule, int>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<BudgetCodeSubstitutionRule, int>(entity => entity.BankBranch.Code);
            parametersView.AddColumn<BudgetCodeSubstitutionRule, int>(entity => entity.Bank.Code);
            parametersView.AddColumn<BudgetCodeSubstitutionRule, int>(entity => entity.Company.Code);
            parametersView.AddColumn<BudgetCodeSubstitutionRule, int>(entity => entity.BudgetCode.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // quick filter settings 
            parametersFilter.AddFilter<BudgetCodeSubstitutionRule, int>(entity => entity.FlowSubcategory);
            parametersFilter.AddFilter<BudgetCodeSubstitutionRule, int>(entity => entity.FlowCode);
            // Unlike the other filters, which target the related entity, the account filter
            // targets the master code, matching the account column above.
            parametersFilter.AddFilter<BudgetCodeSubstitutionRule, int>(entity => entity.Account.Master.Code);
            parametersFilter.AddFilter<BudgetCodeSubstitutionRule, int>(entity => entity.BankBranch);
            parametersFilter.AddFilter<BudgetCodeSubstitutionRule, int>(entity => entity.Bank);
            parametersFilter.AddFilter<BudgetCodeSubstitutionRule, int>(entity => entity.Company);
        }
    }
}
