/*
 * Declares the term loan penalty with its NHibernate map and validator, all taken from the generic
 * penalty bases closed over TermLoan.
 */
using System.Linq.Expressions; 
using MiroLin.BL; 
using System.ComponentModel.DataAnnotations; 
using MiroLin.BL.Localization; 
using MiroLin.BL.Attributes; 
using MiroLin.BL.Security; 
using MiroLin.Tools; 
using RALRENEX.BL.Modularity; 
using BRADEREX.GeneralSetup.BL; 
using MiroLin.BL.Validation; 
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("20D4E09F-8DD6-45BF-9AF4-9C08F3B35B52")]
	[DisplayResource(typeof(SR))]
	public class TermLoanPenalty : PenaltyBase<TermLoan>
	{
	}

	public class TermLoanPenaltyNhibMap : PenaltyBaseNhibMap<TermLoanPenalty, TermLoan>
	{
		/// <summary>
		/// Like the fee and tax maps, the penalty map is handed the loan's TABLE_NAME.
		/// </summary>
		public TermLoanPenaltyNhibMap() : base(TermLoanNHibMap.TABLE_NAME)
		{ }
	}

	public class TermLoanPenaltyValidator : PenaltyBaseValidator<TermLoanPenalty, TermLoan>
	{
	}
}
