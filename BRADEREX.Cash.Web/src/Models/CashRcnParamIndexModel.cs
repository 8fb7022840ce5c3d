/*
 * Defines the read-only index grid for CashRcnPrm reconciliation parameters, keyed by long. It
 * shows five columns, sorts the rows by Code in ascending order, and offers a quick filter on
 * Code. The constructor only forwards its arguments to the base model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnParamIndexModel : BaseReadOnlyModel<CashRcnPrm,
        long>
    {
        public CashRcnParamIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// A null view-parameter object throws ArgumentNullException before any column is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<CashRcnPrm>(entity => entity.Code);
            parametersView.AddColumn<CashRcnPrm>(entity => entity.Name);
            parametersView.AddColumn<CashRcnPrm>(entity => entity.PrmType);
            parametersView.AddColumn<CashRcnPrm>(entity => entity.PropertyPath);
            parametersView.AddColumn<CashRcnPrm>(entity => entity.IsPredefined);
            // Ascending sort on Code sets the row order shown in the list.
            parametersView.AddSorting<CashRcnPrm>(x => x.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }
            // The quick filter on Code uses the Contains operator.
            parametersFilter.AddFilter<CashRcnPrm>(entity => entity.Code, FilterOperator.Contains, "");
        }
    }
}
