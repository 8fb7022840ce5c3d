/*
 * Drives the DI area's web controllers, along with some from the general setup and account
 * authorization areas, in-process against the site's container and controller factory. It saves
 * real records first, then checks what the actions answer. Init builds the container from the
 * tenant's business modules plus the web assemblies and registers the site's web components.
 * CreateController then signs in a freshly saved user and builds each controller through the
 * site's factory, with a test HTTP context and route. Actions are called directly, or through Call
 * when the controller needs the logger a request would give it, Render turns views into text, and
 * tick-based codes keep records from clashing between runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.ExportImport.JSON;
using Newtonsoft.Json;
using RALRENEX.BL.Setup.Parties;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup;
using MiroLin.Tech.BL;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Tests;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace RALRENEX.Web.Tests
{
    /// <summary>The Batigest area as the site loads it (Startup's container and controller factory); needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    /// <summary>The DI area's controllers as the site joins them (its controller factory); needs PostgreSQL on 127.0.0.1:55432 (App.config).</summary>
    [TestClass]
    public partial class DIWebTests
    {
        /// <summary>
        /// Runs once for the class; the container and its registrations are static and shared by
        /// every test here, the deactivation card test included.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // The tenant configuration's business module names are joined with the web assemblies,
            // so the controllers of the site, general setup, Cash and account authorization areas
            // are found as well.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",MiroLin.Web,ALRIMEX.Web.Main,BRADEREX.GeneralSetup.Web,BRADEREX.Cash.Web,BRADEREX.AccAuthorization.BL,BRADEREX.AccAuthorization.Web");
            Model.InitializeContainer();
            // Startup's non-public static RegisterWebComponents is reached by reflection and given
            // the same component registry, after the container has been built.
            typeof(Startup).GetMethod("RegisterWebComponents", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            // Configuration is loaded inside a scope that closes right after.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>
        /// Builds a controller the way a request to area/controller/action would get it, area DI
        /// unless one is given. Each call saves a new profile and user and makes that user the
        /// session's current one, so a later call replaces the signed-in user.
        /// </summary>
        private static Controller CreateController(string controller, string action, string area = "DI")
        {
            // A personal profile with a tick-based code, so repeated calls within one test never
            // clash.
            var profile = new UserProfile { Code = "DIW" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            // The profile gets its PublicSXAUrlSetting value, the local host, before the save that
            // stores it.
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            IocContainer.Get<IRepository<UserProfile, long>>().Update(profile);
            // Saved: a card's save records its user in the audit revision.
            var user = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = profile.Code, PrivateProfile = profile });
            // The signed-in user is the saved user wrapped with a UserTechInfo extender, keyed by
            // its type, that links it to the profile.
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;

            var http = new TestHttpContext(new Uri("http://localhost/" + area + "/" + controller + "/" + action));
            var route = new RouteData();
            // The area goes in the data tokens and the controller and action in the route values,
            // where MVC reads them.
            route.DataTokens["area"] = area;
            route.Values["controller"] = controller;
            route.Values["action"] = action;
            var context = new RequestContext(http, route);
            // The request is handed its own RequestContext, so code reaching the route through the
            // request finds this one.
            http.Request.RequestContext = context;
            // The controller comes from the site's NextControllerFactory rather than from new, so
            // whatever that factory adds is present.
            var ctrl = (Controller)new NextControllerFactory().CreateController(context, controller);
            // No MVC pipeline runs, so the ControllerContext is set by hand; without it the
            // controller's Request, RouteData and HttpContext have nothing behind them.
            ctrl.ControllerContext = new ControllerContext(context, ctrl);
            return ctrl;
        }

        /// <summary>The DI parties' list answers a bank with its DI extension from the database.</summary>
        [TestMethod]
        public void PartyList_AnswersSavedPartyFromDatabase()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Dropping the leading tick digits keeps the code short and still unique per run.
                var code = "P" + DateTime.Now.Ticks.ToString().Substring(8);
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "DI bank" });
                // The DI extension is saved separately, with the bank as its master.
                IocContainer.Get<IRepository<PartyBase2DI, int>>().Update(new PartyBase2DI { Master = bank });

                var controller = (PartyBase2DIController)CreateController("PartyBase2DI", "_List");
                // Asks for one page of up to 1000 rows; the action's ContentResult text is the
                // list's JSON.
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                // The code appearing anywhere in the JSON is enough; the row's other columns are
                // not checked.
                StringAssert.Contains(json, code);
            }
        }

        /// <summary>The bank list's JSON export of its checked banks (each with its DI extension), imported back through the list's import
        /// with the details its dialog gives: the bank of an existing code replaced (its changed description), the other added under a new code.</summary>
        [TestMethod]
        public void BankList_ImportsItsJsonExport_ReplacingTheExistingCode_AndAddingTheNewOne()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "XI" + DateTime.Now.Ticks.ToString().Substring(8);
                var banks = IocContainer.Get<IRepository<Bank, int>>();
                var id = banks.Update(new Bank { Code = code, Description = "Exported bank" }).Id;
                // A second bank, carrying the DI extension the first lacks, is the one later
                // imported under a new code.
                var copied = banks.Update(new Bank { Code = code + "C", Description = "Copied bank" });
                IocContainer.Get<IRepository<Bank2DI, int>>().Update(new Bank2DI { Master = copied, Notes = "DI notes" });
                // new[] { id, copied.Id } is an int array, which params does not spread into
                // object[], so Call gets one argument and looks for an ExportChecked taking a
                // single parameter.
                var json = (FileContentResult)Call(CreateController("Bank", "ExportChecked", "Common"), "ExportChecked", new[] { id, copied.Id });
                // The dialog's details are keyed by each bank's id as text, mapped to its code;
                // the model is taken from the result's Model.
                var model = (JsonImportDetailsModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)Call(CreateController("Bank", "GetImportDetailsDialog", "Common"),
                    "GetImportDetailsDialog", new Dictionary<string, string> { [id.ToString()] = code, [copied.Id.ToString()] = code + "C" })).Model;
                // The copied bank is switched to be added as new under code + "N"; the first keeps
                // the action the dialog proposed, which the assertions expect to replace the
                // existing bank.
                model.Items[copied.Id.ToString()].ActionForEntity = ImportActionEnum.New;
                model.Items[copied.Id.ToString()].NewCode = code + "N";

                var controller = CreateController("Bank", "ImportEntitiesJSON", "Common");
                // The export's bytes, with the first bank's description changed to Imported bank,
                // are uploaded as Bank.json through a new controller context that keeps the route
                // data.
                controller.ControllerContext = new ControllerContext(new UploadContext(controller.Request.Url, "Bank.json",
                    Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(json.FileContents).Replace("Exported bank", "Imported bank"))), controller.RouteData, controller);
                // Here args are null and the serialized model, so Call matches an
                // ImportEntitiesJSON with two parameters; the JsonResult's Data is the model with
                // each item's result.
                var result = (JsonImportDetailsModel)((JsonResult)Call(controller, "ImportEntitiesJSON", null, JsonConvert.SerializeObject(model))).Data;

                // On failure the message joins every item's import errors.
                Assert.IsTrue(result.Items.Values.All(i => i.ImportResult == JsonImportResult.Succeeded), string.Concat(result.Items.Values.SelectMany(i => i.ImportErrorMessages)));
                // Replaced in place: the existing id now holds the edited description.
                Assert.AreEqual("Imported bank", banks.Get(id).Description);
                // Single fails if the new code was not created, or was created twice.
                var added = banks.Queryable.Single(b => b.Code == code + "N");
                Assert.AreEqual("Copied bank", added.Description);
                // The DI extension and its notes are expected on the new bank, under the new
                // bank's id; the ?. turns a missing extension into a failed comparison with null
                // instead of an exception.
                Assert.AreEqual("DI notes", IocContainer.Get<IRepository<Bank2DI, int>>().Get(added.Id)?.Notes);
            }
        }

        /// <summary>The action of the controller the site's factory gives for it, with the logger a request's BeginExecute gives it.</summary>
        private static object Call(Controller controller, string action, params object[] args)
        {
            // Logger is a non-public instance property of IxnedorBaseController, set by reflection
            // because no BeginExecute runs here.
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            // Invokes the first public method that has the action's name and as many parameters as
            // args, whichever GetMethods lists first; the arguments must already match that
            // method's parameter types.
            return controller.GetType().GetMethods().First(m => m.Name == action && m.GetParameters().Length == args.Length).Invoke(controller, args);
        }

        /// <summary>The rate update parameters' list answers a saved parameter set from the database.</summary>
        [TestMethod]
        public void RateUpdateParamsList_AnswersSavedParametersFromDatabase()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // These parameters are given no code, so the unique value goes in the description,
                // which the list's JSON must show.
                var code = "R" + DateTime.Now.Ticks.ToString().Substring(8);
                IocContainer.Get<IRepository<RALRENEX.BL.Setup.Transaction.RateUpdateParams, long>>()
                    .Update(new RALRENEX.BL.Setup.Transaction.RateUpdateParams { Description = code, CurrencyRates = true });

                var controller = (RateUpdateParamsController)CreateController("RateUpdateParams", "_List");
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                StringAssert.Contains(json, code);
            }
        }

        /// <summary>The credit lines' report where the user's default area is a region with no reference currency (a region's currency is
        /// optional): its quick filter of a filter the user saved with no reference currency answers, that currency left empty.</summary>
        [TestMethod]
        public void CreditLineReportQuickFilter_DefaultAreaWithoutReferenceCurrency_Answers()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "A" + DateTime.Now.Ticks.ToString().Substring(10);
                // The controller is created first because CreateController signs in the user whose
                // profile receives the default area setting.
                var controller = (CreditLineReportController)CreateController("CreditLineReport", "_ReloadQF");
                // The region is saved with no reference currency, the case under test.
                var region = IocContainer.Get<IRepository<CountryRegion, short>>().Update(new CountryRegion { Code = code, Description = "No reference currency" });
                IocContainer.Get<DefaultAreaSetting>().SetValueFor(region, MiroLin.Tech.BL.Settings.SettingDefLevel.User); // on the signed-in user's profile
                // SavedConfigSuffix is a non-public instance property read by reflection, so the
                // saved filter carries the suffix this controller looks for.
                var suffix = (string)controller.GetType().GetProperty("SavedConfigSuffix", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
                var filter = IocContainer.Get<IRepository<RALRENEX.BL.Data.Portlets.CreditLineReport.CreditLineReportFilter, long>>().Update(new RALRENEX.BL.Data.Portlets.CreditLineReport.CreditLineReportFilter
                    { Code = code, Profile = IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile, EntityPath = typeof(PaymentScheduleBase).FullName, EntityPathSuffix = suffix }); // as the portlet's save stores it

                // _ReloadQF takes the filter id as text; answering at all, with a ReferenceCcy
                // entry, is the check, the currency itself being left empty.
                StringAssert.Contains(((ContentResult)controller._ReloadQF(filter.Id.ToString(), null)).Content, "\"ReferenceCcy\"");
            }
        }

        /// <summary>A credit line saved the way its screen saves it (the line's repository, which checks the approval tickets) is read back.</summary>
        [TestMethod]
        public void CreditLine_SavedThroughItsRepositoryIsReadBack()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "L" + DateTime.Now.Ticks.ToString().Substring(8);
                // EUR is reused when present and otherwise created with two decimals, the same
                // get-or-create as EUR().
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "DI bank" });
                // The line's counterparty is the bank's DI extension, not the bank itself.
                var bank2DI = IocContainer.Get<IRepository<Bank2DI, int>>().Update(new Bank2DI { Master = bank });

                // Saved through IRepositoryExtended; the All flags leave the line unrestricted in
                // transaction types, companies, counterparties and accounts.
                IocContainer.Get<IRepositoryExtended<CreditLine, long>>().Update(new CreditLine { Code = code, Description = "Credit line", Amount = 1000M, Currency = eur,
                    CounterpartyBank = bank2DI, AllTrnTypes = true, AllCompanies = true, AllCounterparties = true, AllAccounts = true });

                // Read back through the plain repository, by its unique code.
                var saved = IocContainer.Get<IRepository<CreditLine, long>>().Queryable.Single(l => l.Code == code);
                Assert.AreEqual(1000M, saved.Amount);
                // The extension's id is expected to equal its bank's, so the counterparty is
                // compared with the bank id.
                Assert.AreEqual(bank.Id, saved.CounterpartyBank.Id);
            }
        }

        /// <summary>The treasury portlet's filter card saves a filter the portlet's way (its path and suffix) and reads it back.</summary>
        [TestMethod]
        public void TreasuryFilterCard_SavesTheFilterAndReadsItBack()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "F" + DateTime.Now.Ticks.ToString().Substring(8);
                var controller = (DiTreasuryFilterController)CreateController("DiTreasuryFilter", "Create");
                // The logger a request's BeginExecute gives the controller.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // SetPathAndSuffix ties the filter to the PaymentScheduleBase path and the
                // DiTreasuryPortler suffix; the dates are kept as text.
                var card = new EntityWithExtenders<DiTreasuryFilter, long> { Entity = new DiTreasuryFilter { Code = code, DateFrom = "2026-01-01", DateTo = "2026-12-31" } }
                    .SetPathAndSuffix(typeof(PaymentScheduleBase), "DiTreasuryPortler");
                // Create's result is not used; success is judged by what was saved.
                controller.Create(card);

                // Model errors are gathered only to explain a failed save in the assertion
                // message.
                var errors = controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage).ToList();
                // SingleOrDefault gives null when nothing was saved, so the assertion below
                // reports the errors instead of throwing.
                var saved = IocContainer.Get<IRepository<DiTreasuryFilter, long>>().Queryable.SingleOrDefault(f => f.Code == code);
                Assert.IsNotNull(saved, string.Join(" | ", errors));
                Assert.AreEqual("DiTreasuryPortler", saved.EntityPathSuffix);
                Assert.AreEqual("2026-12-31", saved.DateTo);
            }
        }

        /// <summary>A treasury portlet filter saved from the portlet with an end date, then saved again with the end date (optional) cleared:
        /// the saved filter has no end date.</summary>
        [TestMethod]
        public void TreasuryPortletFilter_SavedAgainWithItsEndDateCleared_HasNoEndDate()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "E" + DateTime.Now.Ticks.ToString().Substring(8);
                // Registered by name and as the default on the shared registry, it stays in place
                // for the class's later tests.
                Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>() // the saved filter clears the user's menu in the session
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("TreasuryPortletFilter").IsDefault());
                var controller = (DiTreasuryController)CreateController("DiTreasury", "SaveFilterConfiguration");
                // Builds the portlet's posted filter as JSON for the signed-in user's profile;
                // only the end date varies between the two saves.
                string Filter(string dateTo) => JsonConvert.SerializeObject(new { Code = code, ProfileId = IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile.Id.ToString(),
                    Totalization = "Account", DateType = "Value", ViewType = "Date", DateFrom = "2026-01-01", DateTo = dateTo });
                // The first save answers JSON holding the new filter's id, read dynamically and
                // cast to long.
                var id = (long)JsonConvert.DeserializeObject<dynamic>(((ContentResult)controller.SaveFilterConfiguration(Filter("2026-12-31"))).Content).id;
                // The next request carries filterId, so the second save is expected to go to the
                // filter just saved rather than create another.
                controller.ControllerContext = new ControllerContext(new TestHttpContext(controller.Request.Url, new System.Collections.Specialized.NameValueCollection { ["filterId"] = id.ToString() }), controller.RouteData, controller);

                // Empty text posts the cleared end date; the answer must report success.
                StringAssert.Contains(((ContentResult)controller.SaveFilterConfiguration(Filter(""))).Content, "\"succeed\"");
                // The session helper is cleared before the read, so Get does not answer an
                // instance held over from the saves.
                IocContainer.Get<MiroLin.BL.ISessionHelper>().Clear();
                Assert.IsNull(IocContainer.Get<IRepository<DiTreasuryFilter, long>>().Get(id).DateTo);
            }
        }

        /// <summary>The treasury portlet refuses a quick filter without its required values (start date, sub-categories, currencies,
        /// quotation place): no rows are loaded, the required-value message answers.</summary>
        [TestMethod]
        public void TreasuryPortletItems_RefuseAFilterWithoutItsRequiredValues()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (DiTreasuryController)CreateController("DiTreasury", "_Items");
                // No filter at all: all three arguments are null.
                var json = controller._Items(null, null, null).Content;

                // Checked from its start: no data, a zero total, and errors opening with the
                // required-value message.
                StringAssert.StartsWith(json, "{\"Data\":null,\"Total\":0,\"Errors\":\"" + MiroLin.BL.SR.ValidationErrPropRequired);
            }
        }

        /// <summary>A term deposit's card posted without its transaction currency is refused by the card's check (its controller's
        /// Validate, the card mapped onto the deposit) with the required-value message.</summary>
        [TestMethod]
        public void TermDepositCard_WithoutCurrencyIsRefusedWithItsMessage()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var start = new DateTime(2024, 1, 1);
                // The card is the view model wrapped as it is posted, with no TrnCcy set.
                var card = new EntityWithExtenders<RALRENEX.Web.Models.Transactions.ShortTerm.TermDepositVM, long> { Entity = new RALRENEX.Web.Models.Transactions.ShortTerm.TermDepositVM
                {
                    Properties = { TrnAmount = 1000m, TrnDate = start, StartDate = start, EndDate = start.AddYears(1) },
                    ScheduleModel = new RALRENEX.Web.Models.Schedule.TermDepositScheduleModel(false, start.AddYears(1)), // the card's (empty) schedule grid
                } };

                var controller = (TermDepositController)CreateController("TermDeposit", "Validate");
                // Validate answers JSON text instead of throwing or saving.
                var json = ((ContentResult)controller.Validate(card)).Content;

                StringAssert.Contains(json, "\"errorStatus\":\"failed\"");
                // The expected message is the required-value format filled with the transaction
                // currency's label.
                StringAssert.Contains(json, string.Format(MiroLin.BL.SR.ValidationErrPropRequired, BRADEREX.Cash.BL.SR.TrnCcy));
            }
        }

        /// <summary>A movable leasing posted to its card's Create (the card mapped onto the leasing, saved by its repository) is read back.</summary>
        [TestMethod]
        public void MovableLeasingCard_SavesTheLeasingAndReadsItBack()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "M" + DateTime.Now.Ticks.ToString().Substring(8);
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var start = new DateTime(2024, 1, 1);
                // A leasing type: its bank flows' codes, paid ones debit, the guarantee's repayment credit.
                var category = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Setup.FlowCategory, int>>().Update(new BRADEREX.Cash.BL.Setup.FlowCategory { Code = code, Description = "Leasing" });
                // Flow(direction) saves a flow subcategory and a flow code named code plus the
                // direction's name, e.g. code + "Debit", both in the one flow category, and wraps
                // the code as the bank flow data a type takes.
                BRADEREX.Cash.BL.Setup.Transaction.BankFlowData Flow(TrxDirection direction) => new BRADEREX.Cash.BL.Setup.Transaction.BankFlowData { Flw = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Setup.FlowCode, int>>().Update(new BRADEREX.Cash.BL.Setup.FlowCode { Code = code + direction, Description = "Leasing",
                    FlowSubcategory = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Setup.FlowSubcategory, int>>().Update(new BRADEREX.Cash.BL.Setup.FlowSubcategory { Code = code + direction, Description = "Leasing", FlowCategory = category, Direction = direction }) }) };
                // Two flow codes: paid for everything the lessee pays out, repaid for the
                // guarantee coming back.
                BRADEREX.Cash.BL.Setup.Transaction.BankFlowData paid = Flow(TrxDirection.Debit), repaid = Flow(TrxDirection.Credit);
                // Saved as a Financing type of the MovableLeasing sub-category, each of the type's
                // bank flows given one of the two codes.
                var type = IocContainer.Get<IRepository<RALRENEX.BL.Setup.Transaction.DITransactionType, int>>().Update(new RALRENEX.BL.Setup.Transaction.DITransactionType
                {
                    Code = code, Description = "Leasing", Category = RALRENEX.BL.Setup.Transaction.DITransactionCategory.Financing, SubCategory = RALRENEX.BL.Setup.Transaction.DITransactionSubCategory.MovableLeasing,
                    BankFlows = { Rent = paid, Charges = paid, Taxes = paid, IndemnityOfCancellation = paid, PenaltyML = paid, GuaranteePayment = paid, GuaranteeRepayment = repaid, Residual = paid },
                });
                // The company and counterparty are saved inline, each as the DI extension of a
                // newly saved company or bank.
                var card = new EntityWithExtenders<RALRENEX.Web.Models.Transactions.MovableLeasingVM, long> { Entity = new RALRENEX.Web.Models.Transactions.MovableLeasingVM
                {
                    GeneralInfo = { TrnNumber = code, Description = code, Type = type }, // numbered (the numbering's SQL is SQL Server's)
                    Properties = { TrnCcy = eur, TrnAmount = 1000m, TrnDate = start, StartDate = start, EndDate = start.AddYears(1) },
                    Interests = { MaturityDates = { Periodicity = RALRENEX.BL.Data.Transactions.TrnPeriodicity.Quarter, FirstDate = start.AddMonths(3) } },
                    Amortizations = { FictitiousLength = 4 },
                    Setup = { BankAccounts = false, Guaranty = { PaymentDate = start, RepaymentDate = start.AddYears(1) }, Residual = { PaymentDate = start.AddYears(1) } },
                    Participants = { Company = IocContainer.Get<IRepository<Company2DI, int>>().Update(new Company2DI { Master = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Lessee" }) }),
                        Counterparty = IocContainer.Get<IRepository<PartyBase2DI, int>>().Update(new PartyBase2DI { Master = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Lessor" }) }) },
                    ScheduleModel = new RALRENEX.Web.Models.Schedule.MovableLeasingScheduleModel(), // the card's (empty) schedule grid
                } };

                var controller = (MovableLeasingController)CreateController("MovableLeasing", "Create");
                // Given the same logger as Call gives, since no BeginExecute runs.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                controller.Create(card);

                var errors = controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage).ToList();
                // Found by description, which holds the unique code.
                var saved = IocContainer.Get<IRepository<RALRENEX.BL.Data.Transactions.MovableLeasing, long>>().Queryable.SingleOrDefault(l => l.GeneralInfo.Description == code);
                Assert.IsNotNull(saved, string.Join(" | ", errors));
                Assert.AreEqual(1000m, saved.Properties.TrnAmount);
                // A non-empty schedule shows the save went as far as calculating it.
                Assert.AreNotEqual(0, saved.Schedule.Count); // the schedule the save calculated
            }
        }

        /// <summary>The account authorizations' widget asked for with a nameless value in its address (a value without "=", as a cache
        /// breaker): the area's widgets action answers (no widget of that name: an empty one).</summary>
        [TestMethod]
        public void Widget_AskedForWithANamelessValue_Answers()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                var controller = (BRADEREX.AccAuthorization.Web.Controllers.WidgetsController)CreateController("Widgets", "GetWidget", "AccAuth");
                // The address adds a nameless value after widgetName, the case under test; the new
                // context keeps the route data.
                controller.ControllerContext = new ControllerContext(new TestHttpContext(new Uri(controller.Request.Url + "?widgetName=None&1700000000")), controller.RouteData, controller);

                // An unknown widget name must answer an empty partial view, not an error.
                Assert.IsInstanceOfType(controller.GetWidget("None"), typeof(MiroLin.Web.Extenders.EmptyPartialViewResult));
            }
        }

        /// <summary>The licensed areas' views (in the areas' Views folders) as their actions answer them: the account authorizations'
        /// batch creation templates (a dialog) and result, the letters' template choice and the letter in the designer, a term
        /// deposit's recalculated schedule.</summary>
        [TestMethod]
        public void LicensedAreasViews_AnswerThroughTheirActions()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "V" + DateTime.Now.Ticks.ToString().Substring(8);
                // The template's operation type is saved inline, and the template is saved only
                // after its Types are filled, each with Owner pointing back to it.
                var template = new BRADEREX.AccAuthorization.BL.Setup.BatchCreationTemplate { Description = code };
                template.Types.Add(new BRADEREX.AccAuthorization.BL.Setup.OperationTemplate { Owner = template, Currency = EUR(), LimitMax = 1000m,
                    OperationType = IocContainer.Get<IRepository<BRADEREX.AccAuthorization.BL.Setup.AccountOperationType, short>>().Update(new BRADEREX.AccAuthorization.BL.Setup.AccountOperationType { Code = code, Description = "Transfers" }) });
                IocContainer.Get<IRepository<BRADEREX.AccAuthorization.BL.Setup.BatchCreationTemplate, long>>().Update(template);
                IocContainer.Get<IRepository<BRADEREX.AccAuthorization.BL.Letters.LetterUserTemplate, int>>().Update(new BRADEREX.AccAuthorization.BL.Letters.LetterUserTemplate { Description = code, GeneralInfoTemplateContent = "<p>Letter " + code + "</p>" });
                var letter = IocContainer.Get<IRepository<BRADEREX.AccAuthorization.BL.Letters.AccAuthLetter, long>>().Update(new BRADEREX.AccAuthorization.BL.Letters.AccAuthLetter { Description = code });
                // SiteViews.Folders is static, so these two shared view folders stay added for
                // later renders in the run.
                SiteViews.Folders.AddRange(new[] { "BRADEREX.AccAuthorization.Web/Views/AccAuth/Shared", "RALRENEX.Web/Views/DI/Shared" });
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new SiteViews());
                // Both account authorization controllers come from the AccAuth area.
                var batch = (BRADEREX.AccAuthorization.Web.Controllers.AccAuthSingleSignatureBatchController)CreateController("AccAuthSingleSignatureBatch", "GetBatchTemplates", "AccAuth");
                var letters = (BRADEREX.AccAuthorization.Web.Controllers.AccAuthLettersController)CreateController("AccAuthLetters", "ShowLetter", "AccAuth");
                var routes = new RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                letters.Url = new UrlHelper(letters.ControllerContext.RequestContext, routes); // a request's (the letter's action checks its return address)
                var deposit = (TermDepositController)CreateController("TermDeposit", "RecalculateSchedule");
                var start = new DateTime(2024, 1, 1);
                // The schedule's actions are linked through the controllers of the request being served.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/DI/TermDeposit/RecalculateSchedule", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));

                // Each template is expected as a link built from its id, showing its description.
                StringAssert.Contains(Render(batch, batch.GetBatchTemplates()), "/batchcreatebytemplate/" + template.Id + "\">" + code + "</a>");
                // An empty batch creator still draws the result list.
                StringAssert.Contains(Render(batch, batch.BatchCreate(new EntityWithExtenders<BRADEREX.AccAuthorization.Web.Models.AccountAuthorization.AccAuthBatchCreator, long> { Entity = new BRADEREX.AccAuthorization.Web.Models.AccountAuthorization.AccAuthBatchCreator() })), "<ul class=\"batch-created\">");
                // The template choice lists the letter template by its description, as a
                // templateName value.
                StringAssert.Contains(Render(letters, letters.ShowTemplateTypes(letter.Id)), "name=\"templateName\" value=\"" + code + "\"");
                // The chosen template's content, carrying the unique code, appears in the drawn
                // letter.
                StringAssert.Contains(Render(letters, letters.ShowLetter(new List<long> { letter.Id }, code, false, false)), "Letter " + code);
                StringAssert.Contains(Render(deposit, deposit.RecalculateSchedule(new EntityWithExtenders<RALRENEX.Web.Models.Transactions.ShortTerm.TermDepositVM, long> { Entity = new RALRENEX.Web.Models.Transactions.ShortTerm.TermDepositVM
                    { Properties = { TrnCcy = EUR(), TrnAmount = 1000m, TrnDate = start, StartDate = start, EndDate = start.AddYears(1) }, ScheduleModel = new RALRENEX.Web.Models.Schedule.TermDepositScheduleModel(false, start.AddYears(1)) } })), "<td>1000</td>"); // the principal its recalculation gives
                // Reset so later tests do not run under this request's context.
                System.Web.HttpContext.Current = null;
            }
        }

        /// <summary>A credit line's card under a user culture of three decimal digits, then of none: its fees grid's amount column
        /// asks at least one smallest unit of that culture (0.01 was asked with three digits; no digits threw while configuring).</summary>
        [TestMethod]
        public void CreditLineCardFeesGrid_MinimumIsOneSmallestUnitOfTheCulture()
        {
            // One scope for the whole loop; the finally clears the cached culture even when an
            // assertion fails.
            using (IocContainer.BeginScope())
                try
                {
                    // Worked: three decimal digits give a smallest unit of 10^-3 = 0.001, and zero
                    // digits give 1.
                    foreach (var (digits, min) in new[] { (3, "min: 0.001,"), (0, "min: 1,") })
                    {
                        // Cultures from GetCultureInfo are read-only; the clone can take a new
                        // NumberDecimalDigits.
                        var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.GetCultureInfo("en-US").Clone();
                        culture.NumberFormat.NumberDecimalDigits = digits;
                        // The changed culture goes into the CurrentUserCultureInfo cache entry
                        // before the configurator is created.
                        PerUsageOperationCache.SetValue("CurrentUserCultureInfo", culture);
                        // CardParameters gives the CreditLine controller's create card parameters;
                        // the configurator is disposed after each culture.
                        using (var configurator = ViewModelFactory.CreateViewModelConfigurator(typeof(RALRENEX.Web.Models.CreditLines.CreditLineViewModelConfigurator), CardParameters("CreditLine")))
                        {
                            configurator.Apply();
                            // An empty metadata object to receive what the field attributes write.
                            var metadata = new ModelMetadata(new EmptyModelMetadataProvider(), null, null, typeof(object), null);
                            // Only the TableFieldAttribute attributes of the Fees grid on the
                            // card's Entity are processed.
                            foreach (var field in ViewModelFactory.GetViewModelConfigurationTypeFrom(configurator).PropertyiesDescriptors.Single(d => d.OwnerPropertyName == "Entity" && d.PropertyName == "Fees").Attributes.OfType<TableFieldAttribute>())
                                field.Process(metadata);
                            // The assertion message is the digit count, naming which culture
                            // failed.
                            StringAssert.StartsWith((string)metadata.AdditionalValues["FieldName_Amount_KendoValidation"], min, digits.ToString());
                        }
                    }
                }
                finally { PerUsageOperationCache.ClearCurrentUserCultureInfoCache(); }
        }

        /// <summary>A movable leasing's card: its change-currency quotation place and the rate it fills are shown together under a
        /// currency renegotiation and skipped together otherwise (the quotation place was skipped exactly when the rate was shown).</summary>
        [TestMethod]
        public void MovableLeasingCard_ChangeCurrencyQuotationPlaceAndRate_ShownUnderCurrencyRenegotiationOnly()
        {
            // One configurator and its descriptors serve both properties and both renegotiation
            // types.
            using (IocContainer.BeginScope())
            using (var configurator = ViewModelFactory.CreateViewModelConfigurator(typeof(RALRENEX.Web.Models.Transactions.MovableLeasingVmConfigurator), CardParameters("MovableLeasing")))
            {
                configurator.Apply();
                var descriptors = ViewModelFactory.GetViewModelConfigurationTypeFrom(configurator).PropertyiesDescriptors;
                // Builds a card with the given renegotiation type and asks whether any skip
                // attribute on the Setup property applies to it.
                bool Skipped(string property, RALRENEX.BL.Data.Transactions.RenegotiationType type)
                {
                    var card = new EntityWithExtenders<RALRENEX.Web.Models.Transactions.MovableLeasingVM, long> { Entity = new RALRENEX.Web.Models.Transactions.MovableLeasingVM { RenegotiationType = type } };
                    // The helper's view data holds the card, for conditions that read the view
                    // data rather than the Setup passed to them.
                    var helper = new HtmlHelper(new ViewContext(), new ViewPage { ViewData = new ViewDataDictionary(card) });
                    // Skip attributes are matched by type name; each counts through its condition
                    // function over the helper and Setup or, when it has none, through its fixed
                    // AttributeValue.
                    return descriptors.Single(d => d.OwnerPropertyName == "Entity.Setup" && d.PropertyName == property).Attributes.OfType<ConditionalAttribute>()
                        .Where(a => a.GetType().Name == "SkipAttribute").Any(a => a.ConditionFunc?.Invoke(helper, card.Entity.Setup) ?? a.AttributeValue);
                }

                // Both properties must be shown together under ChangeCurrency and skipped together
                // under None.
                foreach (var property in new[] { "ChangeCcyQP", "ChangeCcyRate" })
                {
                    Assert.IsFalse(Skipped(property, RALRENEX.BL.Data.Transactions.RenegotiationType.ChangeCurrency), property);
                    Assert.IsTrue(Skipped(property, RALRENEX.BL.Data.Transactions.RenegotiationType.None), property);
                }
            }
        }

        /// <summary>The parameters the card controller of this name gives its create card's configurator.</summary>
        private static BaseViewModelVariationParameters CardParameters(string controller) =>
            (BaseViewModelVariationParameters)typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetMethod("GetVMVariationParameters", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(CreateController(controller, "Create"), new object[] { true, "" });

        /// <summary>
        /// Get-or-create: EUR is read, and created with two decimals only when absent.
        /// </summary>
        private static Currency EUR() => IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });

        /// <summary>The action's result as the site writes it (its view found by the view engines).</summary>
        private static string Render(Controller controller, ActionResult result)
        {
            // The response output is pointed at a string writer, so whatever the result writes is
            // captured.
            var output = new System.IO.StringWriter();
            controller.HttpContext.Response.Output = output;
            // ExecuteResult finds the view through the registered engines and writes it into that
            // writer.
            result.ExecuteResult(controller.ControllerContext);
            return output.ToString();
        }
    }
}
