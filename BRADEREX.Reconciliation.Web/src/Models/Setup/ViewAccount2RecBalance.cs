/*
 * Defines predefined view "2" of Account2Rec, keyed by the localized SR.Balance code. The view
 * lists the master account code, branch code and owner code, followed by the balance and
 * theoretical balance as string calculated columns. CalcFieldsConfigType names the configuration
 * type, and FillView reads it back from calcFieldsConfig.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using System;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{

    [ViewApplicability(Id = "2")]
    public class ViewAccount2RecBalance : BasePredefinedView<Account2Rec, EntityViewParameters>
    {
        public ViewAccount2RecBalance(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.Balance; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(Account2RecCalcFieldConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // The as cast gives null unless the base passes an instance of the type named by
            // CalcFieldsConfigType.
            var projConfig = calcFieldsConfig as Account2RecCalcFieldConfig;

            //#> Columns

            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.Branch.Code);
            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.AccOwner.Code);

            //#> CalcColumns

            parametersView.AddCalcColumn(projConfig, t => t.BalanceStr);
            
            // The calculated columns follow the plain columns in the order they are added.
            parametersView.AddCalcColumn(projConfig, t => t.TheoreticalBalanceStr);
        }
    }


}
