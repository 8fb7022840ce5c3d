/*
 * Predefined counterparty view with warnings, tagged by ViewApplicabilityAttribute with Id "1".
 * Its columns and sort come from the counterparty index model's default set, and the base class
 * then fills the rest of the view.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CounterParty
{
    using System;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Warnings;

    [ViewApplicabilityAttribute(Id = "1")]
    public class ViewCounterPartyWithWarnings : BasePredefinedViewWithWarnings<BRADEREX.GeneralSetup.BL.CounterParty, int, EntityViewParameters>
    {
        public ViewCounterPartyWithWarnings(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// Throws on a null view first, then registers the shared default columns and Code sort, so
        /// they are already in place when base.FillView runs.
        /// </summary>
        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof (parametersView));
            CounterPartyIndexModel.FillDefPredefinedSettingsView(parametersView);
            base.FillView(parametersView, calcFieldsConfig);
        }
    }
}
