/*
 * Posting the periodic dialog through the cash grid controller, built by the site's controller
 * factory, should store one cash flow per date of the chosen frequency. The work runs in three
 * container scopes that pass only ids to each other. The first saves the payment parties and a
 * personal user profile with rights checks off. The second builds the request for
 * CreatePeriodicFlows and posts the dialog model. The third reads the account's flows back and
 * checks their dates, amount, direction and currency.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.CashGrid;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>The periodic dialog's post, through the cash grid's controller as the site's factory makes it.</summary>
        [TestMethod]
        public void PeriodicDialog_StoresAFlowAtEachDateOfItsFrequency()
        {
            // The tick count without its first eight digits, so codes saved by this run differ
            // from those of earlier runs on the same database.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long accountId, profileId;
            int flowCodeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var parties = PaymentParties(tag);
                (accountId, flowCodeId) = (parties.accToDb.Id, parties.type.DbFlow.Id);
                // The profile's code is made from the ticks, so each run saves a new profile; its
                // id is the one SignedIn receives in the next scope.
                profileId = Save<UserProfile, long>(new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The URL, the area data token and the controller and action route values all name
                // the same action, and the factory resolves the controller from this request
                // context.
                var http = new TestHttpContext(new Uri("http://localhost/Cash/CashGrid/CreatePeriodicFlows"));
                var route = new RouteData();
                route.DataTokens["area"] = "Cash";
                route.Values["controller"] = "CashGrid";
                route.Values["action"] = "CreatePeriodicFlows";
                http.Request.RequestContext = new RequestContext(http, route);
                // The factory returns an IController; the cast fails if it resolves any other
                // controller type for "CashGrid".
                var controller = SignedIn((CashGridController)new NextControllerFactory().CreateController(http.Request.RequestContext, "CashGrid"), "CashGrid", profileId);
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                // Monthly, on the first of the month: from 15 January, the next three firsts.
                controller.CreatePeriodicFlows(new PeriodicDialogModel { Account = accountId.ToString(), FlowCode = flowCodeId.ToString(), Amount = 50m,
                    StartDate = new DateTime(2024, 1, 15), FlowsNumber = 3, Frequency = SlidingDateCalculator.FirstDateOfCurrentMonth().ToFormula() }, false);
            }
            using (IocContainer.BeginScope())
            {
                // The account was created in this run, so its flows are only those stored by the
                // post above.
                var flows = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(f => f.Account.Id == accountId).ToList();
                // The query's order is not fixed, so the dates are sorted first. Monthly on the
                // first from 15 January with three flows gives 1 February, 1 March and 1 April; 15
                // January itself is not a first and is skipped.
                CollectionAssert.AreEqual(new[] { new DateTime(2024, 2, 1), new DateTime(2024, 3, 1), new DateTime(2024, 4, 1) }, flows.Select(f => f.TrnDate).OrderBy(d => d).ToArray());
                Assert.IsTrue(flows.All(f => f.Amount == 50m && f.IsDebit && f.TrnCurrency.Id == "EUR"));
            }
        }
    }
}
