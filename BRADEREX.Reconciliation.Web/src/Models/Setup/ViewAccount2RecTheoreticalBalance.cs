/*
 * Defines view "3" of Account2Rec, the theoretical-balance view, showing the master account code
 * and owner code with no branch. It then adds three calculated columns, all in a single currency:
 * the bank theoretical balance, the GL theoretical balance and the discrepancy between them. Each
 * column carries a short SR caption (BankTB, GLTB, TBDiscrepancy) in place of its field name.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using System;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
    [ViewApplicability(Id = "3")]
    public class ViewAccount2RecTheoreticalBalance : BasePredefinedView<Account2Rec, EntityViewParameters>
    {
        public ViewAccount2RecTheoreticalBalance(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.TheoreticalBalance; }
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

            // The cast yields null if calcFieldsConfig is not an Account2RecCalcFieldConfig, which
            // is the type CalcFieldsConfigType declares.
            var projConfig = calcFieldsConfig as Account2RecCalcFieldConfig;

            //#> Columns

            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.AccOwner.Code);

            //#> CalcColumns

            parametersView.AddCalcColumn(projConfig, t => t.TheoreticalBalanceInSingleCurrency, caption: SR.BankTB);
            parametersView.AddCalcColumn(projConfig, t => t.GLTheoreticalBalanceInSingleCurrency, caption: SR.GLTB);
            // The discrepancy column is placed last so it sits beside the two balances it
            // compares.
            parametersView.AddCalcColumn(projConfig, t => t.TheoreticalBalanceDiscrepancyInSingleCurrency, caption: SR.TBDiscrepancy);
        }
    }


}
