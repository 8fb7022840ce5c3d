/*
 * Builds the default grid layout and filter for read-only cash balance chart structures. The view
 * override lists code, default flag and profile code, sorted by code. The filter override keeps
 * only the rows whose EntityPath equals the registry id of the CashFlow type and whose
 * EntityPathSuffix equals the suffix this model was built with. Each model instance therefore
 * lists only the charts that belong to its own suffix.
 */
#region using

using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;


#endregion

namespace BRADEREX.Cash.Web.Models
{
    public class CashBalanceChartIndexModel : BaseReadOnlyModel<CashBalanceChartStructure, long>
    {
        public CashBalanceChartIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Throws ArgumentNullException when given null, before any column or sort is
            // registered.
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<CashBalanceChartStructure, long>(entity => entity.Code);
            parametersView.AddColumn<CashBalanceChartStructure, long>(entity => entity.IsDefault);
            parametersView.AddColumn<CashBalanceChartStructure, long>(entity => entity.Profile.Code);
            parametersView.AddSorting<CashBalanceChartStructure, long>(entity => entity.Code);
        }

        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {

            if (parameters == null) throw new ArgumentNullException("parameters");
            // The CashFlow id is fetched from the registry as a string so it can be compared with
            // the stored EntityPath value.
            string cashFlowTypeId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(CashFlow));
            parameters.AddFilter<CashBalanceChartStructure, long>(t => t.EntityPath, FilterOperator.Equal, cashFlowTypeId);
            // The suffix comes from the constructor argument, so two models built with different
            // suffixes list different sets of charts.
            parameters.AddFilter<CashBalanceChartStructure, long>(t => t.EntityPathSuffix, FilterOperator.Equal, this.EntityPathSuffix);
        }
    }
}
