/*
 * Sets up the read-only list of Btc2GlCorrespondenceIdentificRule rows with a fixed set of
 * predefined columns taken from the rule's related account, branch, bank, country and
 * correspondence. The constructor only forwards the path suffix and context filters to the base
 * model, and the one override supplies the columns.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class Btc2GlCorrespondenceIdentificRuleIndexModel : BaseReadOnlyModel<Btc2GlCorrespondenceIdentificRule, long>
    {
        public Btc2GlCorrespondenceIdentificRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) 
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Adds six columns in the order written. Each one follows a navigation path, so the grid
        /// shows a field of a related entity, such as the account's master code, instead of the
        /// rule's own reference.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The guard runs before any column is added, so a null argument never leaves a partly
            // built column set.
            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            // The explicit cast makes each lambda an expression tree returning object, so every
            // path reaches AddColumn in the same form whatever its property type.
            parametersView.AddColumn<Btc2GlCorrespondenceIdentificRule, long>(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, object>>)(t => t.Account.Master.Code));
            parametersView.AddColumn<Btc2GlCorrespondenceIdentificRule, long>(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, object>>)(t => t.BankBranch.Description));
            parametersView.AddColumn<Btc2GlCorrespondenceIdentificRule, long>(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, object>>)(t => t.Bank.Description));
            parametersView.AddColumn<Btc2GlCorrespondenceIdentificRule, long>(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, object>>)(t => t.Country.Description));
            // This column and the next both come through the Correspondence navigation: one shows
            // its IsForArAndMr value and the other its description.
            parametersView.AddColumn<Btc2GlCorrespondenceIdentificRule, long>(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, object>>)(t => t.Correspondence.IsForArAndMr));
            parametersView.AddColumn<Btc2GlCorrespondenceIdentificRule, long>(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, object>>)(t => t.Correspondence.Description));
        }
    }
}
