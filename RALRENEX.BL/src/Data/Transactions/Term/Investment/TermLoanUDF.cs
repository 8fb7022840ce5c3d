/*
 * Declares user-defined fields of term loans, keyed by long, with their NHibernate map and
 * validator, all inherited from the generic EntityUDF bases without changes.
 */
using BRADEREX.Cash.BL;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.Tech.BL;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Localization;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("1CBC6241-DD34-4E13-878B-12820F190DA3")]
	
	public class TermLoanUDF : EntityUDF<TermLoan, long>
	{

	}

	public class TermLoanUDFNhibMap : EntityUDFNhibMap<TermLoanUDF, TermLoan, long>
	{
	}

	public class TermLoanUDFValidator :
		EntityUDFValidator<TermLoanUDF, TermLoan, long>
	{
	}

}
