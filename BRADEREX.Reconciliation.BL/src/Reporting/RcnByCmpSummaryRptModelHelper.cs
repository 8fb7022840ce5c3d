/*
 * Builds the data of a summary report that groups reconciliation accounts by company and currency.
 * The constructor stores the report date and fills the report parameters with localized captions
 * and the formatted date. GetMasterCollectionBase fetches, in batch calls keyed by the source
 * account ids and their linked GL account ids, the balances, theoretical balances and sums of
 * unreconciled statements as of ReportDate. It then walks the accounts in company-code order and
 * adds each account's figures into one row per company and currency.
 */
using AutoMapper;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Reconciliation.BL.Reporting
{
	/// <summary>
	/// Used as a helper for generating the RcnByCmpSummaryRpt.
	/// </summary>
	public class RcnByCmpSummaryRptModelHelper : ReportModelHelper<Account2Rec, long, RecByCompanyRptModel, RcnBsdReport, RcnBsdReportFileStore>
	{
		/// <summary>
		/// Returns the report date.
		/// </summary>
		public DateTime ReportDate { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">Represents the main datasource of the report.</param>
		public RcnByCmpSummaryRptModelHelper(IReadOnlyCollection<Account2Rec> source, DateTime repDate)
			: base(source)
		{
			// ReportDate must be set here because GetMasterCollectionBase reads it for every
			// balance and statement query.
			ReportDate = repDate;
			var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
			// The date is formatted once with the user's short date pattern and reused in the
			// title and the ReportDate parameter, so both show the same text.
			var dateDateFrmt = repDate.ToString(culture.DateTimeFormat.ShortDatePattern, culture);

			// The formatted date fills the placeholder of the localized title; the parameters
			// after it hold only captions.
			Parameters.Add(new ReportParameter { Name = "Title", Value = string.Format(Cult.Inv(), SR.RecByAccountSumReportTitle, dateDateFrmt) });
			Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
			Parameters.Add(new ReportParameter { Name = "Company", Value = SR.Report_Company });
			Parameters.Add(new ReportParameter { Name = "Description", Value = SR.Report_Description });
			Parameters.Add(new ReportParameter { Name = "Debit", Value = SR.Report_Debit });
			Parameters.Add(new ReportParameter { Name = "Credit", Value = SR.Report_Credit });
			Parameters.Add(new ReportParameter { Name = "TheoreticalBankBalance", Value = SR.Report_TheoreticalBankBalance });
			Parameters.Add(new ReportParameter { Name = "TheoreticalGlBalance", Value = SR.Report_TheoreticalGlBalance });
			Parameters.Add(new ReportParameter { Name = "ReportDate", Value = dateDateFrmt });
			Parameters.Add(new ReportParameter { Name = "Currency", Value = SR.Report_Currency });
			Parameters.Add(new ReportParameter { Name = "BankBalanceOn", Value = SR.Report_BankBalanceOn });
			Parameters.Add(new ReportParameter { Name = "GLBalanceOn", Value = SR.Report_GLBalanceOn });
			Parameters.Add(new ReportParameter { Name = "BankEntryTotal", Value = SR.Report_BankEntryTotal });
			Parameters.Add(new ReportParameter { Name = "GLEntryTotal", Value = SR.Report_GLEntryTotal });
		}

		protected override IEnumerable<RecByCompanyRptModel> GetMasterCollectionBase()
		{
			// Rows are keyed by company code joined to currency id, so "ABC" with "EUR" gives the
			// key "ABCEUR".
			var mapper = new Dictionary<string, RecByCompanyRptModel>(); ;

			var repBal = IocContainer.Get<IAccountBalanceRepository>();
			var repBalGl = IocContainer.Get<IAccountBalanceGlRepository>();
			var repBnkStatemnt = IocContainer.Get<IStatementRepository<BnkStatement, long>>();
			var repGlStatemnt = IocContainer.Get<IStatementRepository<GlStatement, long>>();
			// All balances and sums are loaded in bulk for these ids before the loop, which then
			// only looks them up in memory.
			long[] accIds = MasterSource.Select(t => t.Id).ToArray();
			var accBal = repBal.GetBalancesByDate(accIds, ReportDate, true, true);
			var accTheorBal = repBal.GetTheoreticalBalancesForDate(accIds, ReportDate, false, true);
			long[] accGlIds = MasterSource.SelectMany(t => t.GlAccounts).Select(t => t.Id).Distinct().ToArray();
			// The GL balance query is skipped when no account has linked GL accounts, and an empty
			// array is used in its place.
			var accGlBal = (!accGlIds.IsNullOrEmpty()) ? repBalGl.GetBalancesByDate(accGlIds, ReportDate, true, true) : Array.Empty<BalanceResult>();
			var statemntBnkSumAcc = repBnkStatemnt.GetNonRecStatementsSumByAcc(accIds, ReportDate);
			var statemntGlSumAcc = repGlStatemnt.GetNonRecStatementsSumByAcc(accGlIds, ReportDate);

			// Ordering by company code fixes the order in which rows are first added to the
			// dictionary.
			foreach (var acc2Rec in MasterSource.OrderBy(a => a.Master.AccOwner.Code))
			{
				// First throws if the repository returned no balance for an account, so each
				// source account needs an entry in both balance results.
				var bal = accBal.First(t => t.AccId == acc2Rec.Id);
				var theorBal = accTheorBal.First(t => t.AccId == acc2Rec.Id);
				var statBnk = statemntBnkSumAcc[acc2Rec.Id];

				// The first account seen for a company and currency creates its row with all
				// totals at zero, so later accounts only add to it.
				if (!mapper.ContainsKey(acc2Rec.Master.AccOwner.Code + acc2Rec.Master.Currency.Id))
				{
					var item = new RecByCompanyRptModel
					{
						Company = acc2Rec.Master.AccOwner.Code,
						CompanyDesc = acc2Rec.Master.AccOwner.Description,
						Currency = acc2Rec.Master.Currency.Id,
						BnkBalAmount = 0,
						GlBalAmount = 0,
						TheorBnkBalAmount = 0,
						TheorGLBalAmount = 0,
						DebitBnkTotalAmount = 0,
						DebitGlTotalAmount = 0,
						CreditGlTotalAmount = 0,
						CreditBnkTotalAmount = 0,
						DecimalsNumber = acc2Rec.Master.Currency.DecimalsNumber
					};
					mapper.Add(acc2Rec.Master.AccOwner.Code + acc2Rec.Master.Currency.Id, item);
				}
				var grpItem = mapper[acc2Rec.Master.AccOwner.Code + acc2Rec.Master.Currency.Id];

				// Balances are added with their sign reversed, so a CurrentBalance of -1500 adds
				// 1500 to the row.
				grpItem.BnkBalAmount += bal.CurrentBalance * -1;
				grpItem.TheorBnkBalAmount += theorBal.BankBalance * -1;
				grpItem.TheorGLBalAmount += theorBal.GLBalance * -1;
				grpItem.DebitBnkTotalAmount += statBnk.Debit;
				grpItem.CreditBnkTotalAmount += statBnk.Credit;

				// Balances and statement sums of each linked GL account are added to the row of
				// the bank account they belong to.
				foreach (var glAcc in acc2Rec.GlAccounts)
				{
					var balGl = accGlBal.First(t => t.AccId == glAcc.Id);
					var statGl = statemntGlSumAcc[glAcc.Id];

					grpItem.GlBalAmount += balGl.CurrentBalance * -1;
					grpItem.DebitGlTotalAmount += statGl.Debit;
					grpItem.CreditGlTotalAmount += statGl.Credit;
				}
			}

			// Returns one model per company and currency pair.
			return mapper.Values.ToList();
		}

		/// <summary>
		/// No extra property mappings are configured, because the rows are filled by hand above.
		/// </summary>
		protected override void MapMasterProperties(IMappingExpression<Account2Rec, RecByCompanyRptModel> map)
		{
		}
	}
}
