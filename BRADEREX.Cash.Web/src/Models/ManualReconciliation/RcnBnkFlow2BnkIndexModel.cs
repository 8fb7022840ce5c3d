/*
 * Configures a read-only model over RcnBnkFlow2Bnk records keyed by long. The constructor passes
 * its path suffix and context filters straight to the base class, and GetCalcFieldsConfigFactory
 * picks RcnBnkFlow2BnkFileConfig for the calculated fields. The main settings view lists only the
 * Result Id and ResTp. The property-grid override hands off to a private helper that mixes plain
 * entity columns with two formatted amounts read through CalcFieldsConfig.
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
    public class RcnBnkFlow2BnkIndexModel : BaseReadOnlyModel<RcnBnkFlow2Bnk, long>
    {
        public RcnBnkFlow2BnkIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {

        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return base.GetCalcFieldsConfig<RcnBnkFlow2BnkFileConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Result.Id);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Result.ResTp);
        }

        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            FillPredefinedDetailsGrid(parametersView);
        }

        private void FillPredefinedDetailsGrid(EntityViewParameters parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");
            // The cast gives null unless CalcFieldsConfig holds the RcnBnkFlow2BnkFileConfig
            // chosen in GetCalcFieldsConfigFactory, so both places must name the same type; both
            // AddCalcColumn calls below take this value.
            var calc = CalcFieldsConfig as RcnBnkFlow2BnkFileConfig;

            parameters.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Ent.BTC.Code);
            parameters.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Ent.TrnDate);
            parameters.AddCalcColumn(calc, b => b.CntrvAmountFormatted);
            parameters.AddCalcColumn(calc, b => b.TrnAmountFormatted);
            parameters.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Ent.Description);
        }
    }
}
