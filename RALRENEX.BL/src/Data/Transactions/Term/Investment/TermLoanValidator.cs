/*
 * Validates term loans with the generic term transaction rules, closed over the term loan
 * schedule, tax, fee, penalty, setup and payment types, adding no rules of its own.
 */
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using System.Linq.Expressions;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	public class TermLoanValidator : TermTransactionValidator<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee,
		TermLoanPenalty, TermLoanSetup, TermLoanPayment>
	{
	}
}
