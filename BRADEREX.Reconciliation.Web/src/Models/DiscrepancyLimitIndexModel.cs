/*
 * Read-only index model for DiscrepancyLimit entities with short keys. It supplies the base model
 * with its predefined columns, default sorting and quick filters.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class DiscrepancyLimitIndexModel : BaseReadOnlyModel<BL.Setup.DiscrepancyLimit, short>
    {
        #region Constructors

        /// <summary>
        /// Forwards the entity path suffix and the context-dependent filters unchanged to the base
        /// model.
        /// </summary>
        public DiscrepancyLimitIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Adds two columns, Code and then Description, and sorts by Code ascending. The second
        /// generic argument is the entity key type, not the column type.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view parameter fails fast here instead of inside AddColumn.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<BL.Setup.DiscrepancyLimit, short>(entity => entity.Code);
            parametersView.AddColumn<BL.Setup.DiscrepancyLimit, short>(entity => entity.Description);
            
            parametersView.AddSorting<BL.Setup.DiscrepancyLimit, short>(entity => entity.Code, OrderDirection.Asc);
        }
        
        /// <summary>
        /// Both quick filters use Contains, so typing part of a code or a description matches rows
        /// whose value includes that text.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.AddFilter<BL.Setup.DiscrepancyLimit, short>(entity => entity.Code,
                                                                  FilterOperator.Contains);
            parametersFilter.AddFilter<BL.Setup.DiscrepancyLimit, short>(entity => entity.Description,
                                                                  FilterOperator.Contains);
        }

        #endregion
    }
}
