/*
 * Closes the generic term payment, its validator and its NHibernate map over TermLoan. The
 * validator requires a positive amount, and the map takes its table name from the loan's table
 * name.
 */
using System.Linq.Expressions; 
using MiroLin.Tools; 
using BRADEREX.GeneralSetup.BL; 
using MiroLin.BL.Attributes; 
using MiroLin.BL.Localization; 
using NHibernate.Mapping.ByCode.Conformist; 
using NHibernate.Mapping.ByCode; 
using MiroLin.BL; 
using MiroLin.BL.Security; 
using RALRENEX.BL; 
using System.ComponentModel.DataAnnotations; 
using MiroLin.BL.Validation; 
using MiroLin.BL.Validation.CustomValidation.Core; 
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl; 
using MiroLin.Tech.BL; 
using RALRENEX.BL.Data.Transactions.Term.Investment; 

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("2886AEDA-8E2E-4ECE-ADCD-891DDEEC6CE5")]

	public class TermLoanPayment : TermTrnPayment<TermLoan>
	{

	}

	public class TermLoanPaymentNhibMap : TermTrnPaymentNhibMap<TermLoanPayment, TermLoan>
	{
		/// <summary>
		/// With TABLE_NAME TL, the base map builds the table TL_PRPPMT with the key column
		/// TL_PRPPMT_ID.
		/// </summary>
		public TermLoanPaymentNhibMap() : base(TermLoanNHibMap.TABLE_NAME)
		{ }
	}

	public class TermLoanPaymentValidator : TermTrnPaymentValidator<TermLoanPayment, TermLoan>
	{
		public TermLoanPaymentValidator() : base() { }
	}
}
