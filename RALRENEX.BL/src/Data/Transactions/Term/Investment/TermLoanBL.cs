/*
 * Business logic for term loans built on LongTermTrnBL. It passes the lazily resolved cash flow,
 * account-to-cash and transaction enumerator services to the base and overrides two hooks.
 */
using System;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using RALRENEX.BL.Modularity;
using System.Linq.Expressions;
using MiroLin.BL.Validation;
using RALRENEX.BL.Data;
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	public class TermLoanBL : 
		LongTermTrnBL<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup,
		TermLoanPayment>
	{
		public TermLoanBL(
			Lazy<IRepository<CashFlow, Int64>> cashFlowRepo,
			Lazy<IRepository<Account2Cash, Int64>> acc2CashRepo,
			Lazy<IEntityEnumeratorBL> trnEnumBL)
			: base(cashFlowRepo, acc2CashRepo, trnEnumBL)
		{

		}

		/// <summary>
		/// Always false, so a term loan is handled as a non-financing transaction.
		/// </summary>
		public override bool IsFinancing()
		{
			return false;
		}

		/// <summary>
		/// Cash flows produced for a term loan carry the TermLoan statement origin.
		/// </summary>
		protected override IOriginInstance GetCashFlowOrigin()
		{
			return StatementOriginDI.TermLoan;
		}
	}
}
