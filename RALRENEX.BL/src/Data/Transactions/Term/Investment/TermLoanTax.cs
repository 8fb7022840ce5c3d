/*
 * Declares the term loan tax with its NHibernate map and validator. The entity and map come from
 * the tax bases, while validation uses the term transaction tax validator.
 */
using System.Linq.Expressions;
using MiroLin.BL; 
using System.ComponentModel.DataAnnotations; 
using MiroLin.BL.Localization; 
using MiroLin.Tech.BL; 
using MiroLin.BL.Attributes; 
using MiroLin.BL.Security; 
using MiroLin.Tools; 
using RALRENEX.BL.Modularity; 
using BRADEREX.Cash.BL; 
using MiroLin.BL.Validation; 
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("BF244601-0BFC-4977-A7E7-A31229E7B6EF")]
	[DisplayResource(typeof(SR))]
	public class TermLoanTax : TaxBase<TermLoan>
	{
	}

	public class TermLoanTaxNhibMap : TaxBaseNhibMap<TermLoanTax, TermLoan>
	{
		/// <summary>
		/// The tax map is given the loan's TABLE_NAME, TL, like the fee and penalty maps.
		/// </summary>
		public TermLoanTaxNhibMap() : base(TermLoanNHibMap.TABLE_NAME)
		{ }
	}

	public class TermLoanTaxValidator : TermTrnTaxValidator<TermLoanTax, TermLoan>
	{
	}
}
