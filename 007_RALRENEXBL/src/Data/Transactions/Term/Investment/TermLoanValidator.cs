using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.BusinessRules;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using System.Linq.Expressions;
using RALRENEX.BL.Counterparties;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data;
using MiroLin.BL.Setup.Session;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	/// <summary>
	/// All term loan rules come from the shared term transaction validator. Nothing is added or
	/// changed for loans.
	/// </summary>
	public class TermLoanValidator : TermTransactionValidator<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee,
		TermLoanPenalty, TermLoanSetup, TermLoanPayment>
	{
	}
}
