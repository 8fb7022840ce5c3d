/*
 * Describes the predefined grid for CashDiscrepancyLimit records: the columns shown, the default
 * sort and the quick filters offered. Both overrides reject a null parameter object and then only
 * add entries to it, so each call appends the same fixed set.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL.Setup;


namespace BRADEREX.Cash.Web.Models
{
    public class CashDiscrepancyLimitIndexModel : BaseReadOnlyModel<CashDiscrepancyLimit, short>
    {
        /// <summary>
        /// Passes the path suffix and context-dependent filters straight to the base model and
        /// keeps no state of its own.
        /// </summary>
        public CashDiscrepancyLimitIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // Code and Description become the two columns; the short type argument matches the key
            // type of the base model.
            parametersView.AddColumn<CashDiscrepancyLimit, short>(entity => entity.Code);
            parametersView.AddColumn<CashDiscrepancyLimit, short>(entity => entity.Description);

            parametersView.AddSorting<CashDiscrepancyLimit, short>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Code must match exactly, while Description matches any text it contains.
            parametersFilter.AddFilter<CashDiscrepancyLimit, short>(entity => entity.Code, FilterOperator.Equal);
            parametersFilter.AddFilter<CashDiscrepancyLimit, short>(entity => entity.Description, FilterOperator.Contains);
        }
    }
}
