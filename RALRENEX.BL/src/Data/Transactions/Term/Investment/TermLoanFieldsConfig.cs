/*
 * Binds the generic term transaction calculated-fields configuration to the term loan types, so
 * term loan views get the InterestRate column and the amount cell styling from TermTrnFieldsConfig
 * with nothing added.
 */
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using System.Linq.Expressions;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	public class TermLoanFieldsConfig : TermTrnFieldsConfig<TermLoan, TermLoanSchedule, TermLoanTax,
		TermLoanFee, TermLoanPenalty, TermLoanSetup, TermLoanPayment>
	{

	}
}
