/*
 * Boots the site's IoC container once and then drives Administration controllers the way a request
 * would, to check the screens against the PostgreSQL database. Each controller is built by the
 * site's controller factory. Before that, a fake HTTP request and route are set up and a signed-in
 * user is placed in the session. Most tests follow one pattern: open a container scope, switch off
 * functional-right checks, save an entity through its repository, then call the controller. A grid
 * action's JSON is checked for the saved values. A card's Create is checked by reading the entity
 * back in a fresh scope. One test reads only the in-memory default security policies and the
 * class-id registry.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BRADEREX.Administration.Web.Controllers;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Tests;

namespace BRADEREX.Administration.Web.Tests
{
    /// <summary>The Administration area as the site loads it (Startup's container and controller factory); needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public partial class AdministrationWebTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            if (Model.IsInitialized) return; // the area's other test classes start the same site
            // The order below matters: the lifestyle configurer and the assembly filter must be
            // set before the container is built, web components are registered into the built
            // container, and the configuration is loaded last.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // The filter is built from a comma-separated list of name parts: the tenants' BL
            // modules plus the two web assemblies.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",MiroLin.Web,ALRIMEX.Web.Main");
            Model.InitializeContainer();
            // RegisterWebComponents is private and static on Startup, so it is reached by
            // reflection. If it is renamed or made public, GetMethod returns null and Invoke
            // throws.
            typeof(Startup).GetMethod("RegisterWebComponents", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            // IModelHelper is resolved inside a scope that is disposed as soon as InitCfg returns.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>The controller the site's factory makes for the request's area, controller and action (and its posted form); the signed-in user's profile holds the site's public address.</summary>
        internal static Controller CreateController(string area, string controller, string action, System.Collections.Specialized.NameValueCollection form = null)
        {
            // The full tick count makes each call's profile code distinct, so repeated calls in
            // one run save separate profiles.
            var profile = new UserProfile { Code = "ADM" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            // The public address setting is written onto the profile before it is saved, so the
            // stored profile carries it.
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            // Only the profile is stored; the user built next is never saved, which is why card
            // tests clear the session's user before saving.
            IocContainer.Get<IRepository<UserProfile, long>>().Update(profile);
            var user = new User { Code = "adm", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            // The UserTechInfo extender links the in-memory user to the saved profile. It is the
            // profile that code reading the signed-in user's personal profile will find.
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;

            var http = new TestHttpContext(new Uri("http://localhost/" + area + "/" + controller + "/" + action), form);
            var route = new RouteData();
            // The area goes into DataTokens, where MVC area routing reads it, while controller and
            // action go into route Values.
            route.DataTokens["area"] = area;
            route.Values["controller"] = controller;
            route.Values["action"] = action;
            var context = new RequestContext(http, route);
            // The request's own RequestContext is pointed back at the same context, so code
            // reading it through the request sees this route.
            http.Request.RequestContext = context;
            // The cast to Controller throws if the factory answers some other IController.
            var ctrl = (Controller)new NextControllerFactory().CreateController(context, controller);
            // ControllerContext is normally set when MVC executes the controller. Without this
            // line, Request, Url and similar properties would have no context.
            ctrl.ControllerContext = new ControllerContext(context, ctrl);
            return ctrl;
        }

        /// <summary>A saved user comes back in the users' grid rows.</summary>
        [TestMethod]
        public void UserList_AnswersSavedUserFromDatabase()
        {
            // The scope holds this test's repositories and session; right checks stay off until
            // the using block ends.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Ticks is an 18-digit number, so Substring(8) keeps its last ten digits. For
                // example, 638412345678901234 gives "U5678901234".
                var code = "U" + DateTime.Now.Ticks.ToString().Substring(8);
                IocContainer.Get<IRepository<User, int>>().Update(new User { Code = code, Name = "Grid user" });

                var controller = (UserController)CreateController("Administration", "User", "_List");
                // The grid is asked for one page of up to 1000 rows. The assertion finds the user
                // only if it falls within that page.
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                StringAssert.Contains(json, code);
            }
        }

        /// <summary>A saved heavy job comes back in the heavy jobs' grid rows.</summary>
        [TestMethod]
        public void HeavyJobList_AnswersSavedJobFromDatabase()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Update answers the saved job, whose generated Id is needed for the expected
                // JSON.
                var job = IocContainer.Get<MiroLin.Tech.BL.BatchTasks.IHeavyJobRepository>().Update(new MiroLin.Tech.BL.BatchTasks.HeavyJob { HandlerName = "Test.Handler", CronSchedule = "0 0 12 * * ?" });

                var controller = (HeavyJobController)CreateController("Administration", "HeavyJob", "_List");
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                // The expected fragment fixes property names and order. HandlerName is serialized
                // as JobName, and State as 0 for a freshly saved job.
                StringAssert.Contains(json, "{\"Id\":" + job.Id + ",\"JobName\":\"Test.Handler\",\"State\":0,\"CronSchedule\":\"0 0 12 * * ?\"");
            }
        }

        /// <summary>A user posted through the card is saved.</summary>
        [TestMethod]
        public void UserCard_SavesThePostedUserInTheDatabase()
        {
            // The code is made outside both scopes so the second scope can query by it.
            var code = "C" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (UserController)CreateController("Administration", "User", "Create");
                // the request's logger, as the controller's BeginExecute sets it
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                controller.Create(new EntityWithExtenders<User, int> { Entity = new User { Code = code, Name = "Card user", NewPassword = "Card-pass1" } });
            }
            // Reading back in a new scope goes to the database. Single throws if no user or more
            // than one user has the code.
            using (IocContainer.BeginScope())
                Assert.AreEqual("Card user", IocContainer.Get<IRepository<User, int>>().Queryable.Single(u => u.Code == code).Name);
        }

        /// <summary>The Administration menu's screens read rights the rights' synchronization stores (containers with a class id) and a default policy holds.</summary>
        [TestMethod]
        public void AdministrationScreensReadRights_AreStoredAndInADefaultPolicy()
        {
            // The default policies are built in memory only; this test touches no repository.
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            foreach (var rights in new[] { typeof(MiroLin.Tech.BL.ExportImport.ExportFolderRights), typeof(MiroLin.Tech.BL.ExportImport.ImportFolderRights),
                typeof(MiroLin.Tech.BL.ExportImport.IncomingFileRights), typeof(MiroLin.Tech.BL.ExportImport.OutgoingMailRights), typeof(MiroLin.Tech.BL.DateAndTime.ScheduleRights),
                typeof(MiroLin.Tech.BL.UDF.UDFDictionaryRights), typeof(MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.BaseLogsPortletRights),
                typeof(MiroLin.Tech.BL.Dashboards.HeavyJobPortlet.HeavyJobPortletRights), typeof(MiroLin.Tech.BL.Dashboards.ImportStatusPortlet.ImportStatusPortletRights),
                typeof(MiroLin.Tech.BL.ExportImport.StructureRights), typeof(MiroLin.Tech.BL.ExportImport.EntityFileLinkRights) })
            {
                // Every listed rights type must be registered with a class id; the type's name is
                // the failure message.
                Assert.IsTrue(MiroLin.Tools.ClassesByIdRegistry.IdByType.ContainsKey(rights), rights.Name);
                // This looks up the read right declared for the rights type and takes its Id.
                var read = FunctionalRightsContainer.FunctionalRightByType(rights, typeof(MiroLin.Tech.BL.Security.Rights.ReadRight)).Id;
                // The check passes when any one default policy holds that read right.
                Assert.IsTrue(policies.GetDefPolicies().Any(p => p.FunctionalRights.Any(r => r.Id == read)), rights.Name);
            }
        }

        /// <summary>A saved heavy jobs' portlet structure (a subclass by discriminator) comes back in its grid rows.</summary>
        [TestMethod]
        public void HeavyJobStructureList_AnswersSavedStructureFromDatabase()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "S" + DateTime.Now.Ticks;
                // EntityPath is set to HeavyJob's class id string, which is what this structure
                // subclass is stored under.
                IocContainer.Get<IRepository<MiroLin.Tech.BL.Dashboards.HeavyJobPortlet.HeavyJobPortletStructure, long>>().Update(new MiroLin.Tech.BL.Dashboards.HeavyJobPortlet.HeavyJobPortletStructure
                    { Code = code, EntityPath = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJob)) });

                var controller = (HeavyJobStructureController)CreateController("Administration", "HeavyJobStructure", "_List");
                StringAssert.Contains(controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content, code);
            }
        }

        /// <summary>A saved field type comes back in the field types' grid rows with its number settings.</summary>
        [TestMethod]
        public void UDFTypeList_AnswersSavedTypeFromDatabase()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "T" + DateTime.Now.Ticks;
                IocContainer.Get<IRepository<MiroLin.Tech.BL.UDF.UDFType, long>>().Update(new MiroLin.Tech.BL.UDF.UDFType
                    { Code = code, Caption = "Grid type", DType = MiroLin.Tech.BL.UDF.UDFDataType.Number, NegativeAllowed = true });

                var controller = (UDFTypeController)CreateController("Administration", "UDFType", "_List");
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                // The exact fragment also pins the number settings. Number is serialized as DType
                // 1, unset Length and Decimals come out as 0, ZeroAllowed as false and EntityName
                // as null.
                StringAssert.Contains(json, "\"Code\":\"" + code + "\",\"Caption\":\"Grid type\",\"DType\":1,\"Length\":0,\"Decimals\":0,\"EntityName\":null,\"ZeroAllowed\":false,\"NegativeAllowed\":true");
            }
        }

        /// <summary>A security policy posted through its card is saved, and its card for edit loads it.</summary>
        [TestMethod]
        public void SecurityPolicyCard_SavesPolicyAndOpensItForEdit()
        {
            var code = "P" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (SecurityPolicyController)CreateController("Administration", "SecurityPolicy", "Create");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                // The policy is saved with only a code and a description.
                controller.Create(new EntityWithExtenders<SecurityPolicy, long> { Entity = new SecurityPolicy { Code = code, Description = "Card policy" } });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // This must run in a new scope so the id comes from the stored row.
                var id = IocContainer.Get<IRepository<SecurityPolicy, long>>().Queryable.Single(p => p.Code == code).Id;
                var controller = (SecurityPolicyController)CreateController("Administration", "SecurityPolicy", "Edit");
                // GetEntityForEdit is non-public and invoked by reflection with the stored id. Its
                // answer is cast to IEntityWithExtenders to reach the entity.
                var card = (IEntityWithExtenders)typeof(SecurityPolicyController).GetMethod("GetEntityForEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, new object[] { id });

                Assert.AreEqual("Card policy", ((SecurityPolicy)card.Entity).Description);
            }
        }

        /// <summary>An alert's run delivers its notification to its target user.</summary>
        [TestMethod]
        public void AlertRun_DeliversNotificationToTargetUser()
        {
            var code = "N" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // the run's alerted entries are audited: no unsaved user of another test
                var user = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = code, Name = "Alerted", Active = true });
                // The job's handler name is the full type name of the alert job handler, so the
                // job refers to that handler.
                var job = IocContainer.Get<MiroLin.Tech.BL.BatchTasks.IHeavyJobRepository>().Update(new MiroLin.Tech.BL.BatchTasks.HeavyJob { HandlerName = typeof(MiroLin.Tech.BL.Alerts.AlertDefinitionJobHandler).FullName });
                // The alert watches the User class and raises one alert for all entries, on the
                // job saved above.
                var alert = new MiroLin.Tech.BL.Alerts.AlertDefinition { Code = code, ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(User)), IsOneAlertForAllEntries = true, Job = job };
                alert.Content.Title = "Alert " + code;
                // The saved user is the alert's only target, so exactly one unread notification is
                // expected for that code.
                alert.TargetUsers.Add(user);
                IocContainer.Get<IRepository<MiroLin.Tech.BL.Alerts.AlertDefinition, int>>().Update(alert);

                GlobalFlags.ForceSysCache2DCache = true; // no Redis here: the notification is saved, not published
                // The handler is run directly with a null first argument, outside any scheduler.
                new MiroLin.Tech.BL.Alerts.AlertDefinitionJobHandler().HandleJob(null, job, new MiroLin.Tech.BL.BatchTasks.TaskNotificationData());
            }
            // Notifications are looked up by the target user's code; Single requires exactly one
            // unread notification.
            using (IocContainer.BeginScope())
                Assert.AreEqual("Alert " + code, IocContainer.Get<MiroLin.Tech.BL.Notifications.INotificationRepository>().GetUnreadUserNotifications(code).Single().Title);
        }

        /// <summary>A structure posted through its card is saved with its field.</summary>
        [TestMethod]
        public void StructureCard_SavesThePostedStructureWithItsField()
        {
            var code = "ST" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (StructureController)CreateController("Administration", "Structure", "Create");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The structure imports into User entities.
                var structure = new MiroLin.Tech.BL.ExportImport.Structure { Code = code, EntityType = typeof(User), UsedIn = MiroLin.Tech.BL.ExportImport.StructureUsageType.Import };
                // The field's Owner is set to the structure as well as being added to its Fields,
                // so both sides of the link agree before saving.
                structure.Fields.Add(new MiroLin.Tech.BL.ExportImport.StructureRowField { Owner = structure, Order = 1, Path = "Code" });
                controller.Create(new EntityWithExtenders<MiroLin.Tech.BL.ExportImport.Structure, long> { Entity = structure });
            }
            // Fields.Single().Path confirms the one field was stored with the structure.
            using (IocContainer.BeginScope())
                Assert.AreEqual("Code", IocContainer.Get<IRepository<MiroLin.Tech.BL.ExportImport.Structure, long>>().Queryable.Single(s => s.Code == code).Fields.Single().Path);
        }
    }
}
