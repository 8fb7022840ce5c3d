/*
 * Builds balance verification rows at a report date, one row for each pair of a reconciliation
 * account and one of its GL accounts. Each row shows the bank and GL balances, plus the same
 * values converted into the currency of the account owner's country. Bank-side and theoretical
 * figures are filled only on the first GL row of each account and are zero on the others, so a sum
 * over an account's rows counts them once. GetRate supplies the conversion factors and falls back
 * to 1 when no rate can be determined.
 */
using AutoMapper;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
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
    public class RcnVerifyBalRptModelHelper : MiroLin.Tech.BL.Reporting.ReportModelHelper<Account2Rec, long, RcnVerifyBalRptModel, RcnBsdReport, RcnBsdReportFileStore>
    {
        /// <summary>
        /// Cutoff date for the balance queries and for the rate lookup in GetRate. The title is
        /// formatted from it only once, in the constructor.
        /// </summary>
        public DateTime ReportDate { get; set; }
        public RcnVerifyBalRptModelHelper(IReadOnlyCollection<Account2Rec> source, DateTime repDate) : base(source)
        {
            ReportDate = repDate;
            var ci = UserCultureLocalizationHelper.GetDateNumberCulture();
            var repDateStr = repDate.ToString(ci.DateTimeFormat.ShortDatePattern, ci);
            Parameters.Add(new ReportParameter() { Name = "Title", Value = string.Format(Cult.Inv(), SR.Report_VerifyBalanceTitle, repDateStr) });
            Parameters.Add(new ReportParameter() { Name = "Copyright", Value = SR.Report_Copyright });
            Parameters.Add(new ReportParameter() { Name = "Company", Value = SR.Report_Company });
            Parameters.Add(new ReportParameter() { Name = "Currency", Value = SR.Report_Currency });
            Parameters.Add(new ReportParameter() { Name = "Account", Value = SR.Report_Account });
            Parameters.Add(new ReportParameter() { Name = "GLAccount", Value = SR.Report_GLAccount });
            Parameters.Add(new ReportParameter() { Name = "BankCcy", Value = SR.Report_BankCcy });
            Parameters.Add(new ReportParameter() { Name = "GLCcy", Value = SR.Report_GLCcy });
            Parameters.Add(new ReportParameter() { Name = "BankBalance", Value = SR.Report_BnkBalance });
            Parameters.Add(new ReportParameter() { Name = "BankBalInGLCcy", Value = SR.Report_BnkBalanceInGLCcy });
            Parameters.Add(new ReportParameter() { Name = "GLBalance", Value = SR.Report_GLBalance });
            Parameters.Add(new ReportParameter() { Name = "TheorBankBalance", Value = SR.Report_TheoreticalBankBalance });
            Parameters.Add(new ReportParameter() { Name = "TheorGlBalance", Value = SR.Report_TheoreticalGlBalance });
            Parameters.Add(new ReportParameter() { Name = "Total", Value = SR.Report_Total });
        }

        protected override IEnumerable<RcnVerifyBalRptModel> GetMasterCollectionBase()
        {
            // The cast exposes GetBalancesByDate and GetTheoreticalBalancesForDate for bank
            // accounts; it throws InvalidCastException if the registered repository does not
            // implement that interface.
            var bankAccBalanceRep = (IAccountBalanceBaseRepositoryRec<AccountBalance, Account2Rec, BnkStatement, long, BalTypeRec>)IocContainer.Get<IAccountBalanceRepository>();
            var glAccBalanceRep = IocContainer.Get<IAccountBalanceGlRepository>();
            var res = new List<RcnVerifyBalRptModel>();
            var bankBalancesRes = bankAccBalanceRep.GetBalancesByDate(MasterSource.Select(t => t.Id), ReportDate, true, true);
            var glIds = MasterSource.SelectMany(t => t.GlAccounts).Select(t => t.Id).Distinct().ToArray();
            // When no account has GL accounts, the repository is not called and an empty array is
            // used instead; the inner loop then produces no rows.
            var glBalancesRes = glIds.IsNullOrEmpty() ? Array.Empty<BalanceResult>() : glAccBalanceRep.GetBalancesByDate(glIds, ReportDate, true, true);
            var theorBalances = bankAccBalanceRep.GetTheoreticalBalancesForDate(MasterSource.Select(t => t.Id), ReportDate, false, true);
            // An account without GL accounts yields no row, so its bank balance does not appear in
            // the report.
            foreach (var acc2Rec in MasterSource)
            {
                var bnkBalRes = bankBalancesRes.First(t => t.AccId == acc2Rec.Id);
                var theorBalanceRes = theorBalances.First(t => t.AccId == acc2Rec.Id);
                // For an account with GL accounts A and B and a bank balance of 500, row A carries
                // 500 and row B carries 0, while each row shows its own GL balance.
                var firstGl = true;
                foreach (var glAcc in acc2Rec.GlAccounts)
                {
                    // First throws unless every GL id linked to the account has a balance result.
                    var glBalRes = glBalancesRes.First(t => t.AccId == glAcc.Id);
                    // Converted amounts are the raw balance times GetRate into the owner country's
                    // currency. TheorGLBalanceConverted uses the currency of the GL account on the
                    // first row.
                    var item = new RcnVerifyBalRptModel
                    {
                         Is2OrMoreGls = acc2Rec.GlAccounts.Count > 1,
                         Company = acc2Rec.Master.AccOwner.Code,
                         Account = acc2Rec.Master.Code,
                         AccountCcy = acc2Rec.Master.Currency.Id,
                         CompanyDesc = acc2Rec.Master.AccOwner.Description,
                         GLAccount = glAcc.Master.GlNumber,
                         GLAccountCcy = glAcc.Master.Currency.Id,
                         Currency = acc2Rec.Master.AccOwner.Country.Currency.Id,
                         BankBalance = firstGl?bnkBalRes.CurrentBalance: decimal.Zero,
                         GLBalance = glBalRes.CurrentBalance,
                         TheorBnkBalance = firstGl?theorBalanceRes.BankBalance:decimal.Zero,
                         TheorGLBalance = firstGl ? theorBalanceRes.GLBalance:decimal.Zero,
                         BnkBalanceConverted = firstGl? bnkBalRes.CurrentBalance * GetRate(acc2Rec.Master.Currency, acc2Rec.Master.AccOwner.Country.Currency) : decimal.Zero,
                         GLBalanceConverted = glBalRes.CurrentBalance * GetRate(glAcc.Master.Currency, acc2Rec.Master.AccOwner.Country.Currency),
                         TheorBnkBalanceConverted = firstGl ? theorBalanceRes.BankBalance * GetRate(acc2Rec.Master.Currency, acc2Rec.Master.AccOwner.Country.Currency): decimal.Zero,
                         TheorGLBalanceConverted = firstGl ? theorBalanceRes.GLBalance * GetRate(glAcc.Master.Currency, acc2Rec.Master.AccOwner.Country.Currency): decimal.Zero,
                         DecimalsNumber = acc2Rec.Master.Currency.DecimalsNumber,
                         TotalDecimalsNumber = acc2Rec.Master.AccOwner.Country.Currency.DecimalsNumber
                    };
                    // Cleared after the first row so that later GL rows of the same account get
                    // zero bank and theoretical figures.
                    firstGl = false;
                    res.Add(item);
                }                
            }
            return res;
        }

        protected override void MapMasterProperties(IMappingExpression<Account2Rec, RcnVerifyBalRptModel> map)
        {           

        }

        /// <summary>
        /// Returns a multiplier from currencyFrom to currencyTo, e.g. an average rate of 1.1 turns
        /// a balance of 1000 into 1100; it is resolved separately for every converted field of
        /// every row.
        /// </summary>
        decimal GetRate(Currency currencyFrom, Currency currencyTo)
        {
            // Currencies are compared by Id, so equal currencies need no rate lookup and give a
            // factor of exactly 1.
            if (currencyFrom.Id == currencyTo.Id)
                return decimal.One;
            var currRateBL = IocContainer.Get<ICurrencyRateBL>();
            var cset = IocContainer.Get<DefaultAreaSetting>().Value;
            var mqptObj = IocContainer.Get<DefaultQPSetting>();
            var q = mqptObj.Value;
            // Without a reference currency in the area setting or a QP setting value, no lookup is
            // made and the amounts are left unconverted.
            if (cset?.RefCurrency == null || q == null)
                return decimal.One;
            // The rate is taken at ReportDate, so converted values match the balances of that
            // date.
            var res = currRateBL.GetRate(q, currencyFrom, currencyTo, cset.RefCurrency, ReportDate);
            // When the rate service returns null, 1 is used, so the amount is shown unconverted
            // rather than as zero.
            return res?.Avg ?? decimal.One;
        }
    }
}
