/*
 * Provides a predefined bank-branch view, marked applicable with Id "1", that reuses the index
 * model's default columns and then lets the base class add its own settings.
 */
using System;

using BRADEREX.GeneralSetup.BL;

using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.GeneralSetup.Web.Models.BankBranch
{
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
            // The default columns are added before the base class receives the view, so whatever
            // the base adds comes after them.
            BankBranchIndexModel.FillDefPredefinedSettingsView(parametersView);
            base.FillView(parametersView, calcFieldsConfig);
        }
    }
}
