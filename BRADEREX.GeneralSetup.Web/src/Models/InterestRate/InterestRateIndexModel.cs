/*
 * Defines the read-only list of interest rates, keyed by long, in two layouts plus a quick filter.
 * The main view groups and sorts rows by index code with the newest date first, and it takes its
 * average from a calculated field in InterestRateFileConfig. The lookup view shows the same
 * columns but reads the stored Average and has no grouping. Every quick filter asks for an exact
 * match.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.InterestRate
{
    public class InterestRateIndexModel : BaseReadOnlyModel<BL.InterestRate, long>
    {
        public InterestRateIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Supplies the calculated-field config; the main view later casts CalcFieldsConfig back to
        /// InterestRateFileConfig, so these two types must stay in step.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return this.GetCalcFieldsConfig<InterestRateFileConfig, object>();
        }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.IndexRate.Code);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.IndexRate.Basis);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.Date);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.Borrower);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.Lender);
            // The average column comes from the calculated Average6 field rather than from the
            // entity's Average member, which only the lookup layout uses.
            parametersView.AddCalcColumn(this.CalcFieldsConfig as BL.InterestRateFileConfig, (BL.InterestRateFileConfig b) => b.Average6);

            // Grouping and the first sort key both use the index code, so each code's rates stay
            // together.
            parametersView.AddGrouping<BL.InterestRate, long>(entity => entity.IndexRate.Code);
            
            parametersView.AddSorting<BL.InterestRate, long>(entity => entity.IndexRate.Code);
            // Within one index code, the descending date sort puts the latest rate first, ahead of
            // any older entry.
            parametersView.AddSorting<BL.InterestRate, long>(entity => entity.Date, OrderDirection.Desc);
        }
        /// <summary>
        /// The lookup layout has the same columns and sort as the main view, but Average is read
        /// from the entity and rows are not grouped.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.IndexRate.Code);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.IndexRate.Basis);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.Date);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.Borrower);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.Lender);
            parametersView.AddColumn<BL.InterestRate, long>(entity => entity.Average);

            parametersView.AddSorting<BL.InterestRate, long>(entity => entity.IndexRate.Code);
            parametersView.AddSorting<BL.InterestRate, long>(entity => entity.Date, OrderDirection.Desc);
        }
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException("parametersFilter");

            // Each field, including Basis and the three rates, needs an exact match, so a filter
            // of 1.2 will not find a rate of 1.25.
            parametersFilter.AddFilter<BL.InterestRate, long>(entity => entity.IndexRate.Code, FilterOperator.Equal, "{0}");
            parametersFilter.AddFilter<BL.InterestRate, long>(entity => entity.IndexRate.Basis, FilterOperator.Equal, "{0}");
            parametersFilter.AddFilter<BL.InterestRate, long>(entity => entity.Date, FilterOperator.Equal, "{0}");
            parametersFilter.AddFilter<BL.InterestRate, long>(entity => entity.Borrower, FilterOperator.Equal, "{0}");
            parametersFilter.AddFilter<BL.InterestRate, long>(entity => entity.Lender, FilterOperator.Equal, "{0}");
            parametersFilter.AddFilter<BL.InterestRate, long>(entity => entity.Average, FilterOperator.Equal, "{0}");
        }

    }
}
