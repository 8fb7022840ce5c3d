/*
 * Lists the fields used when term loans are exported or imported, on top of the common term
 * transaction set.
 */
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	public class TermLoanExportImportFields : TermTransactionExportImportFields<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty,
		TermLoanSetup, TermLoanPayment>
	{
		public TermLoanExportImportFields()
		{
			// The setup payments collection, its currency and the currency Id are each named as a
			// separate path, and ImpExpPropExcuded.Both is passed for all three.
			Include(e => e.Setup.Payments, ImpExpPropExcuded.Both);
			Include(new PropertyPathInfo(typeof(TermLoan),"Setup.Payments.Ccy"), ImpExpPropExcuded.Both);
			Include(new PropertyPathInfo(typeof(TermLoan),"Setup.Payments.Ccy.Id"), ImpExpPropExcuded.Both);
		}
	}
}
