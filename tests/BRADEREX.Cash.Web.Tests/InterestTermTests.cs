/*
 * Tests for the Cash grids that drive site controllers against stored data. CashAccount stores a
 * euro account for a new company, bank and branch, together with its Account2Cash extender, and
 * returns that extender. The interest term test stores the account and a profile in one IoC scope.
 * In a second scope it posts a credit interest term card, then checks the stored steps and the
 * grid list. The filter test saves one report filter with a profile and one without, and expects
 * both in the filter controller's list.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models.CardModel;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>An account of a new company in a new branch, in euros, with its Cash extender.</summary>
        private static Account2Cash CashAccount(string tag)
        {
            // The euro currency is read first and stored only when Get returns null, so repeated
            // runs share one EUR row.
            var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
            // The bank is saved inside the branch's initializer, so the branch is stored with a
            // bank that already exists.
            var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
            // The company is saved before the account that names it as owner; the tag keeps every
            // code distinct from earlier runs.
            var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur } };
            // The account and its Cash extender are stored in one Update, with the extender
            // attached to the account entity cast from Master.
            IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
            return acc2Cash;
        }

        /// <summary>A credit interest term of an account with two rate steps, posted on its card (the controller the area's installer registers), is stored with its steps and listed.</summary>
        [TestMethod]
        public void CreditInterestTermCard_PostedWithTwoSteps_IsStoredAndListed()
        {
            new ALRIMEX.Web.Tests.SiteViews(); // System.Web started, the test's settings kept: a refused card is drawn again
            // Takes the tick count from its ninth digit on, keeping the fast-changing digits:
            // ticks "638400000012345678" give the tag "0012345678".
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long accountId, profileId;
            // The account and profile are stored in this scope, and the card is posted in a
            // separate scope that follows it.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                (accountId, profileId) = (CashAccount(tag).Id, NewProfile());
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Field names follow MVC's indexed binding, so Steps[0] and Steps[1] become two
                // new steps. The second step has no Ceiling, which the assertion below expects to
                // be null. The start date uses the current culture's short pattern so that it
                // binds under that same culture.
                var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Account_SSL_Id", accountId.ToString() }, { "Entity.Currency_SSL_Id", "EUR" },
                    { "Entity.StartDate", DateTime.Today.ToString("d", System.Globalization.CultureInfo.CurrentCulture) }, { "Entity.CalculationType", "Level" }, { "Entity.CalculationBasis", "Basis360" },
                    { "Entity.Steps[0].Id", "0" }, { "Entity.Steps[0].IsNewRow", "true" }, { "Entity.Steps[0].MarkupPercentage", "5" }, { "Entity.Steps[0].Ceiling", "100000" },
                    { "Entity.Steps[1].Id", "0" }, { "Entity.Steps[1].IsNewRow", "true" }, { "Entity.Steps[1].MarkupPercentage", "6" } };
                // The generic edit controller is closed over CreditInt, its interest-term index
                // and card models and CreditInterestTermRights, and is built for the area with the
                // profile and the form.
                var controller = AreaController<BaseEditController<CreditInt, CreditInt, long, Models.InterestTermsBaseIndexModel<CreditInt, InterestRateStepC>,
                    ConfiguredCardModel<Models.InterestTermsBaseViewModelConfigurator<CreditInt, InterestRateStepC>>, CreditInterestTermRights>>(typeof(CreditInt), "CreditInt", profileId, form);
                controller.RouteData.DataTokens["Namespaces"] = new[] { typeof(Controllers.BankAccountAnalysisController).Namespace }; // as the area's route names it
                var card = Posted<CreditInt>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // Create runs with a request on the Create URL and a response that writes nowhere.
                // It is reset to null right after, so later steps see no request.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CreditInt/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var result = controller.Create(card);
                System.Web.HttpContext.Current = null;
                // A redirect means the card was accepted. Otherwise the message lists each
                // ModelState key with its error text and exception.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));

                // Single fails both when no term and when more than one term holds the new
                // account.
                var term = IocContainer.Get<IRepository<CreditInt, long>>().Queryable.Single(t => t.Account.Id == accountId);
                // AreEquivalent ignores order and compares (markup, ceiling) pairs: (5, 100000)
                // and (6, null).
                CollectionAssert.AreEquivalent(new[] { (5m, (decimal?)100000m), (6m, (decimal?)null) }, term.Steps.Select(s => (s.MarkupPercentage, s.Ceiling)).ToList());
                SignedIn(controller, "CreditInt", profileId);
                // The list's content begins with the "while(1);" prefix, which is cut off by its
                // length before the JSON is parsed; one page of 50 rows is read.
                var json = JObject.Parse(((ContentResult)controller._List(new DataSourceRequest { Page = 1, PageSize = 50 }, null, null)).Content.Substring("while(1);".Length));
                Assert.IsTrue(json["Data"].Any(r => (long)r["Id"] == term.Id), json.ToString());
            }
        }

        /// <summary>The discrepancy analysis report's saved filters: their list (the area's controller) answers a filter the user saved, and one saved without a profile (everyone's).</summary>
        [TestMethod]
        public void DiscrepancyAnalysisReportFilterList_AnswersASavedFilter()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var (account, profileId) = (CashAccount(DateTime.Now.Ticks.ToString().Substring(8)), NewProfile());
                // This filter belongs to the new profile and covers the new account.
                var filter = new DiscrepancyAnalysisRptFilter { Code = "D" + DateTime.Now.Ticks, Profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId),
                    BankBalanceProvider = BankBalanceProvider.CalculatedBalance, CashBalanceType = CashBalanceType.Treasury, Accounts = { account } };
                // SaveFilter stores the filter for the Account2Cash type, and its Id is kept to be
                // found in the list.
                var filterId = IocContainer.Get<IReportFilterRepository<DiscrepancyAnalysisRptFilter>>().SaveFilter(filter, typeof(Account2Cash), null).Id;
                // The second filter sets no Profile, so the list must also answer filters saved
                // for everyone.
                var everyonesId = IocContainer.Get<IReportFilterRepository<DiscrepancyAnalysisRptFilter>>().SaveFilter(new DiscrepancyAnalysisRptFilter { Code = "E" + DateTime.Now.Ticks,
                    BankBalanceProvider = BankBalanceProvider.CalculatedBalance, CashBalanceType = CashBalanceType.Treasury, Accounts = { account } }, typeof(Account2Cash), null).Id;
                var controller = AreaController<Controllers.DiscrepancyAnalysisReportFilterController>(typeof(Controllers.DiscrepancyAnalysisReportFilterController), "DiscrepancyAnalysisReportFilter", profileId);

                // Same prefix strip as the grid list: the JSON starts after "while(1);".
                var json = JObject.Parse(((ContentResult)controller._List(new DataSourceRequest { Page = 1, PageSize = 50 }, null, null)).Content.Substring("while(1);".Length));

                // Both Ids must be present in the answered Data rows; the whole JSON is shown if
                // either is missing.
                Assert.IsTrue(json["Data"].Any(r => (long)r["Id"] == filterId) && json["Data"].Any(r => (long)r["Id"] == everyonesId), json.ToString());
            }
        }
    }
}
