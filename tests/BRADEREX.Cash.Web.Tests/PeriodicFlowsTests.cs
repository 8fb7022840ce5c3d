using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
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
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long accountId, profileId;
            int flowCodeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var parties = PaymentParties(tag);
                (accountId, flowCodeId) = (parties.accToDb.Id, parties.type.DbFlow.Id);
                profileId = Save<UserProfile, long>(new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal }).Id;
            }
            PeriodicPost(profileId, null, accountId, flowCodeId, false);
            using (IocContainer.BeginScope())
            {
                var flows = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(f => f.Account.Id == accountId).ToList();
                CollectionAssert.AreEqual(new[] { new DateTime(2024, 2, 1), new DateTime(2024, 3, 1), new DateTime(2024, 4, 1) }, flows.Select(f => f.TrnDate).OrderBy(d => d).ToArray());
                Assert.IsTrue(flows.All(f => f.Amount == 50m && f.IsDebit && f.TrnCurrency.Id == "EUR"));
            }
        }

        /// <summary>The periodic dialog's post on a flow code with a fee rule: its simulation stores nothing and answers each flow with its fee; posted, each flow is
        /// stored once with its one fee (the repository saved the fees as it made them, outside the flows' transaction: 500 on their watermark's commit; or twice, again on the flows' save).</summary>
        [TestMethod]
        public void PeriodicDialog_FlowCodeWithAFeeRule_StoresEachFlowOnceWithItsFee_ItsSimulationNothing()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long accountId, profileId;
            int flowCodeId, userId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (eur, subcategory, profile) = FeeParties(tag);
                var parties = PaymentParties(tag + "1");
                (accountId, flowCodeId, profileId) = (parties.accToDb.Id, parties.type.DbFlow.Id, profile);
                Save<GeneralFeeIdentificationRule, int>(new GeneralFeeIdentificationRule { FlowCode = parties.type.DbFlow, Account = parties.accToDb,
                    Fee = Save<GeneralFee, int>(new GeneralFee { Code = "G" + tag, Description = "Fee", Currency = eur, FlowSubcategory = subcategory, UnitCost = 12.5m }),
                    RetCode = Save<FlowCode, int>(new FlowCode { Code = "R" + tag, Description = "Fee", FlowSubcategory = subcategory }) });
                userId = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "U" + tag, Name = "Planner" }).Id; // the fees' author
            }
            var simulated = PeriodicPost(profileId, userId, accountId, flowCodeId, true);
            CollectionAssert.AreEqual(new[] { 12.5m, 12.5m, 12.5m }, simulated.Select(f => f.Fees.Single().Amount).ToArray());
            using (IocContainer.BeginScope())
                Assert.IsFalse(IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Any(f => f.Account.Id == accountId));
            PeriodicPost(profileId, userId, accountId, flowCodeId, false);
            using (IocContainer.BeginScope())
            {
                var flows = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(f => f.Account.Id == accountId && f.ParentFlow == null).ToList();
                CollectionAssert.AreEqual(new[] { (50m, 12.5m), (50m, 12.5m), (50m, 12.5m) }, flows.Select(f => (f.Amount, f.Fees.Single().Amount)).ToArray());
            }
        }

        /// <summary>The periodic dialog's post on a flow code with a fee rule whose fee has a fee-on-fee rule on the account: each flow's fee is stored with
        /// its fee on fee under it (GetFees attached it to the fee, which was saved without it).</summary>
        [TestMethod]
        public void PeriodicDialog_FeeWithAFeeOnFeeRule_StoresTheFeeOnFeeUnderItsFee()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long accountId, profileId;
            int flowCodeId, userId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (eur, subcategory, profile) = FeeParties(tag);
                var parties = PaymentParties(tag + "1");
                (accountId, flowCodeId, profileId) = (parties.accToDb.Id, parties.type.DbFlow.Id, profile);
                var fee = Save<GeneralFee, int>(new GeneralFee { Code = "G" + tag, Description = "Fee", Currency = eur, FlowSubcategory = subcategory, FixedCost = 5m });
                Save<GeneralFeeIdentificationRule, int>(new GeneralFeeIdentificationRule { FlowCode = parties.type.DbFlow, Account = parties.accToDb, Fee = fee,
                    RetCode = Save<FlowCode, int>(new FlowCode { Code = "R" + tag, Description = "Fee", FlowSubcategory = subcategory }) });
                Save<FeeOnFeeIdentificationRule, int>(new FeeOnFeeIdentificationRule { Fee = fee, Account = parties.accToDb,
                    FeeOnFee = Save<GeneralFee, int>(new GeneralFee { Code = "H" + tag, Description = "Fee on fee", Currency = eur, FlowSubcategory = subcategory, FixedCost = 2m }) });
                userId = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "U" + tag, Name = "Planner" }).Id; // the fees' author
            }
            PeriodicPost(profileId, userId, accountId, flowCodeId, false);
            using (IocContainer.BeginScope())
            {
                var feesOnFee = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(f => f.ParentFlow.ParentFlow.Account.Id == accountId).ToList(); // as stored
                CollectionAssert.AreEqual(new[] { (2m, 5m), (2m, 5m), (2m, 5m) }, feesOnFee.Select(f => (f.Amount, f.ParentFlow.Amount)).ToArray());
            }
        }

        /// <summary>The periodic dialog's post without an account: answered with the save's refusal, its messages by their fields, and nothing stored (the refusal left the
        /// action: 500 "ValidationException: Validation errors").</summary>
        [TestMethod]
        public void PeriodicDialog_WithoutAnAccount_AnswersTheRefusalsMessages_AndStoresNothing()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            int flowCodeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                flowCodeId = PaymentParties(tag).type.DbFlow.Id;
                profileId = Save<UserProfile, long>(new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal }).Id;
            }
            var answer = PeriodicAnswer(profileId, null, null, flowCodeId, false);
            StringAssert.Contains(Newtonsoft.Json.JsonConvert.SerializeObject(answer.Data), "{\"Key\":\"Account\",\"Value\":\"");
            using (IocContainer.BeginScope())
                Assert.IsFalse(IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Any(f => f.FlowCode.Id == flowCodeId));
        }

        /// <summary>The dialog's post of 50 on the account and flow code, monthly on the first of the month: from 15 January, the next three firsts; its answer's flows.</summary>
        private static System.Collections.Generic.List<CashFlowModel> PeriodicPost(long profileId, int? userId, long accountId, int flowCodeId, bool simulate)
        {
            var answer = PeriodicAnswer(profileId, userId, accountId, flowCodeId, simulate);
            return (System.Collections.Generic.List<CashFlowModel>)answer.Data.GetType().GetProperty("Flows").GetValue(answer.Data);
        }

        /// <summary>The dialog's post of 50 on the account (or none) and flow code, monthly on the first of the month from 15 January, three flows: its answer.</summary>
        private static JsonResult PeriodicAnswer(long profileId, int? userId, long? accountId, int flowCodeId, bool simulate)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var http = new TestHttpContext(new Uri("http://localhost/Cash/CashGrid/CreatePeriodicFlows"));
                var route = new RouteData();
                route.DataTokens["area"] = "Cash";
                route.Values["controller"] = "CashGrid";
                route.Values["action"] = "CreatePeriodicFlows";
                http.Request.RequestContext = new RequestContext(http, route);
                var controller = SignedIn((CashGridController)new NextControllerFactory().CreateController(http.Request.RequestContext, "CashGrid"), "CashGrid", profileId);
                // The revision names no user (the test's user is not stored), or a stored one.
                IocContainer.Get<IUserSession>().CurrentUser = userId == null ? null : new EntityWithExtenders<User, int> { Entity = IocContainer.Get<IRepository<User, int>>().Get(userId.Value) };
                return controller.CreatePeriodicFlows(new PeriodicDialogModel { Account = accountId?.ToString(), FlowCode = flowCodeId.ToString(), Amount = 50m,
                    StartDate = new DateTime(2024, 1, 15), FlowsNumber = 3, Frequency = SlidingDateCalculator.FirstDateOfCurrentMonth().ToFormula() }, simulate);
            }
        }
    }
}
