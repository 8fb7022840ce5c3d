using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using Newtonsoft.Json;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using BRADEREX.Cash.BL;


namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	/// <summary>
	/// Processes entity in import/export data package
	/// </summary>
	public class TermLoanJSONImportExportProcessor : LongTermJSONImportExportProcessor<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty,
		TermLoanSetup, TermLoanPayment>
	{

	}
}
