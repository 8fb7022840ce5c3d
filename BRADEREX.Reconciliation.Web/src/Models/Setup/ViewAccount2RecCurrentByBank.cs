using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.CalcFields;
using System;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{

    /// <summary>
    /// Predefined view with Id "4", showing the current balance per account with a chart grouped by
    /// bank.
    /// </summary>
    [ViewApplicability(Id = "4")]
    public class ViewAccount2RecCurrentByBank : BasePredefinedView<Account2Rec, EntityViewParameters>
    {
        public ViewAccount2RecCurrentByBank(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.CurrentByBank; }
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

            // The cast yields null if the config is not an Account2RecCalcFieldConfig.
            var projConfig = calcFieldsConfig as Account2RecCalcFieldConfig;

            //#> Columns

            parametersView.AddColumn<Account2Rec, long, Account, long>(baseEntity => baseEntity.Master, derivedEntity => derivedEntity.Branch.Bank.Code);
            parametersView.AddCalcColumn(projConfig, t => t.CurrentBalance);
            
            // Shown below the grid and drawn from its rows (a calculated value, which the server-bound
            // chart does not read).
            // Bars sum CurrentBalance per bank code. For example, accounts at one bank
            // with balances of 100 and 250 give a bar of 350.
            parametersView.AddChart<Account2RecCalcFieldConfig, Account2Rec, long, Account, long>(SeriaType.Bar, projConfig, t => t.CurrentBalance, t => t.Master, t => t.Branch.Bank.Code, chartDisplayType: ChartDisplayType.All,
                seriesSummaryFunction: AggregateFunction.Sum, labelDisplayType: ChartLineType.Normal);
        }
    }


}
