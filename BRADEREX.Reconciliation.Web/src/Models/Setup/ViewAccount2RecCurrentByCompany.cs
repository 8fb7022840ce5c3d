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
    /// Predefined view with Id "5", showing the current balance per account with a chart grouped by
    /// owning company.
    /// </summary>
    [ViewApplicability(Id = "5")]
    public class ViewAccount2RecCurrentByCompany : BasePredefinedView<Account2Rec, EntityViewParameters>
    {
        public ViewAccount2RecCurrentByCompany(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.CurrentByCompany; }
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

            parametersView.AddColumn<Account2Rec, long, Account, long>(baseEntity => baseEntity.Master,
                derivedEntity => derivedEntity.AccOwner.Code);
            // Subtotal rows keep the last balance and hide it, so balances are not added in the
            // grid.
            parametersView.AddCalcColumn(projConfig, t => t.CurrentBalance);

            // Shown below the grid and drawn from its rows (a calculated value, which the server-bound
            // chart does not read).
            // The chart sums CurrentBalance per AccOwner code. For example, two accounts of one
            // owner with balances of 40 and 60 give a bar of 100.
            parametersView.AddChart<Account2RecCalcFieldConfig, Account2Rec, long, Account, long>(SeriaType.Bar, projConfig, t => t.CurrentBalance, t => t.Master, t => t.AccOwner.Code, chartDisplayType: ChartDisplayType.All,
                seriesSummaryFunction: AggregateFunction.Sum, labelDisplayType: ChartLineType.Normal);
        }
    }


}
