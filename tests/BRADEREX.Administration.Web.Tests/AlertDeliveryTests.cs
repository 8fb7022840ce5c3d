using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>An alert card posted with its condition (the lookup's id: export folders whose code contains the tag) and a target user;
        /// its job's handler, run as the host runs it, delivers the notification for the stored folder, and the user's panel shows the alert's text.</summary>
        [TestMethod]
        public void AlertWithACondition_DeliversItsNotification_ShownInThePanelWithItsText()
        {
            var tag = "AL" + DateTime.Now.Ticks.ToString().Substring(8);
            int userId, conditionId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IRepository<ExportFolder, long>>().Update(new ExportFolder { Code = tag, Path = "/tmp" });
                var filter = new EntityFilterParameters { Code = "F" + tag, IsInternal = true }.SetPathAndSuffix(typeof(ExportFolder), null);
                filter.Filters.Add(new EntityFilterParameter(PropertyPathInfo.New<ExportFolder>(f => f.Code)) { Owner = filter, Operator = FilterOperator.Contains, FilterPropertyValue = tag });
                conditionId = IocContainer.Get<IRepository<EntityCondition, int>>().Update(new EntityCondition { Code = "C" + tag, ClassId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(ExportFolder)),
                    FilterParameters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>().Update(filter) }).Id;
                userId = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "U" + tag, Name = "Alerted", Active = true }).Id;
            }
            PostCard<AlertDefinition, int, AlertDefinitionController>("AlertDefinition", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", tag },
                { "Entity.ClassId", ClassesByIdRegistry.GetIdByTypeAsStr(typeof(ExportFolder)) }, { "Entity.Condition_SSL_Id", conditionId.ToString() }, { "Entity.Job.CronSchedule", "0 0 6 * * ?" },
                { "Entity.DeliveryType", "Notification" }, { "Entity.Content.Title", tag }, { "Entity.Content.Text", "Folders of " + tag }, { "Entity.TargetUsers", userId.ToString() } }, (c, e) => c.Create(e), userId);

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var alert = IocContainer.Get<IRepository<AlertDefinition, int>>().Queryable.Single(a => a.Code == tag);
                Assert.AreEqual(conditionId, alert.Condition.Id);
                var job = alert.Job;
                GlobalFlags.ForceSysCache2DCache = true; // no Redis here: the notification is saved, not published
                Assert.AreEqual("Successfully alerted by notification", IocContainer.Get<IJobHandler>(job.HandlerName).HandleJob(job.DataBag, job, new TaskNotificationData()));

                var panel = (ALRIMEX.Web.Main.Controllers.NotificationsController)CreateController(null, "Notifications", "GetLastNotificationsForUser");
                IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().GetWithExtenders(userId);
                var items = ((ContentResult)panel.GetLastNotificationsForUser(1, 0)).Content;
                IocContainer.Get<IUserSession>().CurrentUser = null; // the next tests sign in again
                StringAssert.Contains(items, "Folders of " + tag);
                StringAssert.Matches(items, new System.Text.RegularExpressions.Regex("href\\W+[^\"\\\\]*notificationId=")); // the template's link to the alerted entities
            }
        }

        /// <summary>The condition's create card, drawn and posted as drawn with its code, class and filter (as its filter editor posts it), stores the
        /// condition with its filter (the card drew the filter's fields, posted empty: refused, "The Id field is required"); its box drawn disabled
        /// is not among its drawn boxes (bound as false when not posted).</summary>
        [TestMethod]
        public void ConditionCard_PostedAsDrawn_StoresTheConditionWithItsFilter()
        {
            var tag = "CD" + DateTime.Now.Ticks.ToString().Substring(8);
            var form = new NameValueCollection();
            var metadata = ModelMetadataProviders.Current;
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // the site's (Global.asax): the card as its configurator draws it
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (EntityConditionController)CreateController("Administration", "EntityCondition", "Create");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Administration/EntityCondition/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes); // its links
                ViewEngines.Engines.Clear(); // the site's views, its editor templates precompiled or in Views/Shared
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                var drawn = new System.IO.StringWriter();
                controller.HttpContext.Response.Output = drawn;
                controller.Create().ExecuteResult(controller.ControllerContext);
                System.Web.HttpContext.Current = null;
                Assert.IsFalse(drawn.ToString().Contains("?.Id"), "the filter's id is drawn, not its expression as text");
                StringAssert.Contains(drawn.ToString(), "name=\"DrawnBoxes\" type=\"hidden\" value=\"Entity.ShowInFilters\"");
                Assert.IsFalse(drawn.ToString().Contains("value=\"Entity.IsPredefined\""), "its predefined box, drawn disabled, posts nothing: not among the drawn boxes");
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(drawn.ToString(), "name=\"(Entity\\.[^\"]*)\" type=\"(?:hidden|text|number)\" value=\"([^\"]*)\""))
                    form[m.Groups[1].Value] = m.Groups[2].Value;
            }
            form["Entity.Code"] = tag;
            form["Entity.ClassId"] = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(ExportFolder));
            form["Entity.FilterParametersStr"] = "{\"Filters\":[{\"PropertyPath\":\"" + typeof(ExportFolder).FullName + "#Code\",\"FilterList\":[{\"Operator\":\"Contains\",\"FilterValue\":\"" + tag + "\"}]}]}";
            try { PostCard<BRADEREX.Administration.Web.Models.Condition.EntityConditionVM, int, EntityConditionController>("EntityCondition", form, (c, e) => c.Create(e)); }
            finally { ModelMetadataProviders.Current = metadata; }

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(tag, IocContainer.Get<IRepository<EntityCondition, int>>().Queryable.Single(c => c.Code == tag).FilterParameters.Filters.Single().FilterPropertyValue);
        }

        /// <summary>An alert's edit card posted with a new cron (bound onto the stored alert and its job): its job, waiting for its runs, is
        /// rescheduled on it in this process's scheduler (the host's, as the site's client reaches it).</summary>
        [TestMethod]
        public void AlertEditCard_WithANewCron_ReschedulesItsJob()
        {
            var tag = "AC" + DateTime.Now.Ticks.ToString().Substring(8);
            var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", tag }, { "Entity.ClassId", ClassesByIdRegistry.GetIdByTypeAsStr(typeof(ExportFolder)) },
                { "Entity.Job.CronSchedule", "0 0 6 * * ?" }, { "Entity.DeliveryType", "Notification" }, { "Entity.Content.Title", tag } };
            AlertDefinition alert;
            int userId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                userId = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "U" + tag, Name = "Alerting", Active = true }).Id;
            PostCard<AlertDefinition, int, AlertDefinitionController>("AlertDefinition", form, (c, e) => c.Create(e), userId);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                alert = IocContainer.Get<IRepository<AlertDefinition, int>>().Queryable.Single(a => a.Code == tag);
                alert.Job.State = JobState.WaitingForRun; // as the host takes it
                IocContainer.Get<IHeavyJobRepository>().Update(alert.Job, false, false);
            }
            var scheduler = new Quartz.Impl.StdSchedulerFactory(new NameValueCollection { ["quartz.scheduler.instanceName"] = tag }).GetScheduler().Result;
            try
            {
                form["id"] = form["Entity.Id"] = alert.Id.ToString();
                form["Entity.Ver"] = alert.Ver.ToString();
                form["Entity.Job.Id"] = alert.Job.Id.ToString();
                form["Entity.Job.CronSchedule"] = "0 0 7 * * ?";
                PostCard<AlertDefinition, int, AlertDefinitionController>("AlertDefinition", form, (c, e) => c.Edit(alert.Id, e), userId);
                Assert.AreEqual("0 0 7 * * ?", ((Quartz.ICronTrigger)scheduler.GetTrigger(new Quartz.TriggerKey(BatchTasksHelper.GetTriggerKeyName(alert.Job), BatchTasksHelper.JOB_GROUP)).Result)?.CronExpressionString);
            }
            finally { scheduler.Shutdown().Wait(); }
        }

        /// <summary>The notification list's page draws its grid, its Origin column's filter captioned by the origins' values (it answered 500: two origins of one value).</summary>
        [TestMethod]
        public void NotificationList_DrawsItsGrid()
        {
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder(); // the site's encoder: the test's settings kept (as GlobalAppSettingsTests)
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                ViewEngines.Engines.Clear(); // the site's views (its dashboard dialogs)
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                var controller = (NotificationController)CreateController("Administration", "Notification", "Index");
                controller.ControllerContext.RouteData.DataTokens["Namespaces"] = new[] { typeof(NotificationController).Namespace }; // as the area's route names it
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var page = (ALRIMEX.Web.Main.Models.FilterGridModel.FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Index(null, null)).Model;

                StringAssert.Contains(new Kendo.Mvc.UI.Fluent.GridBuilder<dynamic>(new HtmlHelper(new ViewContext(), new ViewPage()), page.GridModel.GridData)
                    .Columns(page.GridModel.BindColumnsDynamic).ToHtmlString(), "Origin");
            }
        }
    }
}
