using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Extensions;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A payment transfer posted through its blank card (the form's fields through the site's model binder, the controller the area's installer registers), its intermediary
        /// bank left empty, is saved with its flow; one without its amount or its debit account is refused on the missing field.</summary>
        [TestMethod]
        public void PaymentTransferCard_PostedTransfer_IsSavedWithItsFlow_AndRefusedWithoutItsAmountOrDebitAccount()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long debitId, creditId, creditIdentifierId, profileId;
            int companyId, supplierId, typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var (company, acc2Cash, supplier, accToCr, type) = PaymentParties(tag);
                (debitId, creditId, creditIdentifierId, companyId, supplierId, typeId) = (acc2Cash.Id, accToCr.Id, accToCr.Master.Identifiers.Single().Id, company.Id, supplier.Id, type.Id);
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            foreach (var (amount, debit) in new[] { (0m, debitId.ToString()), (100m, ""), (100m, debitId.ToString()) })
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var name = typeof(PaymentTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                    // The card's fields as a browser posts them: the lookups by their ids, the intermediary bank's left empty.
                    var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.GeneralInfo.Type_SSL_Id", typeId.ToString() },
                        { "Entity.GeneralInfo.TrnNumber", "N" + tag }, { "Entity.Participants.InPrty_DDL_Id", companyId.ToString() }, { "Entity.Participants.AccToDb_SSL_Id", debit },
                        { "Entity.Participants.BenPrty_DDL_Id", supplierId.ToString() }, { "Entity.Participants.AccToCr_SSL_Id", creditId.ToString() }, { "Entity.Participants.CreID_SSL_Id", creditIdentifierId.ToString() },
                        { "Entity.TrnCcy_DDL_Id", "EUR" }, { "Entity.TrnAmount", amount.ToString() }, { "Entity.CntrvAmount", amount.ToString() }, { "Entity.TrnDate", "5/2/2024" }, { "Entity.SyncCashFlows", "True" },
                        { "Extenders[0].Value.IntrmBnkBIC", "" }, { "Extenders[0].Value.IntrmBnkBranchName", "" }, { "Extenders[0].Value.IntrmBnkZIP", "" }, { "Extenders[0].Value.IntrmBnkCountry_DDL_Id", "-1" },
                        { "Extenders[0].Value.IntrmBnkCity", "" }, { "Extenders[0].Value.IntrmBnkAddr1", "" }, { "Extenders[0].Value.IntrmBnkAddr2", "" }, { "Extenders[0].Value.Ver", "0" }, { "Extenders[0].Value.Id", "0" } };
                    var controller = SignedIn((PaymentTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "PaymentTransfer", profileId, form);
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    var card = Posted<Models.Payment.PaymentTransferVM>(controller);

                    IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                    var result = controller.Create(card);

                    var errors = string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage));
                    var refused = controller.ModelState.Where(p => p.Value.Errors.Count > 0).Select(p => p.Key).ToList();
                    CollectionAssert.AreEqual(amount == 0m ? new[] { "TrnAmount" } : debit == "" ? new[] { "AccToDb", "DebID" } : new string[0], refused, errors); // the missing field's message, on its field (and the missing debit identifier's warning)
                    Assert.AreEqual(refused.Count == 0, result is RedirectToRouteResult, errors); // back to the list when saved
                }
            using (IocContainer.BeginScope())
            {
                var saved = IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                Assert.AreEqual(new PaymentOrigin().Id, saved.Properties.TransactionType.Id);
                CollectionAssert.AreEquivalent(new[] { (debitId, true, "F" + tag, 100m) }, saved.CashFlows.Select(f => (f.Account.Id, f.IsDebit, f.FlowCode.Code, f.TrnAmount)).ToList());
            }
        }

        /// <summary>A payment transfer card whose beneficiary's account identifier is left empty (a warning, the optional rule's): refused on it, its page's script opening
        /// the warnings' dialog with it (its messages were drawn null: no base level of the manager declared the tag "Warnings"); posted on from the dialog
        /// (skipOptionalValidation) it is stored ToComplete with the warning's text (it was refused either way).</summary>
        [TestMethod]
        public void PaymentTransferCard_WithOnlyAWarning_IsRefusedOnIt_AndStoredToCompletePastIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, parties) = CardParties(tag, false, true);

            var refused = PostedCard(tag, profileId, parties, false);
            StringAssert.Contains(refused.Errors, BL.SR.CreditorAcctId + " " + BL.SR.ErrShouldNotBeEmpty);
            StringAssert.Contains(refused.Dialog, "openPopupOptionalWarningDialog(" + Environment.NewLine + "[\"" + MiroLin.Web.SR.OptionalValidationDialogTitle); // the warnings' messages, by their tags
            Assert.IsTrue(PostedCard(tag, profileId, parties, true).Saved);
            using (IocContainer.BeginScope())
            {
                var saved = IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                Assert.AreEqual(PaymentTransactionStatus.ToComplete, saved.LifecycleStatus);
                StringAssert.Contains(saved.Warnings, BL.SR.CreditorAcctId + " " + BL.SR.ErrShouldNotBeEmpty);
            }
        }

        /// <summary>A payment transfer card whose debit account has no identifier (the participants' DebID warning): refused on it, and stored ToComplete past
        /// it, not Ready (it was stored Ready: the tagged validation never walked the participants).</summary>
        [TestMethod]
        public void PaymentTransferCard_DebitAccountWithoutIdentifier_IsNotReady()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, parties) = CardParties(tag, true, false);

            Assert.IsFalse(PostedCard(tag, profileId, parties, false).Saved);
            Assert.IsTrue(PostedCard(tag, profileId, parties, true).Saved);
            using (IocContainer.BeginScope())
                Assert.AreEqual(PaymentTransactionStatus.ToComplete, IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag).LifecycleStatus);
        }

        /// <summary>A new payment transfer card whose debit account's identifier is not valid for its format (it has none: a warning of the payment setup's, tagged "Warnings"),
        /// posted on from the dialog: stored ToComplete with the warning's text in Warnings and among the stored warnings, as an edit stores them (Warnings kept the
        /// "PaymentTransferValidation" rules' text only, and a new record's warnings were not stored).</summary>
        [TestMethod]
        public void PaymentTransferCard_NewPastASetupWarning_IsStoredWithItsText()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, parties) = CardParties(tag, true, false, "D" + tag);

            Assert.IsTrue(PostedCard(tag, profileId, parties, true).Saved);
            using (IocContainer.BeginScope())
            {
                var saved = IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                Assert.AreEqual(PaymentTransactionStatus.ToComplete, saved.LifecycleStatus);
                StringAssert.Contains(saved.Warnings, BL.SR.ErrValueShouldBeValid);
                StringAssert.Contains(IocContainer.Get<MiroLin.Tech.BL.Warnings.IEntityWarningsRepository>().GetWarningsForEntityAsString(typeof(PaymentTransfer), saved.Id.ToString()), BL.SR.ErrValueShouldBeValid);
            }
        }

        /// <summary>A payment transfer stored ToComplete past its warning (its credit account without identifier), saved again once the account has one (in its format)
        /// and the transfer names it: Ready, without the warning's text (its stored warning was deleted, its text kept: the status was Ready before its warnings were cleared).</summary>
        [TestMethod]
        public void PaymentTransfer_SavedReadyOnceItsSetupIsComplete_KeepsNoWarningText()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, parties) = CardParties(tag, false, true);
            Assert.IsTrue(PostedCard(tag, profileId, parties, true).Saved);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var account = IocContainer.Get<IRepository<CounterPartyAccount, long>>().Queryable.Single(a => a.Code == "E" + tag);
                account.Format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.Single(f => f.Code == AccountFormat.DEF_FREE);
                account.Identifiers.Add(new BankAccountIdentifierCP { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm, IdentifierGroup = Guid.NewGuid(), Value = "E" + tag });
                Save<CounterPartyAccount, long>(account);
                var transfer = IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                transfer.Participants.CreID = (BankAccountIdentifierCP)account.Identifiers.Single();
                Save<PaymentTransfer, long>(transfer);
            }
            using (IocContainer.BeginScope())
            {
                var saved = IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                Assert.AreEqual((PaymentTransactionStatus.Ready, false, ""), (saved.LifecycleStatus, saved.HasWarnings, saved.Warnings ?? ""));
            }
        }

        /// <summary>PaymentParties and a profile for the card; a bare account (debit or credit) is another of its owner's, without identifier (or the debit one with
        /// <paramref name="debitIdentifier"/>, not valid for the format it has not).</summary>
        private static (long profileId, (long Debit, long Credit, int Company, int Supplier, int Type) parties) CardParties(string tag, bool bareDebit, bool bareCredit, string debitIdentifier = null)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var (company, acc2Cash, supplier, accToCr, type) = PaymentParties(tag);
                if (bareDebit)
                {
                    acc2Cash = new Account2Cash { Master = new Account { Code = "D" + tag, Description = "Account", AccOwner = company, Branch = ((Account)acc2Cash.Master).Branch, Currency = acc2Cash.Master.Currency } };
                    if (debitIdentifier != null)
                        ((Account)acc2Cash.Master).Identifiers.Add(new BankAccountIdentifierC { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm, IdentifierGroup = Guid.NewGuid(), Value = debitIdentifier });
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                }
                if (bareCredit)
                {
                    accToCr = new BRADEREX.Cash.BL.Setup.Accounts.AccountCounterParty2Cash { Master = new CounterPartyAccount { Code = "E" + tag, Description = "Supplier account", AccOwner = supplier, Branch = accToCr.Master.Branch, Currency = accToCr.Master.Currency } };
                    IocContainer.Get<IRepository<CounterPartyAccount, long>>().Update(new EntityWithExtenders<CounterPartyAccount, long> { Entity = accToCr.Master }.AddExtender(accToCr));
                }
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                return (IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id, (acc2Cash.Id, accToCr.Id, company.Id, supplier.Id, type.Id));
            }
        }

        /// <summary>The card posted as PaymentTransferCard_PostedTransfer_IsSavedWithItsFlow posts it (the identifiers left to the accounts', skipOptionalValidation
        /// when asked), in a request of its own as on the site (the tests' repositories, one a thread, keep the validation manager they made first, and its skip):
        /// whether it was saved, the card's errors and the script its page runs (the errors' highlighting and the warnings' dialog).</summary>
        private static (bool Saved, string Errors, string Dialog) PostedCard(string tag, long profileId, (long Debit, long Credit, int Company, int Supplier, int Type) p, bool skip)
        {
            (bool, string, string) posted = default;
            Exception failed = null;
            var request = new System.Threading.Thread(() => { try { posted = Post(); } catch (Exception e) { failed = e; } });
            request.Start();
            request.Join();
            return failed == null ? posted : throw failed;

            (bool, string, string) Post()
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var name = typeof(PaymentTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                    var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.GeneralInfo.Type_SSL_Id", p.Type.ToString() },
                        { "Entity.GeneralInfo.TrnNumber", "N" + tag }, { "Entity.Participants.InPrty_DDL_Id", p.Company.ToString() }, { "Entity.Participants.AccToDb_SSL_Id", p.Debit.ToString() },
                        { "Entity.Participants.BenPrty_DDL_Id", p.Supplier.ToString() }, { "Entity.Participants.AccToCr_SSL_Id", p.Credit.ToString() },
                        { "Entity.TrnCcy_DDL_Id", "EUR" }, { "Entity.TrnAmount", "100" }, { "Entity.CntrvAmount", "100" }, { "Entity.TrnDate", "5/2/2024" }, { "Entity.SyncCashFlows", "True" },
                        { "Extenders[0].Value.IntrmBnkBIC", "" }, { "Extenders[0].Value.IntrmBnkBranchName", "" }, { "Extenders[0].Value.IntrmBnkZIP", "" }, { "Extenders[0].Value.IntrmBnkCountry_DDL_Id", "-1" },
                        { "Extenders[0].Value.IntrmBnkCity", "" }, { "Extenders[0].Value.IntrmBnkAddr1", "" }, { "Extenders[0].Value.IntrmBnkAddr2", "" }, { "Extenders[0].Value.Ver", "0" }, { "Extenders[0].Value.Id", "0" } };
                    if (skip)
                        form.Add("skipOptionalValidation", "true");
                    var controller = SignedIn((PaymentTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "PaymentTransfer", profileId, form);
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    var card = Posted<Models.Payment.PaymentTransferVM>(controller);
                    IocContainer.Get<IUserSession>().CurrentUser = null;
                    var result = controller.Create(card);
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // System.Web started, the test's configuration kept
                    var page = new ViewContext { HttpContext = controller.HttpContext };
                    var script = MiroLin.Web.JavascriptHelper.Create(page);
                    MiroLin.Web.Extenders.ViewHelper.ServerErrorMessagesManagement(new HtmlHelper(page, new ViewPage { ViewData = controller.ViewData }), controller.ViewData["ModelState"] as System.Collections.Generic.List<object>, script);
                    return (result is RedirectToRouteResult, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)), script.InsertOnReady().ToHtmlString());
                }
            }
        }

        /// <summary>A sent payment transfer's Delete (its card's DeleteSingle) is refused on its status and answers the transfer's card, its view model,
        /// with the refusal (the stored transfer itself was drawn in the view model's card: InvalidCastException drawing its lookups).</summary>
        [TestMethod]
        public void PaymentTransferCard_DeleteOfASentTransfer_AnswersItsCardWithTheRefusal()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, _) = CardParties(tag + "P", false, false);
            var id = SavedPaymentTransfer(tag, profileId);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var transfer = IocContainer.Get<IRepository<PaymentTransfer, long>>().Get(id);
                transfer.LifecycleStatus = PaymentTransactionStatus.Sent;
                IocContainer.Get<IRepository<PaymentTransfer, long>>().Update(transfer);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = AreaController<PaymentTransferController>(typeof(PaymentTransferController), "PaymentTransfer", profileId);
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/PaymentTransfer/DeleteSingle", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));

                controller.DeleteSingle(id);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(controller.ViewData.Model, typeof(EntityWithExtenders<Models.Payment.PaymentTransferVM, long>));
                StringAssert.Contains(string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)), BL.SR.ErrTransactionWithStatusOtherThanToCompleteOrReadyCannotBeDeleted);
            }
        }

        /// <summary>A payment transfer stored ToComplete past its warning, its flow with its fee (a flow whose parent is the transfer's), is deleted from its card with its
        /// flows (it was judged by the save's rules, refused on its warning; past them its fee was left pointing at the deleted flow: foreign key violation).</summary>
        [TestMethod]
        public void PaymentTransferCard_DeleteOfAToCompleteTransferWithItsFee_DeletesItWithItsFlows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, parties) = CardParties(tag, false, true);
            Assert.IsTrue(PostedCard(tag, profileId, parties, true).Saved);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var transfer = IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                var flow = transfer.CashFlows.Single();
                id = transfer.Id;
                Save<CashFlow, long>(new CashFlow { Account = flow.Account, FlowCode = flow.FlowCode, IsDebit = true, Amount = 12.5m, TrnAmount = 12.5m, TrnCurrency = flow.TrnCurrency,
                    TrnDate = flow.TrnDate, ValueDate = flow.ValueDate, Description = "Fee " + tag, ParentFlow = flow });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = AreaController<PaymentTransferController>(typeof(PaymentTransferController), "PaymentTransfer", profileId);
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/PaymentTransfer/DeleteSingle", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));

                controller.DeleteSingle(id);
                System.Web.HttpContext.Current = null;

                Assert.AreEqual("", string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception?.Message)));
            }
            using (IocContainer.BeginScope())
            {
                Assert.IsNull(IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.SingleOrDefault(t => t.Id == id));
                Assert.IsFalse(IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Any(f => f.Description == "Fee " + tag));
                Assert.IsNull(IocContainer.Get<MiroLin.Tech.BL.Warnings.IEntityWarningsRepository>().GetWarningsForEntityAsString(typeof(PaymentTransfer), id.ToString()));
            }
        }

        /// <summary>A payment transfer's ticket printed from its list (the screen built on its view model) with a template for any type: the transfer is loaded and its number printed.</summary>
        [TestMethod]
        public void PaymentTransferList_GenerateTicket_PrintsTheTransfer()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, templateId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = "TKT" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                templateId = IocContainer.Get<IRepository<MiroLin.Tech.BL.Tickets.TicketTemplate, long>>().Update(new MiroLin.Tech.BL.Tickets.TicketTemplate { Code = "T" + tag, Description = "Any type",
                    ClassId = MiroLin.Tech.BL.Tickets.EntityClassId.Any.Id, Mode = MiroLin.Tech.BL.Tickets.TicketMode.FullEntity, GeneralInfoContent = "<p><data value=\"[[#X#GeneralInfo.TrnNumber]]\">N</data></p>" }).Id;
            }
            var id = SavedPaymentTransfer(tag, profileId);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var http = new ALRIMEX.Web.Tests.TestHttpContext(new Uri("http://localhost/Cash/PaymentTransfer/GenerateTicket"));
                var route = new System.Web.Routing.RouteData();
                route.DataTokens["area"] = "Cash";
                route.Values["controller"] = "PaymentTransfer";
                route.Values["action"] = "GenerateTicket";
                http.Request.RequestContext = new System.Web.Routing.RequestContext(http, route); // the list's extension the site routes the action to
                var controller = SignedIn((Controller)new ALRIMEX.Web.Main.Core.ControllerFactory.NextControllerFactory().CreateController(http.Request.RequestContext, "PaymentTransfer"), "PaymentTransfer", profileId);
                ((Controller)controller.GetType().GetProperty("MasterController").GetValue(controller)).ControllerContext = controller.ControllerContext; // the list's, as the request gives it
                var pdf = (FileContentResult)controller.GetType().GetMethod("GenerateTicket").Invoke(controller, new object[] { new[] { id }, "0", "0", templateId, null });
                StringAssert.Contains(System.Text.Encoding.GetEncoding(1252).GetString(pdf.FileContents), "N" + tag);
            }
        }

        /// <summary>A stored payment transfer's card, its flows recalculated as its flows grid asks: the grid of its flow (the generator's flows, not loaded with it, were walked once it was evicted: LazyInitializationException).</summary>
        [TestMethod]
        public void PaymentTransferCard_RecalculateFlows_AnswersItsFlows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            var id = SavedPaymentTransfer(tag, profileId);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = AreaController<PaymentTransferController>(typeof(PaymentTransferController), "PaymentTransfer", profileId);
                var card = IocContainer.Get<MiroLin.Web.ViewModels.IViewRepository<Models.Payment.PaymentTransferVM, long>>().GetWithExtenders(id, EagerLoadingMode.None);
                var grid = (Models.CashFlowsGeneration.TrnCashFlowsGridModel)((dynamic)controller.RecalculateFlows(card)).Model;
                Assert.AreEqual(100m, grid.Flows.Single().TrnAmount);
            }
        }

        /// <summary>Balancing and payment transfers share their number's unique column: the repository numbers them from one counter.</summary>
        [TestMethod]
        public void TransferNumbers_OfBothKinds_FollowOneCounter()
        {
            using (IocContainer.BeginScope())
            {
                var balancing = new BalancingTransfer();
                var payment = new PaymentTransfer();
                IocContainer.Get<BRADEREX.Cash.BL.Data.CashFlowsGeneration.ITransactionCashFlowsGeneratorBL<BalancingTransfer>>().SetTransactionNumber(balancing);
                IocContainer.Get<BRADEREX.Cash.BL.Data.CashFlowsGeneration.ITransactionCashFlowsGeneratorBL<PaymentTransfer>>().SetTransactionNumber(payment);
                Assert.AreEqual(long.Parse(balancing.GeneralInfo.TrnNumber) + 1, long.Parse(payment.GeneralInfo.TrnNumber));
            }
        }
    }
}
