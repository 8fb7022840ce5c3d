/*
 * Drives the Cash area's controllers as the site would and checks their answers against the
 * database configured in App.config. Each test saves its own data in one container scope, with
 * functional-right checks disabled and no user. The data's codes carry digits from the clock, so
 * rows from earlier runs don't match. A second scope then signs a user in through SignedIn and
 * calls a list, card, report or balancing action, and the test inspects the JSON, model state,
 * redirect, file or stored rows. Init must run once before any test to build the container and the
 * site's MVC settings, and NewRequest clears the per-thread HTML helper before each test. Save,
 * PaymentSetup, PaymentParties and BalancingParties build the entities that several tests share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.Web.Models;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models.CardModel;
using Newtonsoft.Json.Linq;
using ALRIMEX.Web.Tests;

namespace BRADEREX.Cash.Web.Tests
{
    /// <summary>The Cash area's grids as the site serves them; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public partial class CashGridTests
    {
        /// <summary>
        /// Runs once before the class's tests, and its order matters. Lifestyles are chosen before
        /// the container is built, and AssembliesToInspect is set before InitializeContainer. The
        /// site's web components go onto the built container before InitCfg runs in a scope.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Components get thread-bound lifestyles instead of per-request ones. A component
            // therefore lives as long as the test's thread, which is why NewRequest resets the
            // HTML helper and one test saves on a thread of its own.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // The HTML encoder the site's Web.config gives: outside a web server, System.Web would look it up in a web
            // configuration of its own on the first encoding (a calculated column's), and the test's settings would be lost.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            // Only assemblies whose names contain one of these parts are inspected for components.
            // An assembly left out of this list has none of its controllers or repositories in the
            // container.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.Cash.BL,MiroLin.Web,ALRIMEX.Web.Main,BRADEREX.GeneralSetup.Web,BRADEREX.Cash.Web");
            Model.InitializeContainer();
            // The site's start (Global.asax): its web components, the area's controllers among them.
            typeof(ALRIMEX.Web.Main.Startup).GetMethod("RegisterWebComponents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
            // The screens offer the actions the rights' policies allow: none is set here, so every action is offered.
            FluentSecurity.SecurityConfigurator.Configure(c => c.Advanced.IgnoreMissingConfiguration());
            // The site's model binding (Global.asax): the cards' metadata, the binder, its dates and the cards' extenders.
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider();
            ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder();
            // One binder instance serves both DateTime and DateTime?, so the cards' posted dates
            // and nullable dates are parsed by the same rules.
            ModelBinders.Binders[typeof(DateTime)] = ModelBinders.Binders[typeof(DateTime?)] = new MiroLin.Web.Binders.DateTimeModelBinder();
            ModelBinders.Binders[typeof(IDictionary<Type, MiroLin.BL.IEntityExtender>)] = new MiroLin.Web.Binders.ExtendersBinder();
        }

        /// <summary>A test's own request: the helper a card's property group hands its layout (the site's lives for its request, the
        /// tests' for their thread) is not the previous test's card's.</summary>
        [TestInitialize]
        public void NewRequest()
        {
            // The scope is only needed to reach the container. The helper itself has the thread's
            // lifestyle and outlives the scope, so setting it to null is what gives each test a
            // fresh one.
            using (IocContainer.BeginScope())
                IocContainer.Get<MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.IHtmlHelperContainer>().HtmlHelper = null;
        }

        /// <summary>The flow categories' controller as the area's installer registers it.</summary>
        private static BaseEditController<FlowCategory, FlowCategory, int, FlowCategoryIndexModel, ConfiguredCardModel<FlowCategoryViewModelConfigurator>, FlowCategoryRights> FlowCategoryController(long profileId)
        {
            // The edit helper is wrapped in a Lazy, so it is resolved only when the controller
            // first uses it. That happens inside whatever scope is current then, which is the
            // test's second scope.
            var controller = new BaseEditController<FlowCategory, FlowCategory, int, FlowCategoryIndexModel, ConfiguredCardModel<FlowCategoryViewModelConfigurator>, FlowCategoryRights>(
                new Lazy<IBaseEditControllerHelper<FlowCategory, FlowCategory, int>>(() => IocContainer.Get<IBaseEditControllerHelper<FlowCategory, FlowCategory, int>>()));
            return SignedIn(controller, "FlowCategory", profileId);
        }

        /// <summary>The controller in a request to its _List (or its card's post, with the form's fields), the user of that profile signed in.</summary>
        private static T SignedIn<T>(T controller, string name, long profileId, System.Collections.Specialized.NameValueCollection form = null) where T : Controller
        {
            // Without a form the URL is the list's _List path. With a form it is the Create path,
            // and TestHttpContext carries the fields so that FormValueProvider in Posted can read
            // them.
            var http = new TestHttpContext(new Uri("http://localhost/Cash/" + name + (form == null ? "/_List" : "/Create")), form);
            var route = new RouteData();
            // The route values name the controller and the _List action whether or not a form is
            // given; only the URL above changes with the form.
            route.Values["controller"] = name;
            route.Values["action"] = "_List";
            // MVC keeps the area in DataTokens. Putting it there makes the URLs and route values
            // the controller builds fall under Cash.
            route.DataTokens["area"] = "Cash";
            controller.ControllerContext = new ControllerContext(http, route, controller);
            // The profile must already be stored, because the tests save it in their first scope.
            // Get reads it again in the current scope.
            var profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId);
            // The user is built in memory and never saved; only its profile is a stored entity.
            var user = new User { Code = "cash", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            // The UserTechInfo extender repeats the user and the profile. Code that reads the
            // profile either through PrivateProfile or through the extender's PersPrfl finds the
            // same one.
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            // From here on, actions called on this thread run as this user until a test sets
            // CurrentUser back to null.
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;
            return controller;
        }

        [TestMethod]
        public void FlowCategoryList_AnswersTheCategoriesFromTheDatabaseInCodeOrder()
        {
            // For example, if Ticks prints as 638123456789012345, Substring(8) keeps 6789012345.
            // The codes become K6789012345A and so on, different on every run.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The categories are saved out of code order (C, then A, then B). An answer sorted
                // A, B therefore shows the list's own ordering, not the insertion order.
                foreach (var (code, description) in new[] { ("K" + tag + "C", "Financing"), ("K" + tag + "A", "Operations"), ("K" + tag + "B", "Investments") })
                    IocContainer.Get<IRepository<FlowCategory, int>>().Update(new FlowCategory { Code = code, Description = description });
                // The profile's code uses all the ticks, so every test saves a profile of its own.
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The column name is computed the way the list names its Code column, so the
                // filter targets the column the controller actually reads.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<FlowCategory>(c => c.Code)).GetColumnName();
                // Three categories match the tagged prefix, but the page holds two. Total must
                // still count 3, while Data holds only the first two codes.
                var request = new DataSourceRequest
                {
                    Page = 1, PageSize = 2,
                    Filters = { new FilterDescriptor(code, Kendo.Mvc.FilterOperator.StartsWith, "K" + tag) }
                };

                // _List answers a ContentResult whose JSON is preceded by "while(1);". The prefix
                // is cut off by its length before parsing.
                var result = (ContentResult)FlowCategoryController(profileId)._List(request, null, null);
                var json = JObject.Parse(result.Content.Substring("while(1);".Length));

                Assert.AreEqual(3, (int)json["Total"]);
                CollectionAssert.AreEqual(new[] { "K" + tag + "A", "K" + tag + "B" }, json["Data"].Select(r => (string)r["Code"]).ToArray());
            }
        }

        [TestMethod]
        public void CommissionList_AnswersTheSavedCommissionsInCodeOrder()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // EUR has a fixed id and the database is shared across runs, so it is read first
                // and saved only when absent. Tagged entities need no such check.
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Fees", Direction = TrxDirection.Debit,
                    FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Bank fees" }) });
                foreach (var code in new[] { "M" + tag + "C", "M" + tag + "A", "M" + tag + "B" })
                {
                    // Each commission gets the tagged subcategory, EUR, the Number fee type and
                    // one fixed step of 5, all saved with it by Save.
                    var commission = new Commission { Code = code, Description = "Transfer fee", FlowSubcategory = subcategory, Currency = eur, Fees = CommissionFeeType.Number };
                    commission.FixedSteps.Add(new FixedStep { Value = 5m });
                    Save<Commission, int>(commission);
                }
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Commission>(c => c.Code)).GetColumnName();
                // The same paging case as the flow categories: three tagged commissions, two per
                // page, so Total is 3 and Data holds M…A and M…B.
                var request = new DataSourceRequest { Page = 1, PageSize = 2, Filters = { new FilterDescriptor(code, Kendo.Mvc.FilterOperator.StartsWith, "M" + tag) } };
                // The controller is built directly with a lazy helper, as FlowCategoryController
                // does, rather than resolved by component name.
                var controller = SignedIn(new CommissionController(new Lazy<IBaseEditControllerHelper<Commission, Commission, int>>(
                    () => IocContainer.Get<IBaseEditControllerHelper<Commission, Commission, int>>())), "Commission", profileId);

                var json = JObject.Parse(((ContentResult)controller._List(request, null, null)).Content.Substring("while(1);".Length));

                Assert.AreEqual(3, (int)json["Total"]);
                CollectionAssert.AreEqual(new[] { "M" + tag + "A", "M" + tag + "B" }, json["Data"].Select(r => (string)r["Code"]).ToArray());
            }
        }

        /// <summary>The manual reconciliation page's actions, through the controller the area's installer registers: the configuration panel's buttons without saving as a condition.</summary>
        [TestMethod]
        public void ManualRcnActions_OfferTheConfigurationPanelButSavingAsACondition()
        {
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The component name combines the controller type with the area named by the
                // module data on WindsorIocInstaller. Resolving by it gives the controller as the
                // area's installer registered it, with its dependencies filled.
                var name = MiroLin.Web.Extenders.TypeExtension.GetModuleControllerComponentName(typeof(Controllers.ManualRcn.ManualRcnController),
                    MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                // The container answers IIxnedorBaseController, which is cast to the concrete
                // type; a different component under that name makes the cast throw.
                var controller = SignedIn((Controllers.ManualRcn.ManualRcnController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "ManualRcn", profileId);
                var actions = new MiroLin.Web.Models.UserActionsModel();

                // FillActionsPublic fills the model with the page's actions. With no rights policy
                // configured in Init, nothing is withheld for lack of rights.
                controller.FillActionsPublic(actions);

                var ids = actions.UserActionsList.Select(a => a.ActionHtmlId).ToList();
                // IsSubsetOf lets the page offer other actions as well; only these five must be
                // among them.
                CollectionAssert.IsSubsetOf(new[] { "action-open-configuration", "action-apply-configuration", "action-save-configuration", "action-saveas-alert", "action-delete-configuration" }, ids);
                // Saving as an alert is offered, but saving as a condition must not be.
                CollectionAssert.DoesNotContain(ids, "action-saveas-condition");
                var save = actions.UserActionsList.Single(a => a.ActionHtmlId == "action-save-configuration");
                Assert.AreEqual(("SaveFilterConfiguration", "Cash", "ManualRcn"), (save.Url, save.ControllerRouteValues["area"], save.ControllerRouteValues["controller"]));
            }
        }

        /// <summary>The card's parameter as the site binds the posted form: the action's parameter "entity", the form's fields without prefix.</summary>
        private static EntityWithExtenders<T, long> Posted<T>(Controller controller) where T : class, IEntity<long>
        {
            // Binds the type the cards' Create actions take, the entity wrapped with its
            // extenders.
            var type = typeof(EntityWithExtenders<T, long>);
            // FallbackToEmptyPrefix lets the binder read the fields without the "entity" prefix,
            // so a field such as Entity.TrnAmount binds to the wrapper's Entity. The ModelState is
            // the controller's own, so binding errors show up in the same ModelState the tests
            // inspect after Create.
            var binding = new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true,
                ModelState = controller.ModelState, ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } };
            // GetBinder answers the binder registered for the type, or the DefaultBinder that Init
            // sets, and BindModel builds the wrapper from the posted form.
            return (EntityWithExtenders<T, long>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, binding);
        }

        /// <summary>
        /// Update serves new entities as well as changed ones. Its return value is the stored
        /// entity, whose Id the callers read.
        /// </summary>
        private static T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : IEquatable<TId> =>
            IocContainer.Get<IRepository<T, TId>>().Update(entity);

        /// <summary>The payment setup a transfer's parties are checked on (BRADEREX.Cash.BL's PaymentCompanyValidator, PaymentBankBranchValidator, the account identifiers' IsAccountIdValid;
        /// without it the transfer has warnings): a company and a branch in France, each with its identifier (the branch's a BIC), and the free-form format of their accounts.</summary>
        private static (Company company, BankBranch branch, AccountFormat format) PaymentSetup(string tag)
        {
            // France has a fixed id shared across runs, so it is read first and saved only when
            // absent, like EUR.
            var france = IocContainer.Get<IRepository<Country, string>>().Get("FR") ?? Save<Country, string>(new Country { Id = "FR", Description = "France" });
            // Finds the identifier type by its code, or saves one with a maximum length of 35. The
            // code is then wrapped in a new Identifier, so the types are shared across runs while
            // each identifier is new.
            Identifier Identifier(string type, string code) => new Identifier { IdentifierCode = code, Type = IocContainer.Get<IRepository<IdentifierType, short>>().Queryable.FirstOrDefault(t => t.Code == type)
                ?? Save<IdentifierType, short>(new IdentifierType { Code = type, Description = type, MaxLength = 35 }) };
            var company = new Company { Code = "C" + tag, Description = "Company", Country = france };
            // The company's identifier is marked Main and carries the company's own tagged code.
            company.Identifiers.Add(new OrganizationIdentifierC { Main = true, Identifier = Identifier("SIREN-FR", "C" + tag) });
            var branch = new BankBranch { Code = "BR" + tag, Description = "Branch", Country = france, Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) };
            // The branch's identifier is the same fixed BIC value in every run; only the branch's
            // code is tagged.
            branch.Identifiers.Add(new OrganizationIdentifierBB { Main = true, Identifier = Identifier("BIC", "BNPAFRPP") });
            // The free-form account format is shared. It is found by AccountFormat.DEF_FREE, or
            // saved independent of IBAN with free form supported, so that the accounts' FreeForm
            // identifiers fit their format.
            var format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(f => f.Code == AccountFormat.DEF_FREE)
                ?? Save<AccountFormat, short>(new AccountFormat { Code = AccountFormat.DEF_FREE, Description = "Free form", IbanIndependent = true, FreeFormSupported = true, FreeFormat = "BCAN[34,LNU]" });
            // Company and branch are saved after their identifiers are attached, so the
            // identifiers are stored with them. The format is returned as found or saved.
            return (Save<Company, int>(company), Save<BankBranch, int>(branch), format);
        }

        /// <summary>A payment transfer's parties: the company and the supplier (in France), their accounts (each with its identifier) in one branch, in euros, and a payment type debiting its flow.</summary>
        private static (Company company, Account2Cash accToDb, CounterParty supplier, BRADEREX.Cash.BL.Setup.Accounts.AccountCounterParty2Cash accToCr, BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType type) PaymentParties(string tag)
        {
            var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
            var (company, branch, format) = PaymentSetup(tag);
            // The company account takes its owner, branch and format from PaymentSetup. Its
            // identifier's value is the account's own code, which is unique to the run.
            var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = company, Branch = branch, Currency = eur, Format = format } };
            ((Account)acc2Cash.Master).Identifiers.Add(new BankAccountIdentifierC { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm, IdentifierGroup = Guid.NewGuid(), Value = "A" + tag });
            // Account2Cash is an extender of the Account. It is stored together with its Account
            // through the AccountBaseCompany repository, wrapped in EntityWithExtenders.
            IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
            var supplier = Save<CounterParty, int>(new CounterParty { Code = "P" + tag, Description = "Supplier", Country = company.Country });
            // The supplier's account follows the same pattern, but with a CounterPartyAccount, its
            // extender and a BankAccountIdentifierCP.
            var accToCr = new BRADEREX.Cash.BL.Setup.Accounts.AccountCounterParty2Cash { Master = new CounterPartyAccount { Code = "Q" + tag, Description = "Supplier account", AccOwner = supplier, Branch = branch, Currency = eur, Format = format } };
            accToCr.Master.Identifiers.Add(new BankAccountIdentifierCP { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm, IdentifierGroup = Guid.NewGuid(), Value = "Q" + tag });
            IocContainer.Get<IRepository<CounterPartyAccount, long>>().Update(new EntityWithExtenders<CounterPartyAccount, long> { Entity = accToCr.Master }.AddExtender(accToCr));
            // The debit flow code sits under a debit subcategory and its category, all tagged, and
            // the payment type below takes it as DbFlow.
            var debitFlow = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Payment", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Payments",
                Direction = TrxDirection.Debit, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) });
            // A Payment category type whose DbFlow is the code above; PaymentTransferList sets it
            // as the transfer's type.
            var type = Save<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>(new BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType { Code = "T" + tag, Description = "Supplier payment",
                Category = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionCategory.Payment, DbFlow = debitFlow });
            // Returns the entities themselves, so callers must use them within the same scope that
            // saved them.
            return (company, acc2Cash, supplier, accToCr, type);
        }

        [TestMethod]
        public void CashFlowList_ThroughTheAreaInstallersController_AnswersTheSavedFlow()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                // A bank and branch without country or identifiers; the flows' list needs only the
                // account to belong to them.
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var account = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur };
                var acc2Cash = new Account2Cash { Master = account };
                // The account and its Account2Cash extender are stored in one Update, and the flow
                // below points at the extender.
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(acc2Cash));
                var category = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" });
                // The subcategory's direction is Undefined. The flow's own IsDebit (false here)
                // marks it as a receipt.
                var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts", FlowCategory = category, Direction = TrxDirection.Undefined });
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Customer receipt", FlowSubcategory = subcategory });
                // A fixed day. The list is filtered on the description, so the day only has to be
                // valid for the flow.
                var day = new DateTime(2024, 5, 2);
                // A credit of 100 in EUR on the tagged account. The amount and the transaction
                // amount agree because the account is in EUR too.
                Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, TrnDate = day, ValueDate = day, Description = "Receipt " + tag });
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the flows' grid reads the direction symbols from it
                    Save<UserProfile, long>(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // This time the component name is derived from the entity type CashFlow, through
                // the extension form of GetModuleControllerComponentName.
                var name = typeof(CashFlow).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((Controllers.CashFlowController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "CashFlow", profileId);
                var description = new EntityViewColumnParameter(PropertyPathInfo.New<CashFlow>(c => c.Description)).GetColumnName();
                // IsEqualTo on the tagged description matches exactly one flow, so Total must be
                // 1.
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(description, Kendo.Mvc.FilterOperator.IsEqualTo, "Receipt " + tag) } };

                var json = JObject.Parse(((ContentResult)controller._List(request, null, null)).Content.Substring("while(1);".Length));

                Assert.AreEqual(1, (int)json["Total"]);
                StringAssert.Contains(json["Data"][0].ToString(), "F" + tag); // its flow code's column
            }
        }

        /// <summary>The bank transactions' list (the dashboards name its controller) through the area installer's controller.</summary>
        [TestMethod]
        public void BankTransactionList_ThroughTheAreaInstallersController_AnswersTheSavedTransaction()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                // The account is built together with its extender and stored through the
                // AccountBaseCompany repository, as in the flows' test.
                var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur } };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                // The bank transaction's type, matched later in the row's JSON by its tagged code.
                var btc = Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined });
                var day = new DateTime(2024, 5, 2);
                // A credit of 100 in EUR, with EUR also as the countervalue currency.
                Save<BankTransaction, long>(new BankTransaction { Account = acc2Cash, BTC = btc, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, CntrvCurrency = eur, TrnDate = day, ValueDate = day, Description = "Transfer " + tag });
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the grid reads the direction symbols from it
                    Save<UserProfile, long>(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The controller's component name comes from the BankTransaction type and the
                // area's name.
                var name = typeof(BankTransaction).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((BankTransactionController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BankTransaction", profileId);
                var description = new EntityViewColumnParameter(PropertyPathInfo.New<BankTransaction>(c => c.Description)).GetColumnName();
                // Filtered on the tagged description, so exactly one transaction matches.
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(description, Kendo.Mvc.FilterOperator.IsEqualTo, "Transfer " + tag) } };

                var json = JObject.Parse(((ContentResult)controller._List(request, null, null)).Content.Substring("while(1);".Length));

                Assert.AreEqual(1, (int)json["Total"]);
                StringAssert.Contains(json["Data"][0].ToString(), "T" + tag); // its transaction type's column
            }
        }

        /// <summary>The account list of cash accounts (the dashboards' bank accounts portlet) through the area's controller.</summary>
        [TestMethod]
        public void Account2CashList_ThroughTheAreaInstallersController_AnswersTheSavedAccount()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var account = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur };
                // The account is saved with a fresh Account2Cash extender and no balances or
                // flows; the list must still show it.
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(new Account2Cash { Master = account }));
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(Account2Cash).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((Account2CashController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "Account2Cash", profileId);
                // The path goes through Master, because the account's code lives on the Account,
                // not on its Account2Cash extender.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Account2Cash>(a => a.Master.Code)).GetColumnName();
                // Equality on the tagged code finds just this account.
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(code, Kendo.Mvc.FilterOperator.IsEqualTo, "A" + tag) } };

                var json = JObject.Parse(((ContentResult)controller._List(request, null, null)).Content.Substring("while(1);".Length));

                Assert.AreEqual(1, (int)json["Total"]);
                StringAssert.Contains(json["Data"][0].ToString(), "BR" + tag); // its branch's column
            }
        }

        /// <summary>The bank account analysis refuses a filter without accounts, banks, companies or currencies, with its message.</summary>
        [TestMethod]
        public void BankAccountAnalysisItems_RefusesAFilterWithoutEntities()
        {
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = MiroLin.Web.Extenders.TypeExtension.GetModuleControllerComponentName(typeof(BankAccountAnalysisController),
                    MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((BankAccountAnalysisController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BankAccountAnalysis", profileId);

                // An empty filter selects no accounts, banks, companies or currencies. Items must
                // then set the response status to 400 and add the message under the model-level
                // key "".
                controller.Items(new BankAccountAnalysisRptFilter());

                Assert.AreEqual(400, controller.Response.StatusCode);
                // The message compared is the resource string itself, so a change to its text
                // doesn't break the test.
                CollectionAssert.Contains(controller.ModelState[""].Errors.Select(e => e.ErrorMessage).ToList(), BRADEREX.Cash.BL.SR.ValidationErrSelectAtLeastOneEntity);
            }
        }

        /// <summary>The bank account analysis answers the rows of a complete filter without the premiums' flow codes (its items, validating
        /// without tags, ran every rule, the premiums' tagged GeneratePremiums among them, and answered 400 on TCrCd and TDbCd).</summary>
        [TestMethod]
        public void BankAccountAnalysisItems_CompleteFilterWithoutPremiumsCodes_AnswersItsRows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            BankAccountAnalysisRptFilter filter;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The account's own currency serves as both the report's and the reference
                // currency.
                var account = CashAccount(tag);
                var eur = account.Master.Currency;
                // Selects by accounts, with just this one, and a tagged quotation place from EUR
                // to USD. USD is read or saved like EUR.
                filter = new BankAccountAnalysisRptFilter { SelectBy = SelectBy.Accounts, Accounts = { account }, RptCcy = eur, RefCcy = eur,
                    QuotationPlace = Save<QuotationPlace, int>(new QuotationPlace { Code = "Q" + tag, Description = "Place", MainCurrency = eur,
                        CurrenciesTo = { IocContainer.Get<IRepository<Currency, string>>().Get("USD") ?? Save<Currency, string>(new Currency { Id = "USD", Description = "Dollar", DecimalsNumber = 2 }) } }) };
                profileId = NewProfile();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = AreaController<BankAccountAnalysisController>(typeof(BankAccountAnalysisController), "BankAccountAnalysis", profileId);

                // A valid filter answers a JsonResult. An invalid one would leave errors in
                // ModelState, which the assertion below prints.
                var result = (JsonResult)controller.Items(filter);

                // Each error is printed with its key, so a failing run names the offending fields,
                // such as TCrCd or TDbCd.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage))));
                // The result's data is serialized so that the account's code can be found whatever
                // the shape of the rows.
                StringAssert.Contains(Newtonsoft.Json.JsonConvert.SerializeObject(result.Data), "A" + tag);
            }
        }

        /// <summary>The accounts' predefined view of discrepancies by transaction date (viewId 3): its calculated discrepancy column, the bank balance less the cash flows' balance, in the list's rows.</summary>
        [TestMethod]
        public void Account2CashDiscrepancyView_ListsTheBankBalanceLessTheCashBalance()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var account = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur };
                var acc2Cash = new Account2Cash { Master = account };
                // Only the cash side is saved for this account; no bank balance or bank
                // transaction is stored.
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(acc2Cash));
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts", Direction = TrxDirection.Undefined,
                    FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) });
                var day = new DateTime(2024, 5, 2);
                // A credit of 100 on the cash side and no bank balance. The discrepancy, the bank
                // balance less the cash balance, is 0 − 100 = −100.
                Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, TrnDate = day, ValueDate = day, Description = "Receipt " + tag });
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(Account2Cash).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((Account2CashController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "Account2Cash", profileId);
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Account2Cash>(a => a.Master.Code)).GetColumnName();
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(code, Kendo.Mvc.FilterOperator.IsEqualTo, "A" + tag) } };

                // The third argument "3" selects the predefined view, and Single requires exactly
                // one row for the tagged account.
                var row = JObject.Parse(((ContentResult)controller._List(request, null, "3")).Content.Substring("while(1);".Length))["Data"].Single();

                // The calculated column's property path, read from its configuration, is the key
                // the row is stored under in the JSON.
                var discrepancy = new Models.Setup.Account2CashCalcFieldConfig().DiscrepancyForTransactionDate.Column.GetPropertyPathInfo().PropertyPathFromRoot;
                // A dotted path such as X.Y.Z becomes the JSON path ['X']['Y']['Z'], so each part
                // is read as one level of nesting.
                Assert.AreEqual(-100m, (decimal)row.SelectToken("['" + string.Join("']['", discrepancy.Split('.')) + "']"));
            }
        }

        [TestMethod]
        public void BankBalanceRecordsList_ThroughTheSitesController_AnswersTheSavedRecord()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur } };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                // An initial bank balance record of 250 on the account, found again by its tagged
                // notes.
                Save<AccountBalanceBnk, long>(new AccountBalanceBnk { Acc = acc2Cash, BalTp = MiroLin.Tech.BL.BalanceEngine.BalRecordType.Initial, AmountI = 250m, TrnDate = new DateTime(2024, 5, 2), ValueDate = new DateTime(2024, 5, 2), Notes = "Opening " + tag });
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The name is built by hand: the area, the controller, "#" and the entity's full
                // type name, all lower-cased.
                var controller = SignedIn((AccountBalanceBnkController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                    ("Cash/AccountBalanceBnk#" + typeof(AccountBalanceBnk).FullName).ToLowerInvariant()), "AccountBalanceBnk", profileId);
                // Filtered on the notes column, which holds the tagged text.
                var notes = new EntityViewColumnParameter(PropertyPathInfo.New<AccountBalanceBnk>(c => c.Notes)).GetColumnName();
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(notes, Kendo.Mvc.FilterOperator.IsEqualTo, "Opening " + tag) } };

                var json = JObject.Parse(((ContentResult)controller._List(request, null, null)).Content.Substring("while(1);".Length));

                Assert.AreEqual(1, (int)json["Total"]);
                StringAssert.Contains(json["Data"][0].ToString(), "A" + tag); // its account's column
            }
        }

        /// <summary>A cash flow posted through its card (the controller the area's installer registers) is saved.</summary>
        [TestMethod]
        public void CashFlowCard_PostedFlow_IsSavedAndReadBack_AndRefusedWithoutItsAccount()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long accountId, profileId;
            int flowCodeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur } };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                // The id is read after the save, so that the posted form can name the account by
                // it.
                accountId = acc2Cash.Id;
                flowCodeId = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts", Direction = TrxDirection.Undefined,
                    FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) }).Id;
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            // Two posts, each in a scope of its own with a new controller. The first has an empty
            // account id and must be refused on Account. The second has the real id and must be
            // saved.
            foreach (var account in new[] { "", accountId.ToString() })
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    // The card's fields as a browser posts them: the lookups by their ids, the disabled Currency and Amount left out.
                    var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.Account_SSL_Id", account },
                        { "Entity.FlowCode_SSL_Id", flowCodeId.ToString() }, { "Entity.TrnCurrency_DDL_Id", "EUR" }, { "Entity.TrnAmount", "55" }, { "Entity.TrnDate", "5/2/2024" }, { "Entity.ValueDate", "5/2/2024" },
                        { "Entity.Description", "Card " + tag }, { "Entity.Number", "1" }, { "Entity.AppliedRate", "0.00" }, { "Entity.RecState", "NotReconciled" }, { "Entity.Status", "Original" },
                        { "Entity.UseInBalanceVal", "true" }, { "Entity.UseInBalanceTrn", "true" } };
                    // The controller is resolved again on each pass, so the second post doesn't
                    // reuse the first one's ModelState.
                    var name = typeof(CashFlow).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                    var controller = SignedIn((Controllers.CashFlowController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "CashFlow", profileId, form);
                    // Logger is a non-public property of IxnedorBaseController. Actions called
                    // directly skip the BeginExecute that would set it, so it is set here by
                    // reflection.
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    // Binds the form as the site would, with errors landing in the controller's
                    // ModelState.
                    var card = Posted<Models.CashFlowModels.CashFlowVM>(controller);

                    IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                    var result = controller.Create(card);

                    // errors joins every message for the assertion's text, and refused lists the
                    // ModelState keys that hold errors.
                    var errors = string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage));
                    var refused = controller.ModelState.Where(p => p.Value.Errors.Count > 0).Select(p => p.Key).ToList();
                    // With the empty account, the refusal must be exactly the key Account. With
                    // the real one there must be no key at all.
                    CollectionAssert.AreEqual(account == "" ? new[] { "Account" } : new string[0], refused, errors); // the missing field's message, on its field
                    Assert.AreEqual(account != "", result is RedirectToRouteResult, errors); // back to the list when saved
                }
            using (IocContainer.BeginScope())
            {
                // Single works because the refused post stored nothing.
                var saved = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Single(f => f.Description == "Card " + tag);
                // Both amounts are 55. TrnAmount comes from the form; Amount was left out of it
                // and was filled by the save.
                Assert.AreEqual((accountId, 55m, 55m), (saved.Account.Id, saved.TrnAmount, saved.Amount));
            }
        }

        /// <summary>A balancing transfer's parties: two accounts of one company (each with its identifier and their payment setup: without, the transfer has warnings), a balancing type with its debit and credit flow codes; and a user's profile.</summary>
        private static (long debitId, long creditId, int typeId, long profileId) BalancingParties(string tag)
        {
            // Only ids leave the scope, and callers read the entities again in their own scopes.
            long debitId, creditId, profileId;
            int typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                // PaymentSetup gives both accounts an identified owner and branch, and the
                // free-form format their identifiers need.
                var (company, branch, format) = PaymentSetup(tag);
                // Select is lazy, and ToList runs it in order. A<tag> is saved first as the debit
                // account, and P<tag> second as the credit account.
                var accounts = new[] { "A" + tag, "P" + tag }.Select(code =>
                {
                    var acc2Cash = new Account2Cash { Master = new Account { Code = code, Description = "Account", AccOwner = company, Branch = branch, Currency = eur, Format = format } };
                    ((Account)acc2Cash.Master).Identifiers.Add(new BankAccountIdentifierC { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm, IdentifierGroup = Guid.NewGuid(), Value = code });
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                    return acc2Cash.Id;
                }).ToList();
                (debitId, creditId) = (accounts[0], accounts[1]);
                // Each call saves a new category, a subcategory of the given direction, and a flow
                // code, all tagged with the letter passed. For example, Code("D", Debit) saves
                // KD<tag>, then SD<tag>, then D<tag>.
                FlowCode Code(string code, TrxDirection direction) => Save<FlowCode, int>(new FlowCode { Code = code + tag, Description = "Flow", FlowSubcategory = Save<FlowSubcategory, int>(
                    new FlowSubcategory { Code = "S" + code + tag, Description = "Flows", Direction = direction, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + code + tag, Description = "Flows" }) }) });
                // The balancing type's debit flow D<tag> and credit flow C<tag> are the codes the
                // saved transfer's cash flows must carry.
                typeId = Save<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>(new BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType { Code = "T" + tag, Description = "Balancing",
                    Category = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionCategory.Balancing, DbFlow = Code("D", TrxDirection.Debit), CrFlow = Code("C", TrxDirection.Credit) }).Id;
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            return (debitId, creditId, typeId, profileId);
        }

        /// <summary>A balancing transfer posted through its card (the form's fields through the site's model binder, the controller the area's installer registers) is saved with its debit and credit flows.</summary>
        [TestMethod]
        public void BalancingTransferCard_PostedTransfer_IsSavedWithItsFlows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (debitId, creditId, typeId, profileId) = BalancingParties(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(BRADEREX.Cash.BL.Data.Payment.BalancingTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                // The card's fields as a browser posts them: the lookups by their ids, the currency and countervalues the server's.
                var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.GeneralInfo.Type_SSL_Id", typeId.ToString() },
                    { "Entity.GeneralInfo.TrnNumber", "N" + tag }, { "Entity.Participants.AccToDb_SSL_Id", debitId.ToString() }, { "Entity.Participants.AccToCr_SSL_Id", creditId.ToString() }, { "Entity.TrnAmount", "70" },
                    { "Entity.TrnDate", "5/2/2024" }, { "Entity.CntrvAmount", "0" }, { "Entity.CntrvAmountCre", "0" }, { "Entity.AppliedRate", "0.00" }, { "Entity.TrnIsDebit", "True" }, { "Entity.CntrvIsDebit", "True" },
                    { "Entity.CntrvIsDebitCre", "False" }, { "Entity.SyncCashFlows", "True" }, { "Entity.IsDetailsDirty", "False" }, { "Entity.Origin.Id", "3" }, { "Entity.TransactionType.Id", "4" }, { "Entity.LifecycleStatus", "ToComplete" } };
                // SignedIn is given the form, so the request carries these fields to Posted's
                // FormValueProvider.
                var controller = SignedIn((BalancingTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BalancingTransfer", profileId, form);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // The form is bound into the transfer's view model, as the site's binder would do
                // it.
                var card = Posted<Models.Payment.BalancingTransferVM>(controller);

                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var result = controller.Create(card);

                // The joined messages show which validations failed if the post was refused.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult)); // back to the list
            }
            using (IocContainer.BeginScope())
            {
                // The transfer is read back in a new scope by its tagged number.
                var saved = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Data.Payment.BalancingTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                // AreEquivalent ignores order. The expected flows are a debit on the debit account
                // with D<tag> and a credit on the credit account with C<tag>.
                CollectionAssert.AreEquivalent(new[] { (debitId, true, "D" + tag), (creditId, false, "C" + tag) },
                    saved.CashFlows.Select(f => (f.Account.Id, f.IsDebit, f.FlowCode.Code)).ToList());
            }
        }

        /// <summary>A spot exchange posted through its card keeps the transaction type chosen on it and gets a flow on each account.</summary>
        [TestMethod]
        public void SpotExchangeCard_PostedDeal_IsSavedWithItsTypeAndFlows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long initialId, cntrvId, profileId;
            int typeId, companyId, counterpartyId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var usd = IocContainer.Get<IRepository<Currency, string>>().Get("USD") ?? Save<Currency, string>(new Currency { Id = "USD", Description = "Dollar", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" });
                companyId = company.Id;
                counterpartyId = Save<Company, int>(new Company { Code = "X" + tag, Description = "Bank counterparty" }).Id;
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                // Saves a cash account in the given currency for the one company and branch, and
                // returns the extender's id.
                long Acc(string code, Currency ccy)
                {
                    var acc2Cash = new Account2Cash { Master = new Account { Code = code, Description = "Account", AccOwner = company, Branch = branch, Currency = ccy } };
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                    return acc2Cash.Id;
                }
                (initialId, cntrvId) = (Acc("U" + tag, usd), Acc("E" + tag, eur));
                FlowCode Code(string code, TrxDirection direction) => Save<FlowCode, int>(new FlowCode { Code = code + tag, Description = "Flow", FlowSubcategory = Save<FlowSubcategory, int>(
                    new FlowSubcategory { Code = "S" + code + tag, Description = "Flows", Direction = direction, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + code + tag, Description = "Flows" }) }) });
                // A spot-exchange type of the Buy subcategory, with debit flow D<tag> and credit
                // flow C<tag>.
                typeId = Save<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>(new BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType { Code = "T" + tag, Description = "Spot buy",
                    Category = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionCategory.SpotExchange, SubCategory = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionSubCategory.Buy,
                    DbFlow = Code("D", TrxDirection.Debit), CrFlow = Code("C", TrxDirection.Credit) }).Id;
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(BRADEREX.Cash.BL.Data.Exchange.SpotExchange).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((SpotExchangeController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "SpotExchange", profileId);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // The card's fields as the model binder sets them: the lookups by their ids.
                var card = IocContainer.Get<MiroLin.Web.ViewModels.IViewRepository<Models.Exchange.SpotExchangeVM, long>>().CreateNewTemplateWithAllExtenders();
                // The entities are read in this scope, so the card refers to instances of the same
                // session that Create saves in.
                card.Entity.Type = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>>().Get(typeId);
                card.Entity.TrnNumber = "N" + tag;
                card.Entity.Company = IocContainer.Get<IRepository<Company, int>>().Get(companyId);
                card.Entity.Counterparty = IocContainer.Get<IRepository<Company, int>>().Get(counterpartyId);
                card.Entity.InitialAccount = IocContainer.Get<IRepository<Account2Cash, long>>().Get(initialId);
                card.Entity.CntrvAccount = IocContainer.Get<IRepository<Account2Cash, long>>().Get(cntrvId);
                card.Entity.TrnCcy = IocContainer.Get<IRepository<Currency, string>>().Get("USD");
                (card.Entity.TrnAmount, card.Entity.AppliedRate, card.Entity.CntrvAmount) = (100m, 0.9m, 90m);
                card.Entity.TrnDate = card.Entity.DeliveryDate = new DateTime(2024, 5, 2);

                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var result = controller.Create(card);

                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult)); // back to the list
            }
            using (IocContainer.BeginScope())
            {
                // Read back in a new scope by the tagged number; the type must be the one chosen
                // on the card.
                var saved = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Data.Exchange.SpotExchange, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                Assert.AreEqual("T" + tag, saved.GeneralInfo.Type.Code);
                // The expected flows, in any order: the USD initial account with C<tag> and 100,
                // and the EUR countervalue account with D<tag> and 90.
                CollectionAssert.AreEquivalent(new[] { (initialId, "C" + tag, 100m), (cntrvId, "D" + tag, 90m) },
                    saved.CashFlows.Select(f => (f.Account.Id, f.FlowCode.Code, f.TrnAmount)).ToList());
            }
        }

        /// <summary>A spot exchange's flow of no transaction amount, mapped to its card's flows table: the row is drawn without a rate.</summary>
        [TestMethod]
        public void SpotExchangeCardFlows_AFlowOfNoAmount_IsMappedWithoutARate()
        {
            using (IocContainer.BeginScope())
            {
                // Everything here is built in memory and nothing is saved; only the mapping is
                // exercised.
                var eur = new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 };
                var flow = new CashFlow { TrnAmount = 0m, Amount = 0m, IsDebit = true, TrnCurrency = eur, Account = new Account2Cash { Master = new Account { Code = "E", Currency = eur } } };

                // Maps the flow with the view models' shared mapper into the row that the spot
                // exchange card's flows table draws.
                var row = MiroLin.Web.ViewModels.ViewModelHelper.Mapper.Map<Models.CashFlowsGeneration.TrnCashFlowVM<Models.Exchange.SpotExchangeVM>>(flow);

                // A zero transaction amount leaves the rate null, while the formatted amount is
                // still filled.
                Assert.IsNull(row.CcyRate);
                Assert.IsNotNull(row.FormattedTrnAmount);
            }
        }

        /// <summary>The discrepancy analysis report of an account, exported by its report controller (as the site registers it) through the report class of Cash.Reporting.Crystal.</summary>
        [TestMethod]
        public void DiscrepancyAnalysisReport_ExportsTheAccountsDaysAsPdf()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long accountId, profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company " + tag });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag, Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag }) });
                // The code and the description are both tagged, because the PDF's account line
                // shows both.
                var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = company, Branch = branch, Currency = eur } };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                accountId = acc2Cash.Id;
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts", Direction = TrxDirection.Undefined,
                    FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) });
                // A credit of 100 dated today on the account, to appear in the report.
                Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, TrnDate = DateTime.Today, ValueDate = DateTime.Today, Description = "Receipt " + tag });
                // The report's template, as the Cash module's initializer stores it.
                CrystalReportManager.ReportStore<CashBsdReport, CashBsdReportFileStore>("DiscrepancyAnalysisReport.rpt", new CashBsdReport
                    { Code = "DiscrepansyAnalysisReport", Description = "Discrepancy Analysis Report", MainEntity = typeof(DiscrepancyAnalysisReportModel).FullName });
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The name is built by hand from the report's filter type, not from an entity
                // type.
                var controller = (DiscrepancyAnalysisReportController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                    ("Cash/DiscrepancyAnalysisReport#" + typeof(DiscrepancyAnalysisRptFilter).FullName).ToLowerInvariant());
                // SignedIn's return value is ignored, because it sets the context on this same
                // controller instance.
                SignedIn(controller, "DiscrepancyAnalysisReport", profileId);
                // The request's logger, as the controller's BeginExecute takes it.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // The bank side is the calculated balance and the cash side the treasury balance,
                // for the one account added next.
                var filter = new DiscrepancyAnalysisRptFilter { BankBalanceProvider = BankBalanceProvider.CalculatedBalance, CashBalanceType = CashBalanceType.Treasury };
                filter.Accounts.Add(IocContainer.Get<IRepository<Account2Cash, long>>().Get(accountId));

                // GetReport answers the exported file as a FileStreamResult.
                var file = (FileStreamResult)controller.GetReport(filter);
                // ISO-8859-1 maps every byte to one character, so the PDF's binary parts don't
                // break the text searches below.
                var pdf = new System.IO.StreamReader(file.FileStream, System.Text.Encoding.GetEncoding("ISO-8859-1")).ReadToEnd();

                Assert.AreEqual("application/pdf", file.ContentType);
                StringAssert.StartsWith(pdf, "%PDF-1.4");
                // The PDF names the report class that exported it.
                StringAssert.Contains(pdf, "(DiscrepancyAnalysisReport) '"); // the report class of Cash.Reporting.Crystal
                // The account's line shows the code, the description and the code again, spaced as
                // the report lays it out.
                StringAssert.Contains(pdf, "(A" + tag + " / Account " + tag + "    A" + tag + "    ");

                // The same report run as a heavy job through its handler, as the batch-task host runs it (no user): its PDF is stored as a report execution result.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The filter is saved so that the job can load it by id, since the job's
                // parameters carry only that id.
                var filterId = IocContainer.Get<IReportFilterRepository<DiscrepancyAnalysisRptFilter>>().SaveFilter(filter, typeof(Account2Cash), null).Id;
                // The handler is resolved by its full type name, as a job handler is looked up.
                var handler = (BRADEREX.Cash.BL.Handlers.RunDiscrepancyAnalysisReportHandler)IocContainer.Get<MiroLin.Tech.BL.BatchTasks.IJobHandler>(typeof(BRADEREX.Cash.BL.Handlers.RunDiscrepancyAnalysisReportHandler).FullName);
                // The answer text ends with the stored result's id after its last space. That id
                // is parsed out and the stored result is read back.
                var result = handler.HandleJob(handler.SerializeParamsTyped(new MiroLin.Tech.BL.BatchTasks.BatchTasksParams<long> { Id = filterId }), new MiroLin.Tech.BL.BatchTasks.HeavyJob(), null);
                var stored = IocContainer.Get<IRepository<ReportExecutionResult, long>>().Get(long.Parse(result.Substring(result.LastIndexOf(' ') + 1)));
                // The stored file's prepared content must also begin with the PDF header.
                StringAssert.StartsWith(System.Text.Encoding.ASCII.GetString(stored.FileStore.GetContentPrepared()), "%PDF-1.4");
            }
        }

        /// <summary>A report's template stored as the Cash module's initializer stores it is a row of the report files' list (its read answered the
        /// count and no row: the list joins the file's attachment type, and the template's file had none).</summary>
        [TestMethod]
        public void CashBsdReportFileStoreList_ListsATemplateStoredByTheInitializer()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // Stores a template file under a tagged code and description, as the initializer
                // stores its templates.
                CrystalReportManager.ReportStore<CashBsdReport, CashBsdReportFileStore>("ClaimLetterTemplate.rpt", new CashBsdReport { Code = "R" + tag, Description = "Report " + tag, MainEntity = "Model" });
                profileId = NewProfile();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().EndSession(); // the list's request reads in a session of its own
                // The filter goes through the file store's description, the text saved with the
                // template.
                var description = new EntityViewColumnParameter(PropertyPathInfo.New<CashBsdReportFileStore>(f => f.FileStore.Description)).GetColumnName();
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(description, Kendo.Mvc.FilterOperator.IsEqualTo, "Report " + tag) } };
                var name = typeof(CashBsdReportFileStore).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                // Resolved by the area's component name and cast to the generic file-store
                // controller for this report type.
                var controller = SignedIn((ALRIMEX.Web.Main.Controllers.AttachmentController.BaseFileStoreController<CashBsdReportFileStore, CashBsdReport>)
                    IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "CashBsdReportFileStore", profileId); // as the area's installer names it
                var json = JObject.Parse(((ContentResult)controller._List(request, null, null)).Content.Substring("while(1);".Length));

                // Asserts the count of rows, not Total, with the whole JSON as the failure
                // message.
                Assert.AreEqual(1, json["Data"].Count(), json.ToString());
            }
        }

        /// <summary>Automatic balancing of all accounts on a pivot, through the area's controller: the account's balance goes to the pivot.</summary>
        [TestMethod]
        public void AutomaticBalancing_AllAccounts_ProposesTheTransferToThePivotAndTheBalancesAfterIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long pivotId, profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                // Both accounts belong to the one company, in EUR. A<tag> is built first and
                // P<tag> second.
                var accounts = new[] { "A" + tag, "P" + tag }.Select(code =>
                {
                    var acc2Cash = new Account2Cash { Master = new Account { Code = code, Description = "Account", AccOwner = company, Branch = branch, Currency = eur } };
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                    return acc2Cash;
                }).ToList();
                // P<tag> is the pivot that receives the balance, and A<tag> holds the balance to
                // move.
                pivotId = accounts[1].Id;
                FlowCode Code(string code, TrxDirection direction) => Save<FlowCode, int>(new FlowCode { Code = code + tag, Description = "Flow", FlowSubcategory = Save<FlowSubcategory, int>(
                    new FlowSubcategory { Code = "S" + code + tag, Description = "Flows", Direction = direction, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + code + tag, Description = "Flows" }) }) });
                // A credit of 100 today gives A<tag> a balance of 100, while the pivot has none.
                Save<CashFlow, long>(new CashFlow { Account = accounts[0], FlowCode = Code("F", TrxDirection.Undefined), IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, TrnDate = DateTime.Today, ValueDate = DateTime.Today, Description = "Receipt " + tag });
                // A balancing type is needed by the filter below. Its flow codes are saved, but
                // the proposal is checked only by its accounts and amount.
                Save<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>(new BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType { Code = "T" + tag, Description = "Balancing",
                    Category = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionCategory.Balancing, DbFlow = Code("D", TrxDirection.Debit), CrFlow = Code("C", TrxDirection.Credit) });
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = MiroLin.Web.Extenders.TypeExtension.GetModuleControllerComponentName(typeof(AutomaticBalancingController),
                    MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((AutomaticBalancingController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "AutomaticBalancing", profileId);
                // EUR, value dates and the tagged balancing type; the company is added next.
                var filter = new AutomaticBalancingFilter { Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR"), DateType = BRADEREX.Cash.BL.Data.CPW.CashDateType.Value,
                    TransactionType = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>>().Queryable.Single(t => t.Code == "T" + tag) };
                filter.Companies.Add(IocContainer.Get<IRepository<Company, int>>().Queryable.Single(c => c.Code == "C" + tag));

                // BalanceAllAccounts takes the pivot's id as a string, and its JsonResult's Data
                // is the response model.
                var result = (Helpers.AutomaticBalancingResponseModel)((JsonResult)controller.BalanceAllAccounts(new DataSourceRequest(), filter, pivotId.ToString())).Data;

                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
                var transfer = result.ProposalsData.Single();
                // One proposed transfer of 100, debiting A<tag> and crediting the pivot P<tag>.
                Assert.AreEqual(("A" + tag, "P" + tag, 100m), (transfer.AccToDb, transfer.AccToCr, transfer.TrnAmount));
                // Balances are keyed by DateKey, so the same helper builds the key for today and
                // the formats match.
                var today = Models.AutomaticBalancing.AutomaticBalancingGridModel.DateKey(DateTime.Today);
                // Maps each row's account code to its balance today after the proposal: A gives
                // 100 − 100 = 0, and P gives 0 + 100 = 100.
                var after = result.BalancesData.Data.Cast<Models.AutomaticBalancing.AutomaticBalancingRowDTO>().ToDictionary(r => r.Account, r => r.Balances[today]);
                Assert.AreEqual(0m, after["A" + tag]);
                Assert.AreEqual(100m, after["P" + tag]);
            }
        }

        /// <summary>A proposal of the automatic balancing between accounts without identifiers, saved (savenewtransfers), is stored ToComplete
        /// with its warnings' text, as a card saved past them keeps it (it was stored empty: the check after the save cleared it and the warnings' store committed that).</summary>
        [TestMethod]
        public void AutomaticBalancing_ProposalSavedPastItsWarnings_KeepsTheirText()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // Only the debit account and the profile are used. The debit account's owner, branch
            // and currency are reused for two bare accounts.
            var (debitId, _, _, profileId) = BalancingParties(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var account = (Account)IocContainer.Get<IRepository<Account2Cash, long>>().Get(debitId).Master;
                foreach (var code in new[] { "X" + tag, "Y" + tag }) // the parties' bare accounts, without identifier
                {
                    var acc2Cash = new Account2Cash { Master = new Account { Code = code, Description = "Account", AccOwner = account.AccOwner, Branch = account.Branch, Currency = account.Currency } };
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                }
            }
            string answer = null;
            Exception failed = null;
            // The save runs on a new thread, so the thread-bound components start fresh, as in a
            // separate request. Exceptions are caught into failed, because an exception thrown on
            // that thread would not reach the test.
            var request = new System.Threading.Thread(() => { try { answer = Saved(); } catch (Exception e) { failed = e; } }); // a request of its own, as PostedCard's
            request.Start();
            // Join waits for the thread, so answer and failed are read only after it ends.
            request.Join();
            // If the save threw, the exception's text is the assertion's message.
            StringAssert.Contains(answer, "succeed", failed?.ToString());
            using (IocContainer.BeginScope())
            {
                var saved = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Data.Payment.BalancingTransfer, long>>().Queryable.Where(t => t.GeneralInfo.TrnNumber == "N" + tag)
                    .Select(t => new { t.LifecycleStatus, t.Warnings }).Single(); // as stored, not the session's instance
                // The transfer stays ToComplete, and its stored warnings contain the
                // ShouldbeEmptyOr message.
                Assert.AreEqual(BRADEREX.Cash.BL.Setup.Payment.PaymentTransactionStatus.ToComplete, saved.LifecycleStatus);
                StringAssert.Contains(saved.Warnings, MiroLin.BL.SR.ShouldbeEmptyOr);
            }

            // Runs on the request thread in its own scope. It signs the controller in, clears the
            // user, sets an HttpContext for the answer's link and returns the ContentResult's
            // text.
            string Saved()
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var name = MiroLin.Web.Extenders.TypeExtension.GetModuleControllerComponentName(typeof(AutomaticBalancingController),
                        MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                    var controller = SignedIn((AutomaticBalancingController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "AutomaticBalancing", profileId);
                    // Cleared after SignedIn, as before the cards' Create calls, so the save runs
                    // with no user.
                    IocContainer.Get<IUserSession>().CurrentUser = null;
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the site's path, for the answer's link to the saved transfers
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/AutomaticBalancing/SaveNewTransfers", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                    // One proposal from X<tag> to Y<tag>, the bare accounts, for 100 EUR today,
                    // with the tagged type and number. The query after the thread looks the
                    // transfer up by that number.
                    return ((ContentResult)controller.SaveNewTransfers(new[] { new Models.AutomaticBalancing.BalancingTransferDTO { TrnCode = "T" + tag, TrnNumber = "N" + tag,
                        AccToDb = "X" + tag, AccToCr = "Y" + tag, TrnAmount = 100m, TrnCcy = "EUR", TrnDate = DateTime.Today } })).Content;
                }
            }
        }

        /// <summary>The payment transfers' list (the dashboards name its screen) through the area's controller.</summary>
        [TestMethod]
        public void PaymentTransferList_ThroughTheAreasController_AnswersTheSavedTransfer()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var (company, acc2Cash, supplier, accToCr, type) = PaymentParties(tag);
                // The repository's new template is filled part by part: general info, properties
                // and participants.
                var transfer = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Data.Payment.PaymentTransfer, long>>().CreateNewTemplate();
                transfer.GeneralInfo.Type = type;
                transfer.GeneralInfo.Description = "Supplier " + tag;
                transfer.Properties.TrnCcy = acc2Cash.Master.Currency;
                transfer.Properties.TrnAmount = 100m;
                transfer.Properties.TrnDate = new DateTime(2024, 5, 2);
                transfer.Participants.InPrty = company;
                transfer.Participants.AccToDb = acc2Cash;
                transfer.Participants.BenPrty = supplier;
                transfer.Participants.AccToCr = accToCr;
                // Single holds because PaymentParties gave each account exactly one identifier.
                transfer.Participants.CreID = (BankAccountIdentifierCP)accToCr.Master.Identifiers.Single();
                transfer.Participants.DebID = (BankAccountIdentifierC)((Account)acc2Cash.Master).Identifiers.Single(); // without, a warning
                transfer.LifecycleStatus = BRADEREX.Cash.BL.Setup.Payment.PaymentTransactionStatus.Sent; // sent: its flows and number are not made again (the numbering's SQL is SQL Server's)
                Save<BRADEREX.Cash.BL.Data.Payment.PaymentTransfer, long>(transfer);
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The controller's component name is derived from PaymentTransferController and
                // the area's name.
                var name = MiroLin.Web.Extenders.TypeExtension.GetModuleControllerComponentName(typeof(PaymentTransferController),
                    MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((PaymentTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "PaymentTransfer", profileId);
                // Filtered on GeneralInfo's description, which holds the tagged text set on the
                // transfer.
                var description = new EntityViewColumnParameter(PropertyPathInfo.New<BRADEREX.Cash.BL.Data.Payment.PaymentTransfer>(t => t.GeneralInfo.Description)).GetColumnName();
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(description, Kendo.Mvc.FilterOperator.IsEqualTo, "Supplier " + tag) } };

                // The transfer is answered even though it was stored as Sent rather than created
                // through its card.
                var json = JObject.Parse(((ContentResult)controller._List(request, null, null)).Content.Substring("while(1);".Length));

                Assert.AreEqual(1, (int)json["Total"]);
                StringAssert.Contains(json["Data"][0].ToString(), "A" + tag); // its debit account's column
            }
        }
    }
}
