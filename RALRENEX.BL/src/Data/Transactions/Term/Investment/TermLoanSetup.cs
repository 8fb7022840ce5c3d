/*
 * Declares the setup part of a term loan, whose payments are TermLoanPayment records. It comes
 * with a validator, an NHibernate map and an entity tree comparer, all from the long-term setup
 * bases.
 */
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using MiroLin.Tools; 
using BRADEREX.GeneralSetup.BL; 
using MiroLin.BL.Attributes; 
using MiroLin.BL.Localization; 
using NHibernate.Mapping.ByCode.Conformist; 
using MiroLin.BL; 
using MiroLin.BL.Security; 
using RALRENEX.BL; 
using MiroLin.BL.Validation; 
using MiroLin.BL.Validation.CustomValidation.Core; 
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl; 
using MiroLin.Tech.BL; 
using NHibernate; 
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("92B70320-7491-43E7-B449-959BFFFA8B43")]
	[DisplayResource(typeof(SR))]
	public class TermLoanSetup : LongTermTransactionSetup<TermLoan, TermLoanPayment>
	{
	}

	public class TermLoanSetupValidator : LongTermTransactionSetupValidator<TermLoanSetup, TermLoan, TermLoanPayment>
	{
		public TermLoanSetupValidator()
			: base()
		{

		}
	}

	public class TermLoanSetupNhibMap : LongTermTransactionSetupNHibMap<TermLoanSetup, TermLoan, TermLoanPayment>
	{
		/// <summary>
		/// The setup table is the loan table name plus _PRP, giving TL_PRP. The payment map uses
		/// the same TL stem with _PRPPMT, so both names change together if TABLE_NAME changes.
		/// </summary>
		public TermLoanSetupNhibMap() : base(TermLoanNHibMap.TABLE_NAME + "_PRP")
		{ }
	}

	public class TermLoanSetupTreeComparer : LongTermTransactionSetupTreeComparer<TermLoanSetup, TermLoan, TermLoanPayment>
	{
	}
}
