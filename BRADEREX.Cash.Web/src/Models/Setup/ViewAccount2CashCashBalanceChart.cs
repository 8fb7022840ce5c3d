/*
 * Defines two predefined Account2Cash views that sum the single-currency cash balance by value
 * date, one grouped by account owner and one by bank. Each adds a grouping column reached through
 * Master as Account, then a summed calculated column, then a bar chart keyed on the same path. The
 * by-bank view also presets the balance date and currency parameters before adding its columns.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Setup
{
    [ViewApplicability(Id = "5")]
    public class ViewAccount2CashCashBalanceChartByCompany : BasePredefinedView<Account2Cash, EntityViewParameters>
    {
        public ViewAccount2CashCashBalanceChartByCompany(string entityPathSuffix): base(entityPathSuffix)
        {
        }

        protected override string Code => SR.CashBalanceChartByCompany;

        protected override Type CalcFieldsConfigType => typeof(Account2CashCalcFieldConfig);
        
		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			// The as-cast gives null rather than throwing when the config is not the
			// Account2CashCalcFieldConfig type that CalcFieldsConfigType declares.
			var calcConfig = calcFieldsConfig as Account2CashCalcFieldConfig;
			
			// Grouping goes through Master as Account to AccOwner, and the chart below groups on
			// the same key so grid and bars agree; it is drawn from the grid's rows (All), since the
			// server-bound chart reads no calculated value.
			parametersView.AddColumn<Account2Cash, long, Account, long>(m => m.Master, s => s.AccOwner.Code);
			parametersView.AddCalcColumn(calcConfig, t => t.CashBalanceByValueDateInSingleCurrency, aggregateFunction: AggregateFunction.Sum);
			parametersView.AddChart<Account2CashCalcFieldConfig, Account2Cash, long, Account, long>(SeriaType.Bar, calcConfig, t => t.CashBalanceByValueDateInSingleCurrency, baseEnt => baseEnt.Master, derivedEnt => derivedEnt.AccOwner.Code, ChartDisplayType.All, AggregateFunction.Sum);
		}
    }

    [ViewApplicability(Id = "6")]
	public class ViewAccount2CashCashBalanceChartByBank : BasePredefinedView<Account2Cash, EntityViewParameters>
    {
        public ViewAccount2CashCashBalanceChartByBank(string entityPathSuffix): base(entityPathSuffix)
        {
        }

        protected override string Code => SR.CashBalanceChartByBank;

        protected override Type CalcFieldsConfigType => typeof(Account2CashCalcFieldConfig);
        
		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			var calcConfig = calcFieldsConfig as Account2CashCalcFieldConfig;

			var balanceDate = SlidingDateCalculator.CurrentDate();
			// These keys match the data_bind names configured for the parameters view model. The
			// date goes in as the formula of the current sliding date, and the currency is fixed
			// to EUR.
			parametersView.EntitySpecificParameters.Add("BalanceDate", balanceDate.ToFormula());
			parametersView.EntitySpecificParameters.Add("Currency", "EUR");

			parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Bank.Code);
			// Unlike the by-company view, this passes SR.CashBalance as an extra argument to the
			// calculated column.
			parametersView.AddCalcColumn(calcConfig, t => t.CashBalanceByValueDateInSingleCurrency, SR.CashBalance, aggregateFunction: AggregateFunction.Sum);
			// The chart's key path must stay the same as the bank column above, or the bars and
			// the grid rows would group differently.
			parametersView.AddChart<Account2CashCalcFieldConfig, Account2Cash, long, Account, long>(SeriaType.Bar, calcConfig, t => t.CashBalanceByValueDateInSingleCurrency, baseEnt => baseEnt.Master, derivedEnt => derivedEnt.Branch.Bank.Code, ChartDisplayType.All, AggregateFunction.Sum);
		}
    }
}
