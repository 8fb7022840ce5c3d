/*
 * Builds predefined view 4, the value-date counterpart of view 3. It has the same three code
 * columns, then summed bank balance, cash balance and discrepancy by value date, plus the bank
 * balance in a single currency.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Setup
{
    [ViewApplicability(Id = "4")]
    public class ViewAccount2CashDiscrByValDate : BasePredefinedView<Account2Cash, EntityViewParameters>
    {
        public ViewAccount2CashDiscrByValDate(string entityPathSuffix): base(entityPathSuffix)
        {
        }

        protected override string Code => SR.DiscrByValDate;

        protected override Type CalcFieldsConfigType => typeof(Account2CashCalcFieldConfig);
        
		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Code);
			// The four-type-argument overload reads Branch by treating Master as an Account.
			parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code);
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.AccOwner.Code);

			var calcConfig = calcFieldsConfig as Account2CashCalcFieldConfig;
			parametersView.AddCalcColumn(calcConfig, t => t.BankBalanceByValueDate, aggregateFunction: AggregateFunction.Sum);
			parametersView.AddCalcColumn(calcConfig, t => t.CashBalanceByValueDate, aggregateFunction: AggregateFunction.Sum);
			parametersView.AddCalcColumn(calcConfig, t => t.DiscrepancyForValueDate, aggregateFunction: AggregateFunction.Sum);
			// Adds a fourth summed column, the bank balance by value date in a single currency,
			// which the transaction-date view does not have.
			parametersView.AddCalcColumn(calcConfig, t => t.BankBalanceByValueDateInSingleCurrency, aggregateFunction: AggregateFunction.Sum);
        }
    }
}
