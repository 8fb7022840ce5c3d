using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Tests;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The General setup area as the site joins it: its controllers made by the site's factory from the container.</summary>
    public partial class GridTests
    {
        private static Controller CreateController(string area, string controller, string action)
        {
            SaveProfile();
            var profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(_profileId);
            var user = new User { Code = "common", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;
            var http = new TestHttpContext(new Uri("http://localhost/" + area + "/" + controller + "/" + action));
            var route = new RouteData();
            route.DataTokens["area"] = area;
            route.Values["controller"] = controller;
            route.Values["action"] = action;
            var context = new RequestContext(http, route);
            http.Request.RequestContext = context;
            var ctrl = (Controller)new NextControllerFactory().CreateController(context, controller);
            ctrl.ControllerContext = new ControllerContext(context, ctrl);
            return ctrl;
        }

        /// <summary>The card's posted form (the request's) as the site's binder takes it, the metadata provider and binder set as the site's start sets them.</summary>
        private static EntityWithExtenders<T, TId> Posted<T, TId>(Controller controller) where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider();
            ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder();
            return (EntityWithExtenders<T, TId>)ModelBinders.Binders.DefaultBinder.BindModel(controller.ControllerContext, new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(EntityWithExtenders<T, TId>)),
                ModelState = controller.ModelState,
                ValueProvider = new ValueProviderCollection { new NameValueCollectionValueProvider(controller.Request.Form, System.Globalization.CultureInfo.InvariantCulture) }
            });
        }

        [TestMethod]
        public void BankList_OfTheArea_AnswersTheSavedBankFromTheDatabase()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "CB" + DateTime.Now.Ticks.ToString().Substring(8);
                IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Common area bank" });

                var controller = (BankController)CreateController("Common", "Bank", "_List");
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                StringAssert.Contains(json, code);
            }
        }

        [TestMethod]
        public void BankCard_OfTheArea_SavesThePostedBankInTheDatabase()
        {
            var code = "KB" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (BankController)CreateController("Common", "Bank", "Create");
                // the request's logger, as the controller's BeginExecute sets it
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                controller.Create(new EntityWithExtenders<Bank, int> { Entity = new Bank { Code = code, Description = "Bank by card" } });
            }
            using (IocContainer.BeginScope())
                Assert.AreEqual("Bank by card", IocContainer.Get<IRepository<Bank, int>>().Queryable.Single(b => b.Code == code).Description);
        }

        [TestMethod]
        public void Reimport_OfARejectedLine_RefusesAValueOfTheWrongType_AndKeepsTheRejectWithTheMessage()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var structure = new Structure { Code = "BNK" + DateTime.Now.Ticks, EntityType = typeof(Bank), UsedIn = StructureUsageType.Import };
                structure.Fields.Add(new StructureRowField { Owner = structure, Order = 0, Path = nameof(Bank.Code), FieldType = StructureFieldType.Property });
                structure.Fields.Add(new StructureRowField { Owner = structure, Order = 1, Path = nameof(Bank.CreationDateTime), FieldType = StructureFieldType.Property });
                IocContainer.Get<IRepository<Structure, long>>().Update(structure);
                var rejects = IocContainer.Get<IRepository<ImportReject, long>>();
                var id = rejects.Update(new ImportReject { UsedStructure = structure, LineNumber = 1, FixedData = "RB1;" }).Id;

                var controller = (ImportReject2SByController)CreateController("Common", "ImportReject2SBy", "Reimport");
                var answer = (ReimportResult)((JsonResult)controller.Reimport(id, "RB1;notadate", false)).Data;

                Assert.AreEqual("nok", answer.Result);
                StringAssert.Contains(answer.Warnings[""], "notadate");
                var reject = rejects.Get(id);
                Assert.AreEqual(RejectState.ReimportFailed, reject.State);
                Assert.AreEqual("RB1;notadate", reject.FixedData);
                Assert.AreEqual(answer.Warnings[""], reject.Reasons.Single().Description);
            }
        }

        /// <summary>A currency's clone card draws its code as the create card does, a text box (it drew the edit card's hidden key, empty), and
        /// posted with a new code stores the clone under it (the edit action took the new currency, keyed by its code, for a stored one: EntityNotFound).</summary>
        [TestMethod]
        public void CurrencyCloneCard_DrawsItsCode_AndPostedWithANewCode_StoresTheClone()
        {
            var tag = DateTime.Now.Ticks.ToString("X");
            var (source, clone) = ("S" + tag.Substring(tag.Length - 2), "C" + tag.Substring(tag.Length - 2));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = source, Description = "Cloned " + tag, DecimalsNumber = 2 });
                var controller = OnRequest(CreateController("Common", "Currency", "Clone"), "/common/currency/clone/" + source);
                StringAssert.Contains(Written(controller, (ActionResult)Call(controller, "Clone", source)), "name=\"Entity.Id\" type=\"text\" value=\"\"");
                System.Web.HttpContext.Current = null;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = OnRequest(CreateController("Common", "Currency", "Clone"), "/common/currency/clone/" + source,
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Id", clone }, { "Entity.Description", "Cloned " + tag }, { "Entity.DecimalsNumber", "2" } });
                Call(controller, "Clone", source, Posted<Currency, string>(controller));
                System.Web.HttpContext.Current = null;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("Cloned " + tag, IocContainer.Get<IRepository<Currency, string>>().Get(clone)?.Description);
        }

        /// <summary>The create card and a clone card posted with the code of a stored currency are refused as a code already held, and the
        /// stored currency is left as it was (the save took the new currency, keyed by that code, for the stored one and updated it).</summary>
        [TestMethod]
        public void CurrencyCreateAndCloneCards_PostedWithAStoredCode_AreRefused_AndLeaveTheStoredCurrency()
        {
            var tag = DateTime.Now.Ticks.ToString("X");
            var code = "D" + tag.Substring(tag.Length - 2);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = code, Description = "Stored " + tag, DecimalsNumber = 2 });
            }
            foreach (var (action, url) in new[] { ("Create", "/common/currency/create"), ("Clone", "/common/currency/clone/" + code) })
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<ISessionHelper>().Clear(); // the request's own session, as the site's
                    var controller = OnRequest(CreateController("Common", "Currency", action), url,
                        new System.Collections.Specialized.NameValueCollection { { "Entity.Id", code }, { "Entity.Description", action + " " + tag }, { "Entity.DecimalsNumber", "3" } });
                    var posted = Posted<Currency, string>(controller);
                    Call(controller, action, action == "Create" ? new object[] { posted } : new object[] { code, posted });
                    System.Web.HttpContext.Current = null;
                    StringAssert.Contains(string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)), "Suchalreadyexists", action);
                }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Clear();
                var stored = IocContainer.Get<IRepository<Currency, string>>().Get(code);
                Assert.AreEqual(("Stored " + tag, (byte)2), (stored.Description, stored.DecimalsNumber));
            }
        }

        /// <summary>The create card's Apply (SaveAndEdit, posted without an id) with a stored currency's code in lowercase is refused as a code
        /// already held, and no second currency is stored under it (the action took the new currency for an edit of one keyed by that code).</summary>
        [TestMethod]
        public void CurrencyCreateCard_AppliedWithAStoredCodeInLowercase_IsRefused_AndStoresNoTwin()
        {
            var tag = DateTime.Now.Ticks.ToString("X");
            var code = "W" + tag.Substring(tag.Length - 2);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = code, Description = "Stored " + tag, DecimalsNumber = 2 });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Clear(); // the request's own session, as the site's
                var controller = OnRequest(CreateController("Common", "Currency", "SaveAndEdit"), "/common/currency/saveandedit/",
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Id", code.ToLowerInvariant() }, { "Entity.Description", "Twin " + tag }, { "Entity.DecimalsNumber", "2" } });
                Call(controller, "SaveAndEdit", Posted<Currency, string>(controller));
                System.Web.HttpContext.Current = null;
                StringAssert.Contains(string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)), "Suchalreadyexists");
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                CollectionAssert.AreEqual(new[] { code }, IocContainer.Get<IRepository<Currency, string>>().Queryable.Where(c => c.Id.ToLower() == code.ToLower()).Select(c => c.Id).ToArray());
        }

        /// <summary>A currency's edit card read by its code in lowercase, as the site's addresses write it (the Apply's redirect), draws the
        /// stored currency: the action takes the code as stored (it read the lowercase code: EntityNotFound).</summary>
        [TestMethod]
        public void CurrencyEditCard_ReadByItsLowercaseCode_DrawsTheCurrency()
        {
            var tag = DateTime.Now.Ticks.ToString("X");
            var code = "M" + tag.Substring(tag.Length - 2);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = code, Description = "Lowercase " + tag, DecimalsNumber = 2 });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = OnRequest(CreateController("Common", "Currency", "Edit"), "/common/currency/edit/" + code.ToLowerInvariant());
                var edit = new ReflectedActionDescriptor(controller.GetType().GetMethods().First(m => m.Name == "Edit" && m.GetParameters().Length == 1), "Edit",
                    new ReflectedControllerDescriptor(controller.GetType()));
                // the route's id, as the site's invoker binds it, handed to the controller's own filter before the action
                var action = new ActionExecutingContext(controller.ControllerContext, edit, new System.Collections.Generic.Dictionary<string, object> { ["id"] = controller.RouteData.Values["id"] });
                ((IActionFilter)controller).OnActionExecuting(action);

                StringAssert.Contains(Written(controller, (ActionResult)Call(controller, "Edit", action.ActionParameters["id"])), "Lowercase " + tag);
                System.Web.HttpContext.Current = null;
            }
        }

        /// <summary>A currency's edit card posted to its lowercase address with an empty required field is refused and leaves the currency as
        /// stored (the controller's read of the stored code committed its transaction, which wrote the card bound onto the stored currency).</summary>
        [TestMethod]
        public void CurrencyEditCard_RefusedByItsLowercaseCode_LeavesTheStoredCurrency()
        {
            var tag = DateTime.Now.Ticks.ToString("X");
            var code = "R" + tag.Substring(tag.Length - 2);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = code, Description = "Stored " + tag, DecimalsNumber = 2 });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Clear(); // the request's own session, as the site's
                var controller = OnRequest(CreateController("Common", "Currency", "Edit"), "/common/currency/edit/" + code.ToLowerInvariant(),
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Id", code }, { "Entity.Description", "REFUSED CHANGE" }, { "Entity.DecimalsNumber", "" }, { "id", code.ToLowerInvariant() } }); // the route's id, as the binder reads it
                var posted = Posted<Currency, string>(controller);
                var edit = new ReflectedActionDescriptor(controller.GetType().GetMethods().First(m => m.Name == "Edit" && m.GetParameters().Length == 2), "Edit",
                    new ReflectedControllerDescriptor(controller.GetType()));
                var action = new ActionExecutingContext(controller.ControllerContext, edit, new System.Collections.Generic.Dictionary<string, object> { ["id"] = controller.RouteData.Values["id"], ["entityWithExtenders"] = posted });
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null; // the revisions name no user: the test's user is not stored
                ((IActionFilter)controller).OnActionExecuting(action);
                Call(controller, "Edit", action.ActionParameters["id"], posted);
                System.Web.HttpContext.Current = null;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Clear();
                Assert.AreEqual("Stored " + tag, IocContainer.Get<IRepository<Currency, string>>().Get(code).Description);
            }
        }

        /// <summary>The company's create card posted without its code is refused with the party validator's message on the code
        /// (the company had no validator: the save went to the database, which refused the null code).</summary>
        [TestMethod]
        public void CompanyCreateCard_PostedWithoutCode_IsRefusedOnTheCode()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                IocContainer.Get<ISessionHelper>().Clear();
                var controller = OnRequest(CreateController("Common", "Company", "Create"), "/common/company/create",
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Description", "No code" } });
                Call(controller, "Create", Posted<Company, int>(controller));
                System.Web.HttpContext.Current = null;
                StringAssert.Contains(string.Join("; ", controller.ModelState.SelectMany(kv => kv.Value.Errors.Select(e => kv.Key + ": " + e.ErrorMessage + e.Exception))), "Code: ErrorFieldNotNullNotEmpty");
            }
        }

        /// <summary>A new quotation place's card posted, as the site's binder takes it, with its currency lists (the
        /// multi-select lookups' ids): the place is saved with them. The card as its controller configures it keeps the second
        /// list (CurrenciesTo, of the same type under the same owner as the first, is no cycle).</summary>
        [TestMethod]
        public void QuotationPlaceCard_SavesThePostedPlaceWithItsCurrencyLists()
        {
            var code = "QP" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var currencies = IocContainer.Get<IRepository<Currency, string>>();
                foreach (var id in new[] { "EUR", "USD" })
                    if (currencies.Get(id) == null)
                        currencies.Update(new Currency { Id = id, Description = id, DecimalsNumber = 2 });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "QuotationPlace", "Create");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var parameters = typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetMethod("GetVMVariationParameters", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(controller, new object[] { true, "" });
                using (var card = ViewModelFactory.CreateViewModelConfigurator(typeof(Models.QuotationPlace.QuotationPlaceViewModelConfigurator), (BaseViewModelVariationParameters)parameters))
                {
                    card.Apply();
                    CollectionAssert.DoesNotContain(ViewModelFactory.GetViewModelConfigurationTypeFrom(card).ExcludePropertyiesDescriptors
                        .Select(d => d.OwnerPropertyName + "." + d.PropertyName).ToList(), "Entity.CurrenciesTo");
                }
                var form = controller.Request.Form; // the fields the card posts
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Place with lists";
                form["Entity.CurrenciesFrom"] = "EUR";
                form["Entity.CurrenciesTo"] = "USD";
                var posted = Posted<QuotationPlace, int>(controller);
                Assert.IsInstanceOfType(Call(controller, "Create", posted), typeof(RedirectToRouteResult),
                    string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            {
                var place = IocContainer.Get<IRepository<QuotationPlace, int>>().Queryable.Single(p => p.Code == code);
                CollectionAssert.AreEqual(new[] { "EUR", "USD" }, new[] { place.CurrenciesFrom.Single().Id, place.CurrenciesTo.Single().Id });
            }
        }

        /// <summary>An account group's card posted, as the site's binder takes it, with two accounts (the multi-select lookup's ids):
        /// the group is stored with them (the binder's filling of the group's accounts answered TargetInvocationException).</summary>
        [TestMethod]
        public void AccountGroupCard_SavesThePostedGroupWithItsAccounts()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long[] ids;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "GC" + tag, Description = "Owner" });
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "GR" + tag, Description = "Branch", Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "GB" + tag, Description = "Bank" }) });
                ids = new[] { "1", "2" }.Select(n => IocContainer.Get<IRepository<Account, long>>().Update(new Account { Code = "G" + n + tag, Description = "Grouped", AccOwner = company, Currency = eur, Branch = branch }).Id).ToArray();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "AccountGroup", "Create");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form; // the fields the card posts
                form["Entity.Code"] = "AG" + tag;
                form["Entity.Description"] = "Group with accounts";
                foreach (var id in ids) form.Add("Entity.Entities", id.ToString());
                Assert.IsInstanceOfType(Call(controller, "Create", Posted<AccountGroup, long>(controller)), typeof(RedirectToRouteResult),
                    string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
                CollectionAssert.AreEquivalent(ids, IocContainer.Get<IRepository<AccountGroup, long>>().Queryable.Single(g => g.Code == "AG" + tag).Entities.Select(a => a.Id).ToList());
        }
    }
}
