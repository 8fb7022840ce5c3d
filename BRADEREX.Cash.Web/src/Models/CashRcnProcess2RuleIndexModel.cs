/*
 * Configures a read-only grid over CashRcnProcess2Rule records that shows the rule's code, the
 * record's order and whether the rule is a meta rule. The main view and the property grid list the
 * same three columns. Only the property grid sorts, putting meta rules first.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;

namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnProcess2RuleIndexModel : BaseReadOnlyModel<CashRcnProcess2Rule, long>
    {
        public CashRcnProcess2RuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<CashRcnProcess2Rule, long>(entity => entity.Rule.Code);
            parametersView.AddColumn<CashRcnProcess2Rule, long>(entity => entity.Order);
            // IsMetaRule is read from the linked Rule, not from the CashRcnProcess2Rule record
            // itself.
            parametersView.AddColumn<CashRcnProcess2Rule, long>(entity => entity.Rule.IsMetaRule);
        }

        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<CashRcnProcess2Rule, long>(entity => entity.Rule.Code);
            parametersView.AddColumn<CashRcnProcess2Rule, long>(entity => entity.Order);
            parametersView.AddColumn<CashRcnProcess2Rule, long>(entity => entity.Rule.IsMetaRule);

            // Meta rules come first, because descending puts true before false, and rows are then
            // sorted by Order ascending within each group: a meta rule with Order 5 is listed
            // above a plain rule with Order 1.
            parametersView.AddSorting<CashRcnProcess2Rule, long>(entity => entity.Rule.IsMetaRule, OrderDirection.Desc);
            parametersView.AddSorting<CashRcnProcess2Rule, long>(entity => entity.Order, OrderDirection.Asc);
        }
    }
}
