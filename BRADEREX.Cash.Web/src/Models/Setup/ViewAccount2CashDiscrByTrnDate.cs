/*
 * Builds predefined view 3 for Account2Cash. It adds account code, branch code and owner code
 * columns, then summed bank balance, cash balance and discrepancy by transaction date, so each row
 * sets both balances side by side.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Setup
{
    [ViewApplicability(Id = "3")]
	public class ViewAccount2CashDiscrByTrnDate : BasePredefinedView<Account2Cash, EntityViewParameters>
    {
        public ViewAccount2CashDiscrByTrnDate(string entityPathSuffix): base(entityPathSuffix)
        {
        }

        protected override string Code => SR.DiscrByTrnDate;

        protected override Type CalcFieldsConfigType => typeof(Account2CashCalcFieldConfig);
        
		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Code);
			// Branch is read through the overload that treats Master as an Account, while Code and
			// AccOwner are read from Master directly.
			parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code);
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.AccOwner.Code);

			// The as-cast yields null, not an exception, when the config is of another type.
			var calcConfig = calcFieldsConfig as Account2CashCalcFieldConfig;
			parametersView.AddCalcColumn(calcConfig, t => t.BankBalanceByTransactionDate, aggregateFunction: AggregateFunction.Sum);
			parametersView.AddCalcColumn(calcConfig, t => t.CashBalanceByTransactionDate, aggregateFunction: AggregateFunction.Sum);
			parametersView.AddCalcColumn(calcConfig, t => t.DiscrepancyForTransactionDate, aggregateFunction: AggregateFunction.Sum);
        }
    }
}
