/*
 * Tests of the edit cards for companies, regions, currencies and index rates, each run in three
 * container scopes with functional right checks off: one stores the entity, one builds the
 * controller through CreateController, fills its request form, binds a posted card and calls the
 * Edit action, and one reads the row back from a fresh scope. The binding steps set process-wide
 * state (ModelMetadataProviders.Current, the default model binder, System.Web.HttpContext.Current,
 * FluentSecurity's configuration). Tests that set HttpContext.Current or FluentSecurity's
 * configuration put them back to null afterwards, so later tests find them unset.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A company's edit card posted as the site's binder makes it: a new template holding the posted fields
        /// (its contact's phones and net addresses not posted), merged onto the company the edit loads from the database.</summary>
        [TestMethod]
        public void CompanyCard_SavesTheEditedCompany()
        {
            // Substring(8) keeps the last ten digits of today's 18-digit tick count, so each run
            // gets its own code, e.g. "EC" plus ten digits.
            var code = "EC" + DateTime.Now.Ticks.ToString().Substring(8);
            // Id and version are captured inside the first scope so that the edit scope can post
            // them without holding the stored entity.
            int id, ver;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Clears any user that an earlier CreateController left signed in to the shared
                // session, so the entity is written with no user.
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // Update answers the stored company, whose Id and Ver are assigned by the save.
                var company = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Company before" });
                (id, ver) = (company.Id, company.Ver);
            }
            // A new scope, so the edit works apart from the session that stored the company.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCacheByType<Company>(); // the edit's request loads the company anew
                // A fresh template with all extenders stands in for the binder's output; setting
                // Id and Ver below makes the edit treat it as the stored company and not as a new
                // one.
                var posted = IocContainer.Get<IRepository<Company, int>>().CreateNewTemplateWithAllExtenders();
                posted.Entity.Id = id;
                posted.Entity.Ver = ver; // the version its card draws
                posted.Entity.Code = code;
                posted.Entity.Description = "Company after";
                // CreateController signs in a test user, builds a request for /Common/Company/Edit
                // and makes the controller through the site's factory.
                var controller = CreateController("Common", "Company", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                // The id is passed both as the action's parameter and inside the posted entity.
                Call(controller, "Edit", id, posted);
                // The failure message joins every model error with its exception, so a refused
                // save shows why.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            // A third scope reads the company from the database, not from the edit's session.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck()) // read as stored: the test signs no user in
                Assert.AreEqual("Company after", IocContainer.Get<IRepository<Company, int>>().Get(id).Description);
        }

        /// <summary>A company's edit card as the site's binder takes it: bound onto the stored company, so that its contact's
        /// phone (not on the card) stays, and the country left on the select's empty option ("-1") binds as none.</summary>
        [TestMethod]
        public void CompanyCard_KeepsTheStoredPhones_AndTakesTheEmptyCountryAsNone()
        {
            // Same ten-digit tick suffix as above, with the prefix "EP" so that codes differ
            // between tests.
            var code = "EP" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var company = new Company { Code = code, Description = "Company before" };
                // The phone is stored with the company; the form below does not post it, so the
                // final check shows whether binding kept it.
                company.Contact.Phones.Add(new ContactPhoneCC { Phone = "+33 1 23 45" });
                id = IocContainer.Get<IRepository<Company, int>>().Update(company).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Evicting cached companies makes the edit load the row from the database.
                IocContainer.Get<ISessionHelper>().Evict1stLevelCacheByType<Company>();
                var controller = CreateController("Common", "Company", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                // The route id is set so that the RouteDataValueProvider below can supply "id" to
                // the binder.
                controller.RouteData.Values["id"] = id.ToString();
                var form = controller.Request.Form;
                form["Entity.Id"] = id.ToString();
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Company after";
                form["Entity.Country_DDL_Id"] = "-1";
                ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // as the site's start sets it
                // The binder is built here and not through Posted, because Posted reads only the
                // form; this binding also needs route data, read after the form.
                var posted = new MiroLin.Web.Binders.ConfigurableModelBinder().BindModel(controller.ControllerContext, new ModelBindingContext
                {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(EntityWithExtenders<Company, int>)),
                    ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture), new RouteDataValueProvider(controller.ControllerContext) }
                });
                // Edit receives the binder's result, which the summary says is bound onto the
                // stored company.
                Call(controller, "Edit", id, posted);
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck()) // read as stored: the test signs no user in
            {
                var stored = IocContainer.Get<IRepository<Company, int>>().Get(id);
                Assert.AreEqual("Company after", stored.Description);
                // The "-1" posted for the country must leave Country null, not point at a country
                // with that key.
                Assert.IsNull(stored.Country);
                // Single() also checks that the phone was neither dropped nor duplicated.
                Assert.AreEqual("+33 1 23 45", stored.Contact.Phones.Single().Phone);
            }
        }

        /// <summary>A region's edit card posted with its reference currency's lookup emptied (a blank "_SSL_Id") stores the region with none;
        /// its country, which the card does not post, keeps its value.</summary>
        [TestMethod]
        public void RegionCard_PostedWithTheLookupEmptied_StoresNoReferenceCurrency()
        {
            // Substring(10) keeps the last eight tick digits, giving a ten-character code such as
            // "ER" plus eight digits.
            var code = "ER" + DateTime.Now.Ticks.ToString().Substring(10);
            // The region repository is keyed by short, so the id is held as one.
            short id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // EUR and FR are reused when present and created only when missing, so reruns do
                // not add duplicates.
                var currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var country = IocContainer.Get<IRepository<Country, string>>().Get("FR") ?? IocContainer.Get<IRepository<Country, string>>().Update(new Country { Id = "FR", Description = "France" });
                // The region starts with both a reference currency and a country, so each check
                // below shows a change or a kept value.
                id = IocContainer.Get<IRepository<CountryRegion, short>>().Update(new CountryRegion { Code = code, Description = "Region", RefCurrency = currency, Country = country }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCacheByType<CountryRegion>();
                var controller = CreateController("Common", "CountryRegion", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                // As in the company test, the route id feeds the RouteDataValueProvider.
                controller.RouteData.Values["id"] = id.ToString();
                var form = controller.Request.Form;
                form["Entity.Id"] = id.ToString();
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Region";
                // A blank lookup id is what the card posts once the lookup is emptied; it must
                // bind as no currency.
                form["Entity.RefCurrency_SSL_Id"] = "";
                ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // as the site's start sets them
                // The default binder is replaced as well, matching what Posted does, in case
                // binding nested values goes through ModelBinders.Binders.
                ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder();
                var posted = ModelBinders.Binders.DefaultBinder.BindModel(controller.ControllerContext, new ModelBindingContext
                {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(EntityWithExtenders<CountryRegion, short>)),
                    ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture), new RouteDataValueProvider(controller.ControllerContext) }
                });
                Call(controller, "Edit", id, posted);
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var stored = IocContainer.Get<IRepository<CountryRegion, short>>().Get(id);
                // RefCurrency was EUR before the edit, so null here proves the blank lookup was
                // applied.
                Assert.IsNull(stored.RefCurrency);
                // Country was not posted; it must still hold FR from the stored region.
                Assert.AreEqual("FR", stored.Country.Id);
            }
        }

        /// <summary>A company's edit card posted with its non-resident box unticked (a box posts nothing then) stores the company as resident;
        /// the warnings flag, which the card does not draw, keeps its stored value.</summary>
        [TestMethod]
        public void CompanyCard_PostedWithTheBoxUnticked_StoresFalse()
        {
            // Ten-digit tick suffix with the prefix "EB".
            var code = "EB" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // Both flags start true, so the test can tell the unticked box (false) from the
                // flag the card does not draw (true).
                id = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Non-resident", NonResident = true, HasWarnings = true }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCacheByType<Company>();
                var controller = CreateController("Common", "Company", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form;
                // The same id string is posted both as the action's "id" and as the entity's key.
                form["id"] = form["Entity.Id"] = id.ToString();
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Resident";
                form["DrawnBoxes"] = "Entity.NonResident"; // as the card posts its box (BooleanBuilder), unticked
                Call(controller, "Edit", id, Posted<Company, int>(controller));
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var stored = IocContainer.Get<IRepository<Company, int>>().Get(id);
                // The three values are compared as a single tuple, so one failure message shows
                // all of them.
                Assert.AreEqual(("Resident", false, true), (stored.Description, stored.NonResident, stored.HasWarnings));
            }
        }

        /// <summary>A company's edit card refused by its binder (a box posted "maybe"), posted by a user without the rights of the card's actions:
        /// the notes it posted, bound onto the stored company, are not stored (the actions' rights checks named the missing rights in a
        /// transaction whose commit flushed them).</summary>
        [TestMethod]
        public void CompanyCard_RefusedEdit_ByAUserWithoutTheCardsActionsRights_LeavesTheCompanyAsStored()
        {
            // Ten-digit tick suffix with the prefix "EN".
            var code = "EN" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // Notes is not set here, so it starts null; the last check expects it to stay
                // null.
                id = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Company" }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Company", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form;
                form["id"] = form["Entity.Id"] = id.ToString();
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Company";
                // Posted notes that must not reach the database, because the edit is refused.
                form["Entity.Notes"] = "Posted";
                // "maybe" is not a boolean, so binding records a model error and the card is
                // refused.
                form["Entity.NonResident"] = "maybe";
                // Bound before FluentSecurity is configured, so binding itself runs with no
                // policies in place.
                var card = Posted<Company, int>(controller);
                // Authentication always answers true and roles come from the site's bootstrapper;
                // the controller then adds its own actions' policies, which this test user does
                // not satisfy.
                FluentSecurity.SecurityConfigurator.Configure(c => { c.GetAuthenticationStatusFrom(() => true); c.GetRolesFrom(MiroLin.Web.FunctionalRights.FluentSecurityBootstrapper.UserRoles);
                    ((MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator)controller).ConfigSecurity(c); }); // the site's policies of the card's actions, the user granted none
                new ALRIMEX.Web.Tests.SiteViews(); // the test's App.config kept once System.Web starts
                // A bare HttpContext for the card's URL, writing its response to TextWriter.Null,
                // is enough for actions that read the current request.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/Company/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                try
                {
                    // Inside try so that the finally block resets both static settings even if
                    // Edit throws.
                    Call(controller, "Edit", id, card);
                }
                finally
                {
                    System.Web.HttpContext.Current = null;
                    // FluentSecurity keeps its configuration in the private static field
                    // "_current"; setting it to null through reflection undoes Configure for the
                    // rest of the run.
                    typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null); // unconfigured again, as the other tests find it
                }
                // The refusal comes from the "maybe" binding error, checked before the stored row
                // is read.
                Assert.IsFalse(controller.ModelState.IsValid);
            }
            // Null notes here means the refused edit flushed nothing, even through the rights
            // checks' transaction.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(null, IocContainer.Get<IRepository<Company, int>>().Get(id).Notes);
        }

        /// <summary>A currency's edit card posted to its lowercased address (the site's addresses are lowercased) stores its change onto the
        /// stored currency (its deactivation, not on the card, stays).</summary>
        [TestMethod]
        public void CurrencyCard_PostedToItsLowercasedAddress_StoresTheChange()
        {
            // Substring(16) keeps only the last two tick digits, giving a short id such as "L42";
            // with just a hundred values a row from an earlier run may exist.
            var id = "L" + DateTime.Now.Ticks.ToString().Substring(16);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var repo = IocContainer.Get<IRepository<Currency, string>>();
                // Deletes any currency left under this id by an earlier run, so Update below
                // stores a new one.
                repo.Delete(repo.Queryable.Where(c => c.Id == id).ToList());
                var currency = repo.Update(new Currency { Id = id, Description = "Before", DecimalsNumber = 2 });
                currency.Active = false; currency.CloseDate = DateTime.Today; // deactivated once stored (a new currency has no close date)
                // A second Update stores the deactivation on the already saved currency.
                repo.Update(currency);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The form posts no Entity.Active, so the stored false must survive the edit.
                var controller = CreateController("Common", "Currency", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form;
                form["id"] = id.ToLowerInvariant(); // the card's form posts to /common/currency/edit/<id lowercased>
                // The entity keeps the stored casing while the route id is lowercase, as the card
                // posts them.
                form["Entity.Id"] = id;
                form["Entity.Description"] = "After";
                form["Entity.DecimalsNumber"] = "2";
                // The lowercased id goes to the action, which must still find the stored currency.
                Call(controller, "Edit", id.ToLowerInvariant(), Posted<Currency, string>(controller));
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                var stored = IocContainer.Get<IRepository<Currency, string>>().Get(id);
                // Description shows the change arrived; Active false shows the deactivation was
                // not reset.
                Assert.AreEqual(("After", false), (stored.Description, stored.Active));
            }
        }

        /// <summary>A currency's edit card opened in two tabs (both drew the same Entity.Ver): the first tab's save stands, and the
        /// second, posted from its stale copy, is refused with the card's stale-data message and stores nothing.</summary>
        [TestMethod]
        public void CurrencyCard_PostedFromAStaleCopy_IsRefusedAndStoresNothing()
        {
            // Two-digit suffix as above; an earlier currency with the same id is deleted first.
            var id = "S" + DateTime.Now.Ticks.ToString().Substring(16);
            int ver;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var repo = IocContainer.Get<IRepository<Currency, string>>();
                repo.Delete(repo.Queryable.Where(c => c.Id == id).ToList());
                // Only the version after the first save is kept; both posts below send it.
                ver = repo.Update(new Currency { Id = id, Description = "Opened", DecimalsNumber = 2 }).Ver;
            }
            // The first post matches the stored version, so it saves and bumps that version.
            Assert.IsTrue(Post("First").IsValid);
            // The second post still sends the old version, so its "Entity" entry must hold exactly
            // one error: the stale-object message, a newline, then the duplicate-tab message.
            Assert.AreEqual(MiroLin.BL.SR.StaleObjectState + Environment.NewLine + MiroLin.BL.SR.StaleObjectStateDuplicateTab,
                Post("Second")["Entity"]?.Errors.Single().ErrorMessage);
            // "First" proves the refused second post left the first save in place.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("First", IocContainer.Get<IRepository<Currency, string>>().Get(id).Description);

            // Each post opens its own container scope, like one request, and returns the
            // controller's ModelState for the caller to check.
            ModelStateDictionary Post(string description)
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var controller = CreateController("Common", "Currency", "Edit");
                    controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                    var form = controller.Request.Form;
                    form["id"] = form["Entity.Id"] = id;
                    form["Entity.Description"] = description;
                    form["Entity.DecimalsNumber"] = "2";
                    form["Entity.Ver"] = ver.ToString(); // the version both tabs drew
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/Currency/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the refused card is drawn again
                    try
                    {
                        Call(controller, "Edit", id, Posted<Currency, string>(controller));
                    }
                    finally
                    {
                        System.Web.HttpContext.Current = null;
                    }
                    // ModelState is returned from inside the scope, but the dictionary can still
                    // be read after the scope closes.
                    return controller.ModelState;
                }
            }
        }

        /// <summary>An index rate's edit card (bound onto the stored index rate) posted with a yearly basis for a monthly one: its rates
        /// are rescaled to the year.</summary>
        [TestMethod]
        public void IndexRateCard_WithANewBasis_RescalesItsRates()
        {
            // Ten-digit tick suffix with the prefix "IR".
            var code = "IR" + DateTime.Now.Ticks.ToString().Substring(8);
            IndexRate index;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // Index and its Id and Ver stay in use after this scope closes; the edit below
                // posts them.
                index = IocContainer.Get<IRepository<IndexRate, int>>().Update(new IndexRate { Code = code, Description = "Monthly", Basis = Basis.Month });
                // One interest rate on the monthly basis: borrower 0.5, lender 1.
                IocContainer.Get<IRepository<InterestRate, long>>().Update(new InterestRate { IndexRate = index, Date = DateTime.Today, Borrower = 0.5m, Lender = 1 });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "IndexRate", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form;
                form["id"] = form["Entity.Id"] = index.Id.ToString();
                form["Entity.Ver"] = index.Ver.ToString();
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Yearly";
                // The basis is posted by its name, "Year", which the binder turns into Basis.Year.
                form["Entity.Basis"] = "Year";
                // Ver is posted as well, so the save does not see this edit as stale.
                Call(controller, "Edit", index.Id, Posted<IndexRate, int>(controller));
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rate = IocContainer.Get<IRepository<InterestRate, long>>().Queryable.Single(r => r.IndexRate.Id == index.Id);
                // Going from a monthly to a yearly basis multiplies each rate by 12: 0.5 becomes 6
                // and 1 becomes 12.
                Assert.AreEqual((Basis.Year, 6m, 12m), (rate.IndexRate.Basis, rate.Borrower, rate.Lender));
            }
        }
    }
}
