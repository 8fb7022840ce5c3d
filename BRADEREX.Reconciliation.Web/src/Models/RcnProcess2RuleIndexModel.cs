/*
 * Configures the read-only grid and the property grid for the rules linked to a reconciliation
 * process. Both views show the rule code, the link's Order and the rule's meta-rule flag; code and
 * flag are read through the Rule navigation, Order from the link itself. Only the property grid
 * variant adds sorting.
 */
using System;
using System.Linq.Expressions;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;

using BRADEREX.Reconciliation.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnProcess2RuleIndexModel : BaseReadOnlyModel<RcnProcess2Rule, long>
    {
        public RcnProcess2RuleIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The main grid view registers columns only and no sort keys, unlike the property grid
        /// override below.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Rule.Code));
            parametersView.AddColumn<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Order));
            parametersView.AddColumn<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Rule.IsMetaRule));
        }

        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Rule.Code));
            parametersView.AddColumn<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Order));
            parametersView.AddColumn<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Rule.IsMetaRule));

            // Sort keys are registered in this order: meta-rule flag descending, then the link's
            // Order ascending.
            parametersView.AddSorting<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Rule.IsMetaRule), OrderDirection.Desc);
            parametersView.AddSorting<RcnProcess2Rule, long>((Expression<Func<RcnProcess2Rule, object>>)(entity => entity.Order), OrderDirection.Asc);
        }
    }
}
