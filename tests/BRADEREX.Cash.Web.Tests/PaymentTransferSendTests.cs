/*
 * Checks that a payment transfer and two treasury transfers are sent by their send-job handlers to
 * a local HTTP service, and that the status job stores the banking status the service answers.
 * StartedService opens the listener on a free port, points the tenant-level Cash settings at it,
 * and creates a personal profile and the sending user. SavedPaymentTransfer posts a transfer
 * through its controller's Create action. Job runs a handler in a scope of its own, as that user.
 * The tests share the container and the tenant settings, so StartedService runs before any job,
 * and each test closes the listener in its finally block even when an assert fails.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Handlers;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using ALRIMEX.Web.Main.Extensions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A payment transfer saved through its card is sent by the send job to the banking service the Cash settings
        /// name (the stand-in, signed in as their user), which takes it in a batch; the status job stores the banking status the
        /// service answers. With the service stopped, the status job ends in the call's error.</summary>
        [TestMethod]
        public void PaymentTransfer_SentByTheSendJob_GetsTheServicesBankingStatus()
        {
            // Ticks has 18 digits for present dates, so dropping the first eight keeps the ten
            // fastest-changing digits; codes built from the tag, such as "N" + tag, then differ
            // from one run to the next.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // The service is started and the settings are pointed at it before any transfer
            // exists, so every job below calls this listener.
            var service = StartedService(tag, out var profileId, out var sender);
            try
            {
                var id = SavedPaymentTransfer(tag, profileId);
                var send = new SCServiceSendPaymentTransfersHandlerMulti();
                var status = new SCServiceGetPaymentTransfersStatusHandlerSingle();
                // The collection initializer calls Add on the Ids collection the params object
                // already holds. Job returns the handler's message, and the send handler prefixes
                // it with the transaction kind.
                var sent = Job(send, send.SerializeParamsTyped(new TransactionSendTaskParams { Ids = { id } }), sender);
                Assert.AreEqual("PaymentTransfer " + BL.SR.SendToBankSuccessfully, sent);
                var followed = Job(status, status.SerializeParamsTyped(new BatchTasksParams<long> { Id = id }), sender);
                // The stored transfer is read in a fresh scope with the rights check off, so the
                // read does not depend on the rights of whoever is current.
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var transfer = IocContainer.Get<IRepository<PaymentTransfer, long>>().Get(id);
                    Assert.AreEqual(BL.SR.TransfersStatusReturnedSuccessfully, followed);
                    // Five values are compared as one tuple, so any mismatch fails the assert and
                    // shows the transfer's Warnings as its message. The 32 is the length the
                    // service's job id must have.
                    Assert.AreEqual((PaymentTransactionStatus.Sent, "TrnGenerated", 32, sender.Entity.Id, true), (transfer.LifecycleStatus, transfer.BankingStatus,
                        transfer.BankingBatch.IdServiceJob.Length, transfer.SentBy.Id, transfer.SendingDateTime.HasValue), transfer.Warnings);
                    // StringAssert.StartsWith takes the value first and the prefix second. The
                    // expected number is NUM_CODE followed by today's UTC date in year-month-day
                    // digits.
                    StringAssert.StartsWith(transfer.BankingBatch.Number, BankingBatch.NUM_CODE + DateTime.UtcNow.ToString("yyyyMMdd"));
                }

                // The batch id is taken before the second send, so the check below can show the
                // resend left the transfer in the same batch.
                long batch;
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    batch = IocContainer.Get<IRepository<PaymentTransfer, long>>().Get(id).BankingBatch.Id; // sent again: refused as it is, in no second batch
                // Only the success message is ruled out here. The state checks that follow prove
                // nothing was changed.
                Assert.AreNotEqual("PaymentTransfer " + BL.SR.SendToBankSuccessfully, Job(send, send.SerializeParamsTyped(new TransactionSendTaskParams { Ids = { id } }), sender));
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var transfer = IocContainer.Get<IRepository<PaymentTransfer, long>>().Get(id);
                    Assert.AreEqual((PaymentTransactionStatus.Sent, batch), (transfer.LifecycleStatus, transfer.BankingBatch.Id));
                    // An in-memory session storage is registered as the default component, so the
                    // controller's session resolves without a web host.
                    Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>() // its card drawn as the site draws it (the user's session)
                        .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("PaymentTransferSentCard").IsDefault());
                    var controller = AreaController<Controllers.PaymentTransferController>(typeof(Controllers.PaymentTransferController), "PaymentTransfer", profileId);
                    // Forces the static constructor of SiteViews to run before that engine is
                    // created and added below.
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle);
                    // HttpContext.Current is set to a request for the Edit page, with the response
                    // writing nowhere. The controller's own response output is replaced below.
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/PaymentTransfer/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                    var routes = new System.Web.Routing.RouteCollection();
                    // The site's routes are registered, so the UrlHelper can build the links the
                    // view renders.
                    ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                    controller.Url = new System.Web.Mvc.UrlHelper(controller.ControllerContext.RequestContext, routes);
                    // The engines are cleared, so views resolve only through the two engines added
                    // here, tried in the order they are added.
                    System.Web.Mvc.ViewEngines.Engines.Clear();
                    System.Web.Mvc.ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                    // The null location cache makes every view lookup search again instead of
                    // reusing a location found earlier.
                    System.Web.Mvc.ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = System.Web.Mvc.DefaultViewLocationCache.Null });
                    var drawn = new System.IO.StringWriter();
                    // The response is redirected into the StringWriter, so the HTML rendered by
                    // ExecuteResult can be searched.
                    controller.HttpContext.Response.Output = drawn;
                    controller.Edit(id).ExecuteResult(controller.ControllerContext);
                    // Current is cleared, so code run later does not see this request's context.
                    System.Web.HttpContext.Current = null;
                    StringAssert.Contains(drawn.ToString(), "<span>" + sender.Entity.Code + "</span>"); // its card shows who sent it
                }

                // Stopping the listener makes the status call fail. Close is still called in the
                // finally block.
                service.Stop();
                followed = Job(status, status.SerializeParamsTyped(new BatchTasksParams<long> { Id = id }), sender);
                // Together with the next check, this requires the status job to answer with some
                // error text rather than the success message or nothing.
                Assert.AreNotEqual(BL.SR.TransfersStatusReturnedSuccessfully, followed);
                Assert.IsFalse(string.IsNullOrEmpty(followed));
            }
            finally
            {
                // Releases the listener on every path, including failed asserts, so the port is
                // not held after the test.
                service.Close();
            }
        }

        /// <summary>A transfer sent by its send job with the rights check on, by a user of the Cash administration policy: the send stores
        /// its banking batch, which no user may create or change (always denied), and the transfer ends Sent in it.</summary>
        [TestMethod]
        public void PaymentTransfer_SentByASignedInUserWithTheRightsCheckOn_IsSentInItsBatch()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var service = StartedService(tag, out var profileId, out var sender);
            try
            {
                var id = SavedPaymentTransfer(tag, profileId);
                // The container is filled by the general-setup policies first and then by the Cash
                // policies.
                var policies = new DefSecurityPoliciesContainer();
                new GeneralSetup.BL.Modularity.GeneralSetupDefSecurityPolicies(policies).OnInitRole();
                new BRADEREX.Cash.BL.Modularity.CashDefSecurityPolicies(policies).OnInitRole();
                var send = new SCServiceSendPaymentTransfersHandlerMulti();
                using (IocContainer.BeginScope())
                {
                    // The current user carries only the sender's Id and Code. HandleJob is called
                    // directly below, not through Job, so the functional-right check stays on for
                    // the send.
                    IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = new User { Id = sender.Entity.Id, Code = sender.Entity.Code } }; // its role not stored
                    ALRIMEX.Web.Tests.TestSignIn.WithDefaultPolicies(policies, "GS_SIMPLESETUP_A", "GS_ACCSETUP_A", "GS_CMPSETUP_A");
                    // The same params as in the first test are built inline, and the handler's
                    // success message is required with the rights check active.
                    Assert.AreEqual("PaymentTransfer " + BL.SR.SendToBankSuccessfully, send.HandleJob(null, new HeavyJob {
                        DataBag = send.SerializeParamsTyped(new TransactionSendTaskParams { Ids = { id } }), User = sender.Entity }, new TaskNotificationData()));
                    // The user is cleared before the scope ends, so the reads that follow run with
                    // no current user.
                    IocContainer.Get<IUserSession>().CurrentUser = null;
                }
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var transfer = IocContainer.Get<IRepository<PaymentTransfer, long>>().Get(id);
                    // The null-conditional makes a missing batch yield a null length, which fails
                    // the tuple compare with the Warnings shown instead of throwing.
                    Assert.AreEqual((PaymentTransactionStatus.Sent, 32), (transfer.LifecycleStatus, transfer.BankingBatch?.IdServiceJob.Length), transfer.Warnings);
                }
                service.Stop(); // the status read with the service stopped forgets the service's user, as the first test ends (the next test's service has another)
                var status = new SCServiceGetPaymentTransfersStatusHandlerSingle();
                // The status result is not checked; this call only runs the status read against
                // the stopped service.
                Job(status, status.SerializeParamsTyped(new BatchTasksParams<long> { Id = id }), sender);
            }
            finally
            {
                service.Close();
            }
        }

        /// <summary>Two Ready treasury transfers between two companies' accounts are sent by their send job: the service takes them (the credited account read as the account it is) and they end Sent.</summary>
        [TestMethod]
        public void TreasuryTransfers_SentByTheSendJob_AreTakenByTheService()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // This test needs no profile, so the profile id is discarded.
            var service = StartedService(tag, out _, out var sender);
            try
            {
                var ids = new System.Collections.Generic.List<long>();
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<IUserSession>().CurrentUser = null;
                    // Of the first party set, only the debited account and the payment type are
                    // used; the type's debit flow becomes the new type's debit flow.
                    var (_, accToDb, _, _, payment) = PaymentParties(tag);
                    // The nested saves run innermost first: the credit-direction subcategory under
                    // the payment flow's category, then its flow code, then the Balancing
                    // transaction type that uses it as its credit flow.
                    var type = Save<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>(new BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType { Code = "U" + tag, Description = "Balancing",
                        Category = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionCategory.Balancing, DbFlow = payment.DbFlow, CrFlow = Save<FlowCode, int>(new FlowCode { Code = "G" + tag, Description = "Flow",
                        FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "SG" + tag, Description = "Flows", Direction = TrxDirection.Credit, FlowCategory = payment.DbFlow.FlowSubcategory.FlowCategory }) }) });
                    // A second party set, built from "2" + tag, gives an account of another
                    // company, which is used as the credited account.
                    var accToCr = PaymentParties("2" + tag).accToDb;
                    // Two transfers are built, with amounts 10 and 11 and numbers "N0" + tag and
                    // "N1" + tag; both are Ready before the send.
                    for (var i = 0; i < 2; i++)
                    {
                        var transfer = new BalancingTransfer { LifecycleStatus = PaymentTransactionStatus.Ready };
                        (transfer.Properties.TrnCcy, transfer.Properties.TrnAmount, transfer.Properties.CntrvAmount, transfer.Properties.TrnDate) = (accToDb.Master.Currency, 10m + i, 10m + i, new DateTime(2024, 5, 2));
                        (transfer.GeneralInfo.Type, transfer.GeneralInfo.TrnNumber) = (type, "N" + i + tag);
                        (transfer.Participants.AccToDb, transfer.Participants.AccToCr) = (accToDb, accToCr);
                        (transfer.Participants.DebID, transfer.Participants.CreID) = (((Account)accToDb.Master).Identifiers.Single(), ((Account)accToCr.Master).Identifiers.Single());
                        ids.Add(Save<BalancingTransfer, long>(transfer).Id);
                    }
                }
                var send = new SCServiceSendTreasuryTransfersHandlerMulti();
                // Both ids go into one job's params, so a single send handles the pair.
                Assert.AreEqual("TreasuryTransfer " + BL.SR.SendToBankSuccessfully, Job(send, send.SerializeParamsTyped(new TransactionSendTaskParams { Ids = { ids[0], ids[1] } }), sender));
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                { // the status read right after the send: both Sent, in their batch
                    // The query returns both transfers in no set order, and their two entries read
                    // the same.
                    var ended = IocContainer.Get<IRepository<BalancingTransfer, long>>().Queryable.Where(t => ids.Contains(t.Id)).ToList();
                    // The joined string also fixes the count: exactly two transfers, each Sent and
                    // each in a batch.
                    Assert.AreEqual("Sent True Sent True", string.Join(" ", ended.Select(t => t.LifecycleStatus + " " + (t.BankingBatch != null))), string.Join("; ", ended.Select(t => t.Warnings)));
                }
            }
            finally
            {
                service.Close();
            }
        }

        /// <summary>The banking service stand-in on a free port, the Cash settings pointing at it; a profile for the card and the user sending (the tenant's settings read from the public profile).</summary>
        private static System.Net.HttpListener StartedService(string tag, out long profileId, out EntityWithExtenders<User, int> sender)
        {
            // Port 0 lets the system pick a free loopback port. The listener is stopped right
            // away, so the service can bind that port.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            var port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var url = "http://127.0.0.1:" + port;
            // The service is given the account name, password and workgroup that the settings
            // below also carry, all built from the tag.
            var service = SageFcsServer.Program.Start(port, "SXA" + tag, "Pwd-" + tag, "WG" + tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the settings and the file store's key are kept on it
                    Save<UserProfile, long>(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                var crypto = IocContainer.Get<ICryptoAPI>(); // the password is kept in an internal file, encrypted
                // The attachment type is added only when no type of that name exists, so repeated
                // runs against one database do not duplicate it.
                if (!IocContainer.Get<IRepository<MiroLin.Tech.BL.Attachments.AttachmentType, short>>().Queryable.Any(t => t.Name == "INTERNAL")) // as the initial data makes it
                    Save<MiroLin.Tech.BL.Attachments.AttachmentType, short>(new MiroLin.Tech.BL.Attachments.AttachmentType { Name = "INTERNAL", Description = "Internal", IsPredefined = true });
                // A key is stored only when none exists yet, so a key already in place is kept.
                if (crypto.GetKey() == null)
                    crypto.StoreKey(CryptoAPI.DeriveKey("cash files", new byte[16]), Convert.ToBase64String(new byte[16]));
                IocContainer.Get<CashXCSCfgIsOverrideDefaultSettings>().SetValueFor(true, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant); // not the sign-in client's
                // Both service path settings get the same URL, so each kind of call reaches this
                // one listener.
                IocContainer.Get<CashXCSCfgSCAServicePathSettings>().SetValueFor(url, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant);
                IocContainer.Get<CashXCSCfgSCDTServicePathSettings>().SetValueFor(url, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant);
                IocContainer.Get<CashXCSCfgUserNameSettings>().SetValueFor("sxa" + tag, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant);
                IocContainer.Get<CashXCSCfgPasswordSettings>().SetValueFor("Pwd-" + tag, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant);
                IocContainer.Get<CashXCSCfgPayFormatWorkgroupSettings>().SetValueFor("WG" + tag, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant);
                // The profile code includes Ticks, so each call creates a distinct personal
                // profile.
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                // Update returns the saved profile, and its id is handed back through the out
                // parameter.
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                // The sender is saved as an active user and wrapped the way the jobs and the
                // session expect a user.
                sender = new EntityWithExtenders<User, int> { Entity = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "S" + tag, Name = "Sender", Active = true }) }; // no public profile, as the site's users
            }
            // The running listener is returned, and the caller must Close it.
            return service;
        }

        /// <summary>The job run by its handler as the batch-task host runs it, in a scope of its own, as its user.</summary>
        private static string Job(IJobHandler handler, string dataBag, EntityWithExtenders<User, int> user)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The user is set after the rights check is turned off and stays current only for
                // this handler call inside the scope.
                IocContainer.Get<IUserSession>().CurrentUser = user;
                // The first argument is passed as null, and the notification data is a fresh empty
                // object. The handler's result message is returned as it is.
                return handler.HandleJob(null, new HeavyJob { DataBag = dataBag, User = user.Entity }, new TaskNotificationData());
            }
        }

        /// <summary>A payment transfer posted through its blank card, as PaymentTransferCard_PostedTransfer_IsSavedWithItsFlow posts it.</summary>
        private static long SavedPaymentTransfer(string tag, long profileId)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var (company, acc2Cash, supplier, accToCr, type) = PaymentParties(tag);
                // The controller's component name is derived from the entity type and the module's
                // area name, as the container registers it.
                var name = typeof(PaymentTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                // The controller is resolved from the container by that name rather than
                // constructed, and then signed in with the given profile.
                var controller = SignedIn((Controllers.PaymentTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "PaymentTransfer", profileId);
                // The non-public Logger property is set through reflection, so the controller has
                // a logger when it is used outside a request.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // A blank card with all extenders, filled below as the form would fill it.
                var card = IocContainer.Get<MiroLin.Web.ViewModels.IViewRepository<Models.Payment.PaymentTransferVM, long>>().CreateNewTemplateWithAllExtenders();
                card.Entity.GeneralInfo.Type = type;
                card.Entity.GeneralInfo.TrnNumber = "N" + tag;
                card.Entity.Participants.InPrty = company;
                card.Entity.Participants.AccToDb = acc2Cash;
                // The debit identifier is cast to BankAccountIdentifierC and the credit one to
                // BankAccountIdentifierCP. Each Single throws unless its account has exactly one
                // identifier.
                card.Entity.Participants.DebID = (GeneralSetup.BL.BankAccountIdentifierC)((GeneralSetup.BL.Account)acc2Cash.Master).Identifiers.Single();
                card.Entity.Participants.BenPrty = supplier;
                card.Entity.Participants.AccToCr = accToCr;
                card.Entity.Participants.CreID = (GeneralSetup.BL.BankAccountIdentifierCP)accToCr.Master.Identifiers.Single();
                card.Entity.TrnCcy = acc2Cash.Master.Currency;
                // The chained assignment gives the amount and the countervalue the same value,
                // 100.
                card.Entity.TrnAmount = card.Entity.CntrvAmount = 100m;
                card.Entity.TrnDate = new DateTime(2024, 5, 2);
                // Setting this extender to null posts the card without an intermediary branch.
                card.Extenders[typeof(IntermediaryBranch2PaymentTransfer)] = null;
                // The user is cleared right before Create, so the save runs with no current user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                controller.Create(card);
                // An invalid model state fails the test with every field error joined into the
                // message.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            // The id is read in a new scope by the transfer's number. Single throws if zero or
            // several transfers carry it, which is why the number includes the tag.
            using (IocContainer.BeginScope())
                return IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag).Id;
        }
    }
}
