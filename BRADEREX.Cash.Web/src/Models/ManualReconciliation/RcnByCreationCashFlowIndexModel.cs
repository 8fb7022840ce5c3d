/*
 * A read-only list model for RcnByCreationCashFlowVM rows with long keys. It passes the entity
 * path suffix and the context filters to its base. It uses RcnBnkFlow2FlowFileConfigByCreation for
 * calculated fields and adds nothing to the predefined view, the quick filter or the property grid
 * settings.
 */
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class RcnByCreationCashFlowIndexModel : BaseReadOnlyModel<RcnByCreationCashFlowVM, long>
    {
        public RcnByCreationCashFlowIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
        /// <summary>
        /// This is the same config type that the preview view names in CalcFieldsConfigType, so the
        /// list and the preview work from one calc-field setup.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Calc
            return GetCalcFieldsConfig<BL.Data.RcnBnkFlow2FlowFileConfigByCreation, object>();
        }
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {

        }
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {

        }
        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {

        }
    }
}
