/*
 * Declares the term loan fee as a flat fee owned by TermLoan, with its NHibernate map, validator
 * and entity tree comparer all taken unchanged from the generic fee bases.
 */
using System.Linq.Expressions;
using MiroLin.BL; 
using System.ComponentModel.DataAnnotations; 
using MiroLin.BL.Localization; 
using MiroLin.BL.Attributes; 
using MiroLin.BL.Security; 
using MiroLin.Tools; 
using RALRENEX.BL.Modularity; 
using BRADEREX.Cash.BL; 
using MiroLin.BL.Validation; 
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("CCFFF988-2B0B-4A4F-B9E1-02FEA0A0E557")]
	[DisplayResource(typeof(SR))]
	public class TermLoanFee : FlatFeeBase<TermLoan>
	{
	}

	public class TermLoanFeeNhibMap : FeeBaseNhibMap<TermLoanFee, TermLoan>
	{
		/// <summary>
		/// The map is given TermLoanNHibMap.TABLE_NAME rather than a literal, so renaming the loan
		/// table there also reaches the fee map.
		/// </summary>
		public TermLoanFeeNhibMap() : base(TermLoanNHibMap.TABLE_NAME)
		{ }
	}

	public class TermLoanFeeValidator : FeeBaseValidator<TermLoanFee, TermLoan>
	{
	}

	public class TermLoanFeeTreeComparer : FlatFeeBaseTreeComparer<TermLoanFee, TermLoan>
	{
	}
}
