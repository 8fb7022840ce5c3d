/*
 * Tests for the KPI widget. The first test fills the request parameters that Home/GetWidget reads,
 * calls the action, renders its partial view through SiteViews, and checks the colours and the
 * single iframe for the one configured slot. The second test reads KpiTypeEnum from two threads at
 * once under different roles and requires matching Values and Names counts on every read; the
 * first failure is kept in a shared variable and reported after both threads have joined.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>A KPI widget's frame as the home page frames a widget bar's KPI widget (Home/GetWidget with its settings), rendered by the site's view.</summary>
    [TestClass]
    public class KpiWidgetTests
    {
        /// <summary>
        /// Reuses the dashboard tests' setup, which starts the shared site only once.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext context) => DashboardHomePageTests.Init(context);

        [TestMethod]
        public void KpiWidget_FramesEachOfItsKpisPageInTheSlotsColours()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var http = new TestHttpContext(new Uri("http://localhost/home/getwidget"));
                // Slot 1 is described by its type (factory#kpi), background colour Clr1 and text
                // colour TClr1; the assertions below expect Green to render as #007f64 and White
                // as #fff.
                foreach (var (key, value) in new[] { ("widgetName", "KPIWidget"), ("Type1", "CashFlowEntriesKpiWidgetFactory#RejectedEntries"), ("Clr1", "Green"), ("TClr1", "White") })
                    http.Request.Params.Add(key, value);
                var route = new RouteData();
                route.Values["controller"] = "Home";
                route.Values["action"] = "GetWidget";
                var request = new RequestContext(http, route);
                http.Request.RequestContext = request;
                var home = (HomeController)new NextControllerFactory().CreateController(request, "Home");
                home.ControllerContext = new ControllerContext(request, home);
                // The action gets the same widget name and type as the parameters, and its result
                // must be the partial-view facade.
                var result = (MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)home.GetWidget("KPIWidget", "CashFlowEntriesKpiWidgetFactory#RejectedEntries");

                var html = SiteViews.Render(home.ControllerContext, result.ViewName, new ViewDataDictionary(result.Model));

                StringAssert.Contains(html, "background-color: #007f64; color: #fff");
                // The # in the slot's type is URL-encoded as %23 in the child frame's address.
                StringAssert.Contains(html, "src=\"/home/getkpiwidgetchild?widgetName=CashFlowEntriesKpiWidgetFactory%23RejectedEntries\"");
                // Splitting on "<iframe" gives one more piece than there are frames; one slot
                // means exactly one frame.
                Assert.AreEqual(1, html.Split(new[] { "<iframe" }, StringSplitOptions.None).Length - 1);
            }
        }

        /// <summary>Users of two rights sets reading the KPI types at the same time each get whole lists (the other's rebuild nulled or refilled them mid-read).</summary>
        [TestMethod]
        public void KpiTypes_ReadAtOnceUnderTwoRightsSets_AreWholeLists()
        {
            // Written by either thread, read by both loops to stop early, and checked once the
            // threads have finished.
            Exception failed = null;
            // The first role has no policies, and the second grants the functional right "KPI", so
            // the two threads read under different rights sets.
            var threads = new[] { new UserRole(), new UserRole { SecurityPolicies = { new SecurityPolicy { FunctionalRights = { new FunctionalRight { Id = "KPI" } } } } } }
                .Select(role => new Thread(() =>
                {
                    try
                    {
                        // Each thread opens its own scope and sets its own current user, so the
                        // two users' sessions differ.
                        using (IocContainer.BeginScope())
                        using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                        {
                            IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = new User { UserRoles = { role } } };
                            // Up to 3000 reads per thread, stopping as soon as either thread has
                            // recorded a failure.
                            for (var i = 0; i < 3000 && failed == null; i++)
                            {
                                var kpis = new KpiTypeEnum();
                                // A failed assertion throws inside the thread, where it is caught
                                // and stored so that the test thread can report it.
                                Assert.AreEqual(kpis.Values.Count, kpis.Names.Count);
                            }
                        }
                    }
                    catch (Exception e) { failed = e; }
                })).ToList();
            // All threads are started before any is joined, so the reads overlap.
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            // The stored exception's text is the failure message.
            Assert.IsNull(failed, failed?.ToString());
        }
    }
}
