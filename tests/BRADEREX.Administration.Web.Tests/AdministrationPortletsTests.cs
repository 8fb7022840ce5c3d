using System;
using System.Linq;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.HeavyJobPortlet;
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    /// <summary>The Administration portlets (batch tasks, logs, import status) through their controllers as the site makes them.</summary>
    [TestClass]
    public class AdministrationPortletsTests
    {
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            AdministrationWebTests.Init(context);
            // Mono's HttpUtility (the import status grid's links) reads System.Web's settings once, which swaps the
            // settings for a site's Web.config outside a web server: the test's settings are put back.
            var settings = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var testSettings = settings.GetValue(null);
            System.Web.HttpUtility.UrlEncode("#");
            settings.SetValue(null, testSettings);
        }

        /// <summary>A saved heavy job, application log entry and incoming file come back in their portlets' rows (their data loaders).</summary>
        [TestMethod]
        public void Portlets_AnswerTheirRowsFromTheDatabase()
        {
            var code = "PT" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = code });
                IocContainer.Get<IRepository<Log, int>>().Update(new Log { EventDateTime = DateTime.UtcNow, Level = "ERROR", Message = code });
                IocContainer.Get<IRepository<IncomingFile, long>>().Update(new IncomingFile { FileState = IncomingFileState.Imported, ErrorMessage = code });

                var jobs = (HeavyJobPortletController)AdministrationWebTests.CreateController("Administration", "HeavyJobPortlet", "_Items");
                StringAssert.Contains(jobs._Items(null, null, new HeavyJobPortletFilterModel { IsOnlyMine = "False" }).Content, "\"HandlerName\":\"" + code + "\"");
                var logs = (BaseLogsController)AdministrationWebTests.CreateController("Administration", "BaseLogs", "_Items");
                StringAssert.Contains(logs._Items(null, null, null).Content, "\"Information\":\"" + code + "\"");
                var files = (ImportStatusController)AdministrationWebTests.CreateController("Administration", "ImportStatus", "_Items");
                StringAssert.Contains(files._Items(null, null, null).Content, "\"ErrorMessage\":\"" + code + "\"");
            }
        }

        /// <summary>The heavy jobs' predefined filter "My today" (3), as its portlet posts it, lists the signed-in user's jobs run today only.</summary>
        [TestMethod]
        public void HeavyJobPortlet_MyTodayFilter_ListsTheUsersJobsOfToday()
        {
            var code = "MT" + DateTime.Now.Ticks;
            AdministrationWebTests.RegisterSessionStorage(); // the user's today (his time shift in his session)
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var jobs = (HeavyJobPortletController)AdministrationWebTests.CreateController("Administration", "HeavyJobPortlet", "_Items");
                var me = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = code, Name = code });
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = me };
                var repo = IocContainer.Get<IHeavyJobRepository>();
                repo.Update(new HeavyJob { HandlerName = code + "Mine", User = me, LastRunDateTime = DateTimeHelper.UtcNow });
                repo.Update(new HeavyJob { HandlerName = code + "Old", User = me, LastRunDateTime = DateTimeHelper.UtcNow.AddDays(-2) });
                repo.Update(new HeavyJob { HandlerName = code + "Other", LastRunDateTime = DateTimeHelper.UtcNow });

                var myToday = IocContainer.Get<IEntityProjectionSettingsRepository<HeavyJobPortletFilter>>().GetPredefinedFilters<HeavyJob, HeavyJobPortletFilter>("Batch_Task").Single(f => f.Id == 3);
                var rows = jobs._Items(null, null, new HeavyJobPortletFilterModel(myToday)).Content;

                StringAssert.Contains(rows, code + "Mine");
                Assert.IsFalse(rows.Contains(code + "Old") || rows.Contains(code + "Other"), rows);
            }
        }

        /// <summary>The Cash import status filter (5) names the bank statements' class id in upper case: a file imported by a structure
        /// storing it in lower case is listed.</summary>
        [TestMethod]
        public void ImportStatusPortlet_CashFilter_ListsAFileOfAStructureWithTheClassIdInLowerCase()
        {
            var code = "IS" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var structure = IocContainer.Get<IRepository<Structure, long>>().Update(new Structure { Code = code, UsedIn = StructureUsageType.Import,
                    EntityPath = "7b97eb76-c720-4c8c-95ed-24d1ab212754" }); // the bank statements' class id
                IocContainer.Get<IRepository<IncomingFile, long>>().Update(new IncomingFile { ImportStructure = structure, FileState = IncomingFileState.Imported, ErrorMessage = code });

                var cash = IocContainer.Get<IEntityProjectionSettingsRepository<ImportStatusPortletFilter>>().GetPredefinedFilters<IncomingFile, ImportStatusPortletFilter>("IMPORT_STATS_PT").Single(f => f.Id == 5);
                var files = (ImportStatusController)AdministrationWebTests.CreateController("Administration", "ImportStatus", "_Items");
                StringAssert.Contains(files._Items(null, null, new ImportStatusPortletFilterModel(cash)).Content, "\"ErrorMessage\":\"" + code + "\"");
            }
        }
    }
}
