/*
 * Builds one summary row per reconciliation account as of a report date. The constructor stores
 * the date and fills the report's caption parameters. GetMasterCollectionBase first fetches
 * current balances, theoretical balances and non-reconciled statement sums in bulk for all
 * accounts and their GL accounts. It then joins these results to each account by id and adds up
 * the figures of the account's GL accounts into that account's row.
 */
using AutoMapper;
using BRADEREX.GeneralSetup.BL;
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
    public class RcnRptByAccSummaryModelHelper : MiroLin.Tech.BL.Reporting.ReportModelHelper<Account2Rec, long, RecByAccountSummaryRptModel, RcnBsdReport, RcnBsdReportFileStore>
    {
        /// <summary>
        /// Cutoff date for every balance and statement query, read when the collection is built.
        /// The Title and ReportDate captions are formatted in the constructor, so changing this
        /// afterwards changes the figures but not those captions.
        /// </summary>
        public DateTime ReportDate { get; set; }
        public RcnRptByAccSummaryModelHelper(IReadOnlyCollection<Account2Rec> source, DateTime repDate) : base(source)
        {
            ReportDate = repDate;
            var ci = UserCultureLocalizationHelper.GetDateNumberCulture();
            // The date is formatted once with the user's short date pattern, and that same string
            // is used in the Title and in the ReportDate parameter.
            var repDateStr = repDate.ToString(ci.DateTimeFormat.ShortDatePattern, ci);
            // The template is formatted with the invariant culture because the date inside it has
            // already been formatted for the user's culture.
            Parameters.Add(new ReportParameter() { Name = "Title", Value = string.Format(Cult.Inv(), SR.RecByAccountSumReportTitle, repDateStr) });
            Parameters.Add(new ReportParameter() { Name = "Copyright", Value = SR.Report_Copyright });
            Parameters.Add(new ReportParameter() { Name = "Account", Value = SR.Report_Account });
            Parameters.Add(new ReportParameter() { Name = "Company", Value = SR.Report_Company });
            Parameters.Add(new ReportParameter() { Name = "Currency", Value = SR.Report_Currency });
            Parameters.Add(new ReportParameter() { Name = "BankCcy", Value = SR.Report_BankCurrency });
            Parameters.Add(new ReportParameter() { Name = "Description", Value = SR.Report_Description });
            Parameters.Add(new ReportParameter() { Name = "Debit", Value = SR.Report_Debit });
            Parameters.Add(new ReportParameter() { Name = "Credit", Value = SR.Report_Credit });
            Parameters.Add(new ReportParameter() { Name = "Bank", Value = SR.Report_Bank });
            Parameters.Add(new ReportParameter() { Name = "GL", Value = SR.Report_GL });
            Parameters.Add(new ReportParameter() { Name = "BankEntryTotal", Value = SR.Report_BankEntryTotal});
            Parameters.Add(new ReportParameter() { Name = "GLEntryTotal", Value = SR.Report_GLEntryTotal });
            Parameters.Add(new ReportParameter() { Name = "BankBalanceOn", Value = SR.Report_BankBalanceOn });
            Parameters.Add(new ReportParameter() { Name = "GLBalanceOn", Value = SR.Report_GLBalanceOn });
            Parameters.Add(new ReportParameter() { Name = "ReportDate", Value = repDateStr });
            Parameters.Add(new ReportParameter() { Name = "TheoreticalBankBalance", Value = SR.Report_TheoreticalBankBalance });
            Parameters.Add(new ReportParameter() { Name = "TheoreticalGlBalance", Value = SR.Report_TheoreticalGlBalance });
            Parameters.Add(new ReportParameter() { Name = "GLAccounts", Value = SR.Report_GLAccounts });
        }

        protected override IEnumerable<RecByAccountSummaryRptModel> GetMasterCollectionBase()
        {
            var res = new List<RecByAccountSummaryRptModel>();
            // The result dictionary must hold both the AccountBalances and the GlAccountBalances
            // entries, because the indexers below throw if either key is missing.
            var balancesResultDict = RcnReportsHelper.GetBalanceResults(MasterSource, ReportDate);
            var bankStatementsRepositoty = IocContainer.Get<IStatementRepository<BnkStatement, long>>();
            var glStatementsRepositoty = IocContainer.Get<IStatementRepository<GlStatement, long>>();
            var ids = MasterSource.Select(t => t.Id).ToArray();
            var bankBalancesRes = balancesResultDict[BalanceResultType.AccountBalances];
            var glBalancesRes = balancesResultDict[BalanceResultType.GlAccountBalances];
            var theorBalances = RcnReportsHelper.GetTheoreticalBalanceResults(MasterSource, ReportDate);
            // Distinct ids mean that a GL account linked to several bank accounts is queried only
            // once; its figures are still added to each of those accounts' rows.
            var glIds = MasterSource.SelectMany(t => t.GlAccounts).Select(t => t.Id).Distinct().ToArray();
            // Gives the debit and credit sums of statements that are not yet reconciled up to
            // ReportDate, keyed by account id; the indexer at the loop requires an entry for every
            // account.
            var bankBalances = bankStatementsRepositoty.GetNonRecStatementsSumByAcc(ids, ReportDate);
            var glBalances = glStatementsRepositoty.GetNonRecStatementsSumByAcc(glIds, ReportDate);
            foreach (var acc2Rec in MasterSource)
            {
                // First throws if an account has no result, so every account in MasterSource must
                // appear in both balance sets.
                var bnkBalRes = bankBalancesRes.First(t => t.AccId == acc2Rec.Id);
                var theorBalRes = theorBalances.First(t => t.AccId == acc2Rec.Id);
                var bankStmtSum = bankBalances[acc2Rec.Id];
                // The pooled builder is handed back by GetStringAndRelease in the initializer
                // below, which joins the GL numbers with commas, e.g. "4000, 4010".
                var glAccountsText = PooledStringBuilder.Get(512);
                foreach (var gl in acc2Rec.GlAccounts)
                {
                    if (glAccountsText.Length > 0)
                        glAccountsText.Append(", ");
                    glAccountsText.Append(gl.Master.GlNumber);
                }
                // GLAccount stays empty and GlBalAmount starts at zero because a summary row
                // covers all GL accounts, whose figures are added in the loop that follows.
                var item = new RecByAccountSummaryRptModel
                {
                    Company = acc2Rec.Master.AccOwner.Code,
                    CompanyDesc = acc2Rec.Master.AccOwner.Description,
                    Currency = acc2Rec.Master.Currency.Id,
                    Account = acc2Rec.Master.Code,
                    AccountDesc = acc2Rec.Master.Description,
                    AccountCcy = acc2Rec.Master.Currency.Id,
                    GLAccounts = PooledStringBuilder.GetStringAndRelease(glAccountsText),
                    GLAccount = string.Empty,
                    GlBalAmount = decimal.Zero,
                    BnkBalAmount = bnkBalRes.CurrentBalance,                                        
                    TheorGLBalAmount = theorBalRes.GLBalance,
                    TheorBnkBalAmount = theorBalRes.BankBalance,
                    DebitBnkTotalAmount = bankStmtSum.Debit,
                    CreditBnkTotalAmount = bankStmtSum.Credit,
                    DecimalsNumber = acc2Rec.Master.Currency.DecimalsNumber
                };
                // The GL figures are accumulated across the account's GL accounts, e.g. balances
                // 100 and -30 give a GlBalAmount of 70; each GL id must be present in
                // glBalancesRes and glBalances.
                foreach (var glAcc in acc2Rec.GlAccounts)
                {
                    var gl = glBalancesRes.First(t => t.AccId == glAcc.Id);
                    var glPair = glBalances[glAcc.Id];
                    item.GlBalAmount += gl.CurrentBalance;
                    item.DebitGlTotalAmount += glPair.Debit;
                    item.CreditGlTotalAmount += glPair.Credit;
                }
                res.Add(item);
            }
            return res;
        }

        /// <summary>
        /// No member mappings are added.
        /// </summary>
        protected override void MapMasterProperties(IMappingExpression<Account2Rec, RecByAccountSummaryRptModel> map)
        {

        }        
    }
}
