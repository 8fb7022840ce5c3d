/*
 * Maps the term loan entity through the generic term transaction NHibernate map. It also holds the
 * table name that the loan's fee, penalty, tax, payment and setup maps reuse.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist; 
using MiroLin.BL; 
using MiroLin.BL.EntityConfiguration; 
using MiroLin.BL.EntityConfiguration.Attributes; 
using MiroLin.BL.EntityUsage; 
using MiroLin.BL.Localization; 
using MiroLin.BL.Security; 
using MiroLin.BL.Validation; 
using MiroLin.Tools; 
using RALRENEX.BL.Data; 
using RALRENEX.BL.Modularity; 
using NHibernate.Mapping;
using NHibernate.Dialect;
using NHibernate.Mapping.ByCode;
using Newtonsoft.Json;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	#region mapping

	public class TermLoanNHibMap : TermTransactionNHibMap<TermLoan,TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup,
		TermLoanPayment>
	{
		/// <summary>
		/// TL is the stem the related maps build on; for example, the setup map appends _PRP and
		/// the payment map appends _PRPPMT, giving TL_PRP and TL_PRPPMT.
		/// </summary>
		public const string TABLE_NAME = "TL";
		public const string TABLE_PREFIX = TABLE_NAME + "_";

		public TermLoanNHibMap() : base(TABLE_NAME)
		{
		}
	}

	#endregion
}
