/*
 * Tests of manual reconciliation between a bank transaction and a cash flow, driven through the
 * site's controllers. ManualRcnPair stores a fresh account whose manual-reconciliation discrepancy
 * limit is 5, then a credit transaction of 100, a credit flow of the given amount and a
 * reconciliation copy scheme. Post builds a controller for an action, binds the posted form, sets
 * its logger and returns the JSON content it answers. Reconcile sends one transaction and one flow
 * with their versions. ResultOf finds the stored result that holds the transaction on side 1. The
 * tests cover equal amounts, empty sides, the result's run and its KPI, confirmation over the
 * limit, deletion and accepting rule-engine propositions.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Cash.Web.Tests
{
    /// <summary>The cash manual reconciliation through the Cash repository's manual process: the page's reconcile and the result page's acceptance.</summary>
    public partial class CashFlowListTests
    {
        /// <summary>
        /// Resolves the repository for the entity and id types and returns what Update gives back,
        /// so nested saves can hand stored entities to the objects that reference them.
        /// </summary>
        private static T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : IEquatable<TId> => IocContainer.Get<IRepository<T, TId>>().Update(entity);

        /// <summary>A bank transaction of 100 and a cash flow of the given amount on one account (whose manual discrepancy limit is 5), and a copy scheme.</summary>
        private static (BankTransaction, CashFlow, long) ManualRcnPair(decimal flowAmount)
        {
            // Same tag as the grid tests: the tick digits from the ninth on, so codes differ
            // between runs.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            IocContainer.Get<IUserSession>().CurrentUser = null;
            var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
            var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
            var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur } };
            IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
            // The limit applies only to manual reconciliation and is 5 in euros. A flow of 90
            // against the transaction's 100 differs by 10 and goes over it, while a flow of 100
            // differs by 0.
            Save<CashDiscrepancyLimit, short>(new CashDiscrepancyLimit { Code = "L" + tag, Description = "Limit", Account = acc2Cash, Currency = eur, AmntCcy = eur, ApplicableIn = CashDiscrepancyApplicability.ManualRec, Amount = 5m });
            // The flow code needs a subcategory and a category, which are saved from the inside
            // out so each is stored before the next refers to it.
            var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts",
                Direction = TrxDirection.Undefined, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) });
            var day = DateTime.Today;
            // A credit of 100 dated today in euros, with its statement type saved inline.
            var transaction = Save<BankTransaction, long>(new BankTransaction { Account = acc2Cash, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, CntrvCurrency = eur, TrnDate = day, ValueDate = day, Description = "Transfer " + tag,
                BTC = Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined }) });
            // The flow is on the same account and day and is also a credit, so only its amount can
            // differ from the transaction.
            var flow = Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = flowAmount, TrnAmount = flowAmount, TrnCurrency = eur, TrnDate = day, ValueDate = day, Description = "Receipt " + tag });
            // A reconciliation scheme copying from the BankTransaction class to the CashFlow
            // class, both identified through ClassesByIdRegistry; only its Id is passed on.
            var scheme = Save<CopyScheme, long>(new CopyScheme { Name = "S" + tag, CopySchemeType = CopySchemeType.Reconciliation,
                SourceClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(BankTransaction)), TargetClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(CashFlow)) });
            return (transaction, flow, scheme.Id);
        }

        /// <summary>The controller's action with the posted fields of the reconcile dialog, as the site binds them.</summary>
        private static JObject Post<T>(string controllerName, string action, NameValueCollection form, Func<T, ActionResult> call) where T : Controller
        {
            var controller = (T)CreateController(controllerName, action, form);
            // Binds the action's values from the posted form of the controller's request.
            controller.ValueProvider = new FormValueProvider(controller.ControllerContext);
            // Logger is a non-public instance property of the base controller, so it is set
            // through reflection. If the property is renamed, GetProperty returns null and
            // SetValue throws.
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
            // The action must answer a ContentResult, or the cast throws; its content is parsed as
            // plain JSON, with no prefix to cut.
            return JObject.Parse(((ContentResult)call(controller)).Content);
        }

        /// <summary>
        /// Posts a regular-mode reconcile with one id and version pair per side. Confirmations
        /// default to null and are only given when retrying with the flags of an earlier "confirm"
        /// answer.
        /// </summary>
        private static JObject Reconcile(BankTransaction transaction, CashFlow flow, long schemeId, string confirmations = null) =>
            Post<Controllers.ManualRcn.ManualRcnController>("ManualRcn", "ReconcileStatements", new NameValueCollection { { "recMode", "Regular" }, { "copySchemeId", schemeId.ToString() }, { "confirmationFlags", confirmations } },
                c => c.ReconcileStatements(new[] { new IdVerPair<long> { Id = transaction.Id, Ver = transaction.Ver } }, new[] { new IdVerPair<long> { Id = flow.Id, Ver = flow.Ver } }, null));

        /// <summary>
        /// SingleOrDefault gives null when no result holds the transaction, which the tests use to
        /// check that nothing was stored; it throws if two results do.
        /// </summary>
        private static RcnBnkFlowResult ResultOf(BankTransaction transaction) =>
            IocContainer.Get<IRepository<RcnBnkFlowResult, long>>().Queryable.SingleOrDefault(r => r.Entities1.Any(l => l.Ent.Id == transaction.Id));

        [TestMethod]
        public void ManualRcn_EqualAmounts_AreReconciledInOneResult()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (transaction, flow, schemeId) = ManualRcnPair(100m);

                Assert.AreEqual("succeed", (string)Reconcile(transaction, flow, schemeId)["status"]);
                var result = ResultOf(transaction);
                // The result must be a reconciliation whose side 2 holds exactly the new flow.
                Assert.AreEqual((RcnType.Reconciliation, flow.Id), (result.ResTp, result.Entities2.Single().Ent.Id));
                Assert.AreEqual((ReconciledEntityState.Reconciled, ReconciledEntityState.Reconciled), (transaction.RecState, flow.RecState));
            }
        }

        /// <summary>A reconcile with nothing posted on side B answers the "any statement on both sides" refusal, nothing reconciled (the unposted side was
        /// handed on as null: ArgumentNullException, a 500).</summary>
        [TestMethod]
        public void ManualRcn_WithOneSideEmpty_IsRefusedAsAMessage()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (transaction, _, schemeId) = ManualRcnPair(100m);

                // Side A gets the transaction, side B gets null, and the refusal must come back as
                // a "failed" message.
                var answer = Post<Controllers.ManualRcn.ManualRcnController>("ManualRcn", "ReconcileStatements", new NameValueCollection { { "recMode", "Regular" }, { "copySchemeId", schemeId.ToString() } },
                    c => c.ReconcileStatements(new[] { new IdVerPair<long> { Id = transaction.Id, Ver = transaction.Ver } }, null, null));
                StringAssert.Contains((string)answer["failed"], MiroLin.Tech.BL.SR.ValidationErrAnyStatementOnBothSides);
                // The refusal stores no result for the transaction.
                Assert.IsNull(ResultOf(transaction));
            }
        }

        /// <summary>A reconcile with nothing posted on either side answers the same refusal (the discrepancy, reckoned before the refusal, took the
        /// flows' first: InvalidOperationException, a 500).</summary>
        [TestMethod]
        public void ManualRcn_WithBothSidesEmpty_IsRefusedAsAMessage()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (_, _, schemeId) = ManualRcnPair(100m);

                // Both sides are null; the answer must still be the same message.
                var answer = Post<Controllers.ManualRcn.ManualRcnController>("ManualRcn", "ReconcileStatements", new NameValueCollection { { "recMode", "Regular" }, { "copySchemeId", schemeId.ToString() } },
                    c => c.ReconcileStatements(null, null, null));
                StringAssert.Contains((string)answer["failed"], MiroLin.Tech.BL.SR.ValidationErrAnyStatementOnBothSides);
            }
        }

        /// <summary>A manual reconcile's result has its run (the operation, with its start), so the dashboard's manually
        /// reconciled flows of today count it (the result had no run).</summary>
        [TestMethod]
        public void ManualRcn_Result_HasItsRunAndCountsInTodaysManualKpi()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (transaction, flow, schemeId) = ManualRcnPair(100m);

                Reconcile(transaction, flow, schemeId);

                // The result's run must carry the activity code CS_MR.
                Assert.AreEqual("CS_MR", ResultOf(transaction).Run.Activity);
                // The flow must be among the lines of the KPI handler's query.
                Assert.IsTrue(Controllers.Widgets.CashFlowReconciledKpiVirtualWidgetHandler.GetNmbOfRecQ(true, false).Any(l => l.Ent.Id == flow.Id));
            }
        }

        /// <summary>A discrepancy over the account's limit asks its confirmation first and stores nothing; confirmed, the flow takes the difference.</summary>
        [TestMethod]
        public void ManualRcn_DiscrepancyOverTheLimit_IsConfirmedFirst()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // With 90 against 100 the difference of 10 goes over the limit of 5.
                var (transaction, flow, schemeId) = ManualRcnPair(90m);

                var asked = Reconcile(transaction, flow, schemeId);
                // The first answer asks for confirmation, and its first action's Flags are
                // "Reconciliation".
                Assert.AreEqual(("confirm", "Reconciliation"), ((string)asked["status"], (string)asked["ConfirmationActions"][0]["Flags"]));
                Assert.IsNull(ResultOf(transaction));

                // Sending those flags back as confirmationFlags lets the same reconcile succeed.
                Assert.AreEqual("succeed", (string)Reconcile(transaction, flow, schemeId, (string)asked["ConfirmationActions"][0]["Flags"])["status"]);
                // The flow's amount goes from 90 to 100, taking the difference of 10.
                Assert.AreEqual((ReconciledEntityState.Reconciled, 100m), (ResultOf(transaction).Entities2.Single().Ent.RecState, flow.Amount));
            }
        }

        /// <summary>A result deleted from the result list (deletercnresult) puts both statements back, so they are reconciled again
        /// (they stayed reconciled and a new reconcile was refused).</summary>
        [TestMethod]
        public void RcnResult_DeletedFromTheResultList_LeavesItsStatementsNotReconciled()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (transaction, flow, schemeId) = ManualRcnPair(100m);
                Reconcile(transaction, flow, schemeId);
                var result = ResultOf(transaction);

                // The delete posts no fields and gives the result's id and version.
                var answer = Post<Controllers.ManualRcnBnkFlowResultController>("ManualRcnBnkFlowResult", "DeleteRcnResult", new NameValueCollection(), c => c.DeleteRcnResult(result.Id, result.Ver));

                Assert.IsTrue((bool)answer["Success"], answer.ToString());
                Assert.AreEqual((ReconciledEntityState.NotReconciled, ReconciledEntityState.NotReconciled), (transaction.RecState, flow.RecState));
                // A new reconcile of the same pair succeeds, so both statements are free again.
                Assert.AreEqual("succeed", (string)Reconcile(transaction, flow, schemeId)["status"]);
            }
        }

        /// <summary>A proposition of the pair's statements, as the rule engine stores one.</summary>
        private static RcnBnkFlowResult Proposition(BankTransaction transaction, CashFlow flow)
        {
            // Both statements are set to PreReconciled before the proposition that holds them is
            // stored.
            transaction.RecState = flow.RecState = ReconciledEntityState.PreReconciled;
            var proposition = new RcnBnkFlowResult { Account = transaction.Account, ResTp = RcnType.ReconProposition, ReconciliationDate = DateTime.Today };
            // Each link points back to the proposition as its Result, on side 1 for the
            // transaction and side 2 for the flow.
            proposition.Entities1.Add(new RcnBnkFlow2Bnk { Ent = transaction, Result = proposition });
            proposition.Entities2.Add(new RcnBnkFlow2Flow { Ent = flow, Result = proposition });
            // The stored proposition is returned, and the tests read its Id and Ver from it.
            return Save<RcnBnkFlowResult, long>(proposition);
        }

        /// <summary>A proposition accepted through the resolve page's link (acceptrcnresult, its availability read from the result
        /// card's actions) is reconciled (the card's actions answered IndexOutOfRangeException).</summary>
        [TestMethod]
        public void RcnResult_AcceptRcnResultLink_ReconcilesTheProposition()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (transaction, flow, _) = ManualRcnPair(100m);
                var proposition = Proposition(transaction, flow);
                var controller = (Controllers.ManualRcnBnkFlowResultController)CreateController("ManualRcnBnkFlowResult", "AcceptRcnResult");
                controller.ValueProvider = new FormValueProvider(controller.ControllerContext); // the link posts no mode or copy scheme
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // The site's routes are registered so the controller's UrlHelper can build the
                // redirect that AcceptRcnResult answers.
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/ManualRcnBnkFlowResult/AcceptRcnResult", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var answer = controller.AcceptRcnResult(proposition.Id, proposition.Ver);
                // The request context is cleared again once the action returns.
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(answer, typeof(RedirectResult));
                // The proposition has become a reconciliation, with both statements reconciled.
                Assert.AreEqual((RcnType.Reconciliation, ReconciledEntityState.Reconciled, ReconciledEntityState.Reconciled), (ResultOf(transaction).ResTp, transaction.RecState, flow.RecState));
            }
        }

        /// <summary>A proposition (as the rule engine makes one) reconciled from the result page.</summary>
        [TestMethod]
        public void RcnResult_AcceptedProposition_IsReconciled()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (transaction, flow, schemeId) = ManualRcnPair(100m);
                var proposition = Proposition(transaction, flow);

                // Only the copy scheme is posted; the action gets the proposition's id and version
                // with null as its second argument.
                var answer = Post<Controllers.ManualRcnBnkFlowResultController>("ManualRcnBnkFlowResult", "ReconcileRcnResult", new NameValueCollection { { "copySchemeId", schemeId.ToString() } },
                    c => c.ReconcileRcnResult(proposition.Id, null, proposition.Ver));

                Assert.AreEqual("succeed", (string)answer["status"], answer.ToString());
                // The result found for the transaction is now a reconciliation and its flow is
                // reconciled.
                Assert.AreEqual((RcnType.Reconciliation, ReconciledEntityState.Reconciled), (ResultOf(transaction).ResTp, flow.RecState));
            }
        }
    }
}
