/*
 * Tests the cards of balancing and payment transfer templates. They cover the caption built from a
 * template's code, saving a posted template, making an unticked template its saving user's own,
 * "Save as template" from a transfer's card, and opening a transfer's card from a chosen template.
 * Most tests follow the same order. Profiles, users and templates are stored in one container
 * scope with right checks off. The controller is signed in and driven in a second scope, and the
 * result is read from the store in a third. Posted forms reach the actions through MVC's model
 * binder or an action invoker, so fields bind as on the site. Each code carries tick digits, so a
 * run finds its own rows by code.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.Payment;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>The balancing transfer template's card is captioned by its template's code (the card answered 500 on the caption's path).</summary>
        [TestMethod]
        public void BalancingTransferTemplateCard_IsCaptionedByItsCode()
        {
            // The card holds nothing but its entity's code, so whatever GetCaptionId builds can
            // only draw on that code.
            var card = new ViewEntityWithExtenders<BalancingTransferEntityTemplateVm, int> { Entity = new BalancingTransferEntityTemplateVm { Code = "BTT1" } };
            StringAssert.EndsWith(new BalancingTransferTemplateViewModelConfigurator().GetCaptionId(card), "=BTT1");
        }

        /// <summary>A balancing transfer template posted through its card as the site binds it is stored (the card's post saved no row).</summary>
        [TestMethod]
        public void BalancingTransferTemplateCard_PostedTemplate_IsSaved()
        {
            var code = "T" + DateTime.Now.Ticks.ToString().Substring(10); // a code of ten characters at most
            long profileId;
            // The profile is stored in its own scope before the controller is made, so its id
            // exists when the controller is signed in with it.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + code, Type = UserProfileType.Personal }).Id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(BalancingTransferTemplate).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                // The form's keys carry the "Entity." prefix, the same names the card's fields
                // post.
                var controller = SignedIn((BalancingTransferTemplateController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BalancingTransferTemplate", profileId,
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Description", "Template" }, { "Entity.TrnAmount", "10" } });
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var type = typeof(EntityWithExtenders<BalancingTransferEntityTemplateVm, int>);
                // The card is bound by the binder registered for its type, with the posted form as
                // its only value provider. It binds under "entity" and falls back to the empty
                // prefix. Errors found while binding go into the controller's model state, which
                // the assertion message below reports.
                var card = (EntityWithExtenders<BalancingTransferEntityTemplateVm, int>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, new ModelBindingContext {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true, ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } });
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored

                // Create must redirect. If it does not, the message lists each model state key
                // with its error messages and exceptions.
                Assert.IsInstanceOfType(controller.Create(card), typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
            }
            // A new scope reads the template back by its unique code. Single fails if the post
            // saved no row.
            using (IocContainer.BeginScope())
                Assert.AreEqual("Template", IocContainer.Get<IRepository<BalancingTransferTemplate, int>>().Queryable.Single(t => t.Code == code).Description);
        }

        /// <summary>A balancing transfer template posted through its card with its IsPublic box unticked is the saving user's own (it was stored
        /// public: the templates' profile extension, which gives a private template its user, was never applied).</summary>
        [TestMethod]
        public void BalancingTransferTemplateCard_PostedUnticked_IsTheSavingUsersOwn()
        {
            // The "U" prefix keeps this test's codes apart from the other tests' codes taken from
            // the same tick digits.
            var code = "U" + DateTime.Now.Ticks.ToString().Substring(10);
            long profileId;
            User owner;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The current user is cleared before the profile and owner are stored, as the
                // other tests do before storing rows.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + code, Type = UserProfileType.Personal }).Id;
                // The owner is stored here so that, later, it can be set as the saving user and
                // its id compared with the template's user.
                owner = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "O" + code, Name = "Owner" });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(BalancingTransferTemplate).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                // DrawnBoxes names Entity.IsPublic, but the form posts no value for it, so the box
                // binds as drawn and unticked.
                var controller = SignedIn((BalancingTransferTemplateController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BalancingTransferTemplate", profileId,
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Description", "Private" }, { "Entity.TrnAmount", "10" }, { "DrawnBoxes", "Entity.IsPublic" } }); // the box drawn, unticked
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var type = typeof(EntityWithExtenders<BalancingTransferEntityTemplateVm, int>);
                var card = (EntityWithExtenders<BalancingTransferEntityTemplateVm, int>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, new ModelBindingContext {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true, ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } });
                IocContainer.Get<IUserSession>().CurrentUser.Entity = owner; // the saving user, stored

                Assert.IsInstanceOfType(controller.Create(card), typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
            }
            // A template stored as public has no TemplateUser, so the null-conditional yields null
            // and the comparison with the owner's id fails.
            using (IocContainer.BeginScope())
                Assert.AreEqual(owner.Id, IocContainer.Get<IRepository<BalancingTransferTemplate, int>>().Queryable.Single(t => t.Code == code).TemplateUser?.Id);
        }

        /// <summary>"Save as template" posted from the balancing transfer's card stores the template with the card's code and description, public when
        /// ticked, the saving user's own when not (it was stored with neither, and always the user's: the action bound the card's template fields,
        /// Entity.EntityTemplateIdentification.*, under "Code", "Description", "IsPublic", which the card does not post).</summary>
        [TestMethod]
        public void BalancingTransferCard_SaveAsTemplate_StoresTheCardsCodeAndDescription_PublicWhenTicked() =>
            SavedAsTemplate<BalancingTransferController, BalancingTransferTemplate>(typeof(BalancingTransfer), "BalancingTransfer");

        /// <summary>"Save as template" posted from the payment transfer's card: the same (its action bound the same prefixes).</summary>
        [TestMethod]
        public void PaymentTransferCard_SaveAsTemplate_StoresTheCardsCodeAndDescription_PublicWhenTicked() =>
            SavedAsTemplate<PaymentTransferController, PaymentTransferTemplate>(typeof(PaymentTransfer), "PaymentTransfer");

        /// <summary>The card posted to SaveAsTemplate with its template fields, ticked public and not, the action's parameters bound as the site's
        /// action invoker binds them; the templates stored.</summary>
        private static void SavedAsTemplate<TController, TTemplate>(Type entity, string name) where TController : Controller where TTemplate : BRADEREX.Cash.BL.Data.Payment.TemplateBase
        {
            // Eleven digits are dropped, so the code stays short after "P" or "U" is appended for
            // each of its two templates.
            var code = "S" + DateTime.Now.Ticks.ToString().Substring(11);
            long profileId;
            User owner;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + code, Type = UserProfileType.Personal }).Id;
                owner = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "O" + code, Name = "Owner" });
            }
            // Two passes in separate scopes. "P" posts the public box ticked and "U" posts it
            // unticked, giving two templates from one code.
            foreach (var ticked in new[] { "P", "U" })
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    // The template's fields are posted under Entity.EntityTemplateIdentification,
                    // as the card posts them. Both passes list the box in DrawnBoxes, and only "P"
                    // adds its true value below.
                    var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.TrnAmount", "10" },
                        { "Entity.EntityTemplateIdentification.Code", code + ticked }, { "Entity.EntityTemplateIdentification.Description", "Saved " + ticked }, { "DrawnBoxes", "Entity.EntityTemplateIdentification.IsPublic" } };
                    if (ticked == "P")
                        form.Add("Entity.EntityTemplateIdentification.IsPublic", "true");
                    var controller = SignedIn((TController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                        entity.GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)))), name, profileId, form);
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    controller.ValueProvider = new FormValueProvider(controller.ControllerContext); // the posted form
                    IocContainer.Get<IUserSession>().CurrentUser.Entity = owner; // the saving user, stored

                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/" + name + "/SaveAsTemplate/0", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                    // The invoker binds SaveAsTemplate's parameters from the controller's value
                    // provider and runs it. The action's JSON answer carries its Data.
                    var answer = ((JsonResult)new Invoker().Invoked(controller.ControllerContext, "SaveAsTemplate")).Data;
                    System.Web.HttpContext.Current = null;
                    // The answer must serialize to an empty string. "" becomes "\"\"" and trimming
                    // the quotes leaves "". A null would serialize to "null" and fail, as would
                    // any message.
                    Assert.AreEqual("", Newtonsoft.Json.JsonConvert.SerializeObject(answer).Trim('"'));
                }
            using (IocContainer.BeginScope())
            {
                // StartsWith finds both templates, because each code is the shared code followed
                // by "P" or "U".
                var saved = IocContainer.Get<IRepository<TTemplate, int>>().Queryable.Where(t => t.Code.StartsWith(code)).ToList();
                // The public template is expected with user 0, since a null TemplateUser becomes 0
                // through ??. The unticked one is expected with the owner's id. AreEquivalent
                // ignores the order of the rows.
                CollectionAssert.AreEquivalent(new[] { (code + "P", "Saved P", 0), (code + "U", "Saved U", owner.Id) }, saved.Select(t => (t.Code, t.Description, t.TemplateUser?.Id ?? 0)).ToList());
            }
        }

        /// <summary>The site's action invoker, the filters left out: the action found for the request and run with its parameters bound.</summary>
        private class Invoker : ControllerActionInvoker
        {
            /// <summary>
            /// Returns the action's raw result, so the caller can cast it to the result type it
            /// expects.
            /// </summary>
            public object Invoked(ControllerContext context, string action)
            {
                // The action is looked up by name through the controller's descriptor, so the
                // selectors on the action apply to the request as they do on the site.
                var descriptor = FindAction(context, GetControllerDescriptor(context), action);
                // GetParameterValues binds each of the action's parameters by its binder, and
                // Execute calls the action with them.
                return descriptor.Execute(context, GetParameterValues(context, descriptor));
            }
        }

        /// <summary>"Create by template": the template list (GetTemplates' dialog, the site's ListDialog) links the chosen template, two users' private
        /// templates among them, and its link opens the balancing transfer's card filled from it (the list answered 500: no view ListDialog, and its
        /// private templates were ordered by their users, which compare to nothing; the card was left empty: the templates' repository was no template
        /// repository, IEntityTemplateRepositoryBase).</summary>
        [TestMethod]
        public void BalancingTransferByTemplate_TheChosenTemplatesLinkOpensTheCardFilledFromIt()
        {
            // The "L" prefix marks this test's codes. The profile's code and both users' codes are
            // built from it.
            var code = "L" + DateTime.Now.Ticks.ToString().Substring(10);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + code, Type = UserProfileType.Personal }).Id;
                // Stores a user whose code is the given name followed by the test's code, so "A"
                // and "B" get distinct users in each run.
                User Owner(string name) => IocContainer.Get<IRepository<User, int>>().Update(new User { Code = name + code, Name = name });
                IocContainer.Get<IRepository<BalancingTransferTemplate, int>>().Update(new BalancingTransferTemplate { Code = code, Description = "Monthly " + code, TemplateUser = Owner("A"), Properties = { TrnAmount = 125m } });
                // The second template belongs to another user. Its code swaps the "L" for a "W",
                // so it is listed beside the first without matching the code the link is picked
                // by.
                IocContainer.Get<IRepository<BalancingTransferTemplate, int>>().Update(new BalancingTransferTemplate { Code = "W" + code.Substring(1), Description = "Weekly", TemplateUser = Owner("B"), Properties = { TrnAmount = 40m } });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(BalancingTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((BalancingTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BalancingTransfer", profileId);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                // A UrlHelper over the site's routes, so the list can draw its links as the site
                // does.
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                ViewEngines.Engines.Clear(); // the site's views
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                var list = new System.IO.StringWriter();
                // The list's markup is written into this writer so its links can be read from it.
                controller.HttpContext.Response.Output = list;

                controller.GetTemplates().ExecuteResult(controller.ControllerContext);
                // Captures the href of the anchor whose text starts with "Monthly " and the test's
                // code. If there is no such anchor, the captured value is empty and the route
                // check below fails.
                var link = System.Text.RegularExpressions.Regex.Match(list.ToString(), "<a href=\"([^\"]*)\">Monthly " + code).Groups[1].Value;
                // The link is routed by the site's routes, as following it would be. Its route
                // values give the action and the template's id.
                var followed = routes.GetRouteData(new ALRIMEX.Web.Tests.TestHttpContext(new Uri("http://localhost" + link)));
                // The route value is compared in lower case, as the link carries it.
                Assert.AreEqual("createbyselectedtemplate", followed.Values["action"], link);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost" + link, ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's links read the request
                // The id route value is a string and is parsed into the template id that
                // CreateBySelectedTemplate takes.
                var card = (MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.CreateBySelectedTemplate(int.Parse((string)followed.Values["id"]));
                System.Web.HttpContext.Current = null;

                // 125 is the TrnAmount stored in the chosen template's properties, so the card
                // carries the amount of the template it was opened from.
                Assert.AreEqual(125m, ((EntityWithExtenders<BalancingTransferVM, long>)card.Model).Entity.TrnAmount);
            }
        }

        /// <summary>The template list's "create by this template" redirects to the balancing transfer's card, which opens filled from the template.</summary>
        [TestMethod]
        public void BalancingTransferTemplateList_CreateByThisTemplate_OpensTheCardFilledFromIt()
        {
            var code = "C" + DateTime.Now.Ticks.ToString().Substring(10);
            long profileId;
            int templateId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + code, Type = UserProfileType.Personal }).Id;
                // The template has no TemplateUser, and its amount of 70 is what the card must
                // show.
                templateId = IocContainer.Get<IRepository<BalancingTransferTemplate, int>>().Update(new BalancingTransferTemplate { Code = code, Description = "Listed", Properties = { TrnAmount = 70m } }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var area = MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller));
                var templates = SignedIn((BalancingTransferTemplateController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                    typeof(BalancingTransferTemplate).GetModuleControllerComponentName(area)), "BalancingTransferTemplate", profileId);
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                ViewEngines.Engines.Clear(); // the site's views (SiteViews keeps the test's settings once System.Web starts)
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                // The template controller answers with a redirect, which is followed below through
                // the site's routes.
                var redirect = (RedirectToRouteResult)templates.CreateBySelectedTemplate(templateId);
                // Builds the redirect's URL from its route name and values over the site's routes,
                // as the browser would be sent to it.
                var link = UrlHelper.GenerateUrl(redirect.RouteName, null, null, redirect.RouteValues, routes, templates.ControllerContext.RequestContext, false);
                var followed = routes.GetRouteData(new ALRIMEX.Web.Tests.TestHttpContext(new Uri("http://localhost" + link)));
                // The transfer's controller is made and signed in with the same profile, as the
                // request after the redirect would be answered.
                var controller = SignedIn((BalancingTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                    typeof(BalancingTransfer).GetModuleControllerComponentName(area)), "BalancingTransfer", profileId);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost" + link, ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's links read the request
                var card = (MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.CreateBySelectedTemplate(int.Parse((string)followed.Values["id"]));
                System.Web.HttpContext.Current = null;

                // The redirect must lead to the transfer's createbyselectedtemplate action, with
                // the template's id as its route value.
                Assert.AreEqual("createbyselectedtemplate", followed.Values["action"], link);
                // 70 is the template's TrnAmount, so the card opened through the redirect carries
                // the listed template's amount.
                Assert.AreEqual(70m, ((EntityWithExtenders<BalancingTransferVM, long>)card.Model).Entity.TrnAmount);
            }
        }
    }
}
