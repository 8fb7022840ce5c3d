/*
 * Configures a read-only model over RcnBnkFlow2Flow records keyed by long, built the same way as
 * the bank-side index model but on RcnBnkFlow2FlowFileConfig. The main settings view lists the
 * Result Id and ResTp. The property-grid override delegates to a private helper. That helper adds
 * the flow code, transaction date, two formatted calculated amounts, description and number, with
 * the amounts taken from CalcFieldsConfig.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class RcnBnkFlow2FlowIndexModel : BaseReadOnlyModel<RcnBnkFlow2Flow, long>
    {
        public RcnBnkFlow2FlowIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {

        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return base.GetCalcFieldsConfig<RcnBnkFlow2FlowFileConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Result.Id);
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Result.ResTp);
        }

        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            FillPredefinedDetailsGrid(parametersView);
        }

        private void FillPredefinedDetailsGrid(EntityViewParameters parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");
            // A null result here means the base config is not an RcnBnkFlow2FlowFileConfig, the
            // type GetCalcFieldsConfigFactory requests, and both AddCalcColumn calls receive it as
            // is.
            var calc = CalcFieldsConfig as RcnBnkFlow2FlowFileConfig;

            parameters.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.FlowCode.Code);
            parameters.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.TrnDate);
            parameters.AddCalcColumn(calc, b => b.CntrvAmountFormatted);
            parameters.AddCalcColumn(calc, b => b.TrnAmountFormatted);
            parameters.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.Description);
            // Number appears only on the flow side; the bank grid stops at Description.
            parameters.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.Number);
        }
    }
}
