/*
 * Defines the list screen for commission rules, typed on CommissionRuleVM with an Int32 key. Only
 * the view settings are overridden: seven columns, each read from a CommissionRule path. Most of
 * them go through navigations to show related codes, and the last two show the applied start and
 * end dates.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Setup
{
    public class CommissionRuleIndexModel : BaseReadOnlyModel<CommissionRuleVM, System.Int32>
    {
        public CommissionRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null argument is rejected before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // This path goes two levels deep, through Account and then its Master, to show the
            // master account's code.
            parametersView.AddColumn<CommissionRule, Int32>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<CommissionRule, Int32>(entity => entity.BankBranch.Code);
            parametersView.AddColumn<CommissionRule, Int32>(entity => entity.Bank.Code);
            parametersView.AddColumn<CommissionRule, Int32>(entity => entity.Company.Code);
            parametersView.AddColumn<CommissionRule, Int32>(entity => entity.Commission.Code);
            parametersView.AddColumn<CommissionRule, Int32>(entity => entity.StartDate);
            parametersView.AddColumn<CommissionRule, Int32>(entity => entity.DateEnd);
        }

    }
}
