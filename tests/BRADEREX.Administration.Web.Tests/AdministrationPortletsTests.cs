using System;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.HeavyJobPortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Security;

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
    }
}
