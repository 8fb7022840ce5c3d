using System;

using BRADEREX.GeneralSetup.BL;

using MiroLin.BL.EntityStaging;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityProjectionSettings.PredefinedSettings;
using MiroLin.Tech.BL.Filtering;
using MiroLin.Tech.BL.PredefinedViewAttributes;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.PreparataModels;

namespace BRADEREX.GeneralSetup.Web.Models.BankBranch
{
    /// <summary>
    /// Branch list view that adds warning information to the default branch columns.
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewBankBranchWithWarnings
        : BasePredefinedViewWithWarnings<BRADEREX.GeneralSetup.BL.BankBranch, int, EntityViewParameters>
    {
        public ViewBankBranchWithWarnings(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            // Default branch columns are added before the base call, so the warning columns follow
            // them.
            BankBranchIndexModel.FillDefPredefinedSettingsView(parametersView);
            base.FillView(parametersView, calcFieldsConfig);
        }
    }
}
