/*
 * Builds the predefined grid view for intercompany flow generation rules. The constructor hands
 * the path suffix and context filters to the read-only base model, and the override then fills the
 * view with columns and a default sort. The columns show the rule's code and description plus the
 * codes of its linked chart, debit rule and credit rule, and rows are sorted by rule code.
 */
using BRADEREX.Cash.BL.Intercompany;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    public class IntercoFlowsGenerationRuleIndexModel : BaseReadOnlyModel<IntercoFlowsGenerationRuleVM, long>
    {
        public IntercoFlowsGenerationRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix,contextDependentFilters)
        {
        }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected outright rather than leaving the grid without columns.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<IntercoFlowsGenerationRule, long>(entity => entity.Code);

            parametersView.AddColumn<IntercoFlowsGenerationRule, long>(entity => entity.Description);

            // The dotted paths reach through navigation properties, so each of these three columns
            // shows the related entity's code.
            parametersView.AddColumn<IntercoFlowsGenerationRule, long>(entity => entity.IntercoChart.Code);
            parametersView.AddColumn<IntercoFlowsGenerationRule, long>(entity => entity.DebitRule.Code);
            parametersView.AddColumn<IntercoFlowsGenerationRule, long>(entity => entity.CreditRule.Code);

            parametersView.AddSorting<IntercoFlowsGenerationRule, long>(entity => entity.Code);
        }
    }
}
