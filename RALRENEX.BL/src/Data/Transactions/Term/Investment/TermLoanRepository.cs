/*
 * Repository for term loans built on the long-term transaction repository. It only forwards the
 * interest rate repository and the term loan transaction logic to the base.
 */
using System; 
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL; 
using MiroLin.BL.Validation; 
using MiroLin.BL.Validation.CustomValidation.Core; 
using MiroLin.Tools; 
using RALRENEX.BL.Modularity; 
using System.Linq.Expressions; 
using Newtonsoft.Json; 
using MiroLin.Tech.BL; 
using System.Collections.Concurrent; 
using MiroLin.Tech.BL.ExportImport; 
using RALRENEX.BL.Data; 
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	public class TermLoanRepository : LongTermTransactionRepository<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup,
		TermLoanPayment>
	{
		/// <summary>
		/// Both dependencies are Lazy, so neither is created until its Value is first read.
		/// </summary>
		public TermLoanRepository
			(
			Lazy<IInterestRateRepository> interestRateRepo,
			Lazy<IDITransactionBaseBL<TermLoan, TermLoanSchedule>> dITrnBL)
			: base(interestRateRepo, dITrnBL)
		{ 

		}
	}
}
