using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json.Linq;
using ALRIMEX.Web.Tests;

namespace BRADEREX.Cash.Web.Tests
{
    /// <summary>The cash reconciliation rules' list and card as the site joins them; needs PostgreSQL (App.config).</summary>
    [TestClass]
    public class CashRcnRuleTests
    {
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            if (IocContainer.Instance == null) // once per run, as the area's other tests set it up
                CashGridTests.Init(context);
        }

        /// <summary>A rule posted through its card (the area's rule controller) is saved, and the rules' list answers it from the database.</summary>
        [TestMethod]
        public void CashRcnRuleCard_PostedRule_IsSavedAndListed()
        {
            var code = "CR" + DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, schemeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = code, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                schemeId = IocContainer.Get<IRepository<CopyScheme, long>>().Update(new CopyScheme { Name = code, CopySchemeType = CopySchemeType.Reconciliation,
                    SourceClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(BankTransaction)), TargetClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(CashFlow)) }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = Controller("Create", profileId);
                var card = IocContainer.Get<MiroLin.Web.ViewModels.IViewRepository<CashRcnRuleVM, long>>().CreateNewTemplateWithAllExtenders();
                card.Entity.Code = code;
                card.Entity.Description = "Rule " + code;
                card.Entity.RuleType = RuleType.Reconciliation;
                card.Entity.StatementRelation = StatementRelation.Paramaters;
                card.Entity.MaxGroupCapacity = 2;
                card.Entity.CopyScheme = IocContainer.Get<IRepository<CopyScheme, long>>().Get(schemeId);

                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var result = controller.Create(card);

                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var column = new EntityViewColumnParameter(PropertyPathInfo.New<CashRcnRule>(r => r.Code)).GetColumnName();
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new Kendo.Mvc.FilterDescriptor(column, Kendo.Mvc.FilterOperator.StartsWith, code) } };

                var json = JObject.Parse(((ContentResult)Controller("_List", profileId)._List(request, null, null)).Content.Substring("while(1);".Length));
                IocContainer.Get<IUserSession>().CurrentUser = null;

                Assert.AreEqual(1, (int)json["Total"]);
                Assert.AreEqual("Rule " + code, (string)json["Data"][0]["Description"]);
            }
        }

        /// <summary>The rule controller the area registers, in a request to the action, the user of that profile signed in.</summary>
        private static CashRcnRuleController Controller(string action, long profileId)
        {
            var name = typeof(CashRcnRule).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
            var controller = (CashRcnRuleController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name);
            var route = new RouteData();
            route.Values["controller"] = "CashRcnRule";
            route.Values["action"] = action;
            route.DataTokens["area"] = "Cash";
            controller.ControllerContext = new ControllerContext(new TestHttpContext(new Uri("http://localhost/Cash/CashRcnRule/" + action)), route, controller);
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            var user = new User { Code = "cash", PrivateProfile = IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId) };
            IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user, PersPrfl = user.PrivateProfile });
            return controller;
        }
    }
}
