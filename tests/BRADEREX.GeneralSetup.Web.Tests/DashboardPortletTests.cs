using System;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Tests;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The banks' list put on a dashboard of the user's: its portlet's frame (Common area).</summary>
    public partial class GridTests
    {
        [TestMethod]
        public void BankList_SavedAsPortlet_ItsFrameShowsTheListsFirstRows()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "DB" + DateTime.Now.Ticks.ToString().Substring(8), Description = "Dashboard bank" });
                var page = BankPage("SaveGridAsPortlet");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(page, new MiroLin.Web.Logging.ControllerLogger());
                var dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Update(new Dashboard { Name = "Banks", Columns = 1,
                    Profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(_profileId) });
                StringAssert.Contains(((ContentResult)page.SaveGridAsPortlet(dashboard.Id)).Content, "succeed");

                var portlet = IocContainer.Get<IRepository<Dashboard, long>>().Get(dashboard.Id).Portlets.Single();
                string Param(string name) => Encoding.UTF8.GetString(Convert.FromBase64String(portlet.Params.Single(p => p.Name == name).Value));
                Assert.AreEqual(PortletType.Grid, portlet.Type);
                StringAssert.StartsWith(portlet.ReferenceTaskId.ToLowerInvariant(), "common/bank#");
                var frame = (BaseGridModel)((MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)BankPage("LoadWidget").LoadWidget(Param("filterId"), Param("viewId"), portlet.Id.ToString())).Model;
                var list = Json(BankPage("_List")._List(new DataSourceRequest { Page = 1, PageSize = frame.GridData.Count }, Param("filterId"), Param("viewId")));

                Assert.AreEqual((int)list["Total"], frame.TotalRecordsCount);
                CollectionAssert.AreEqual(list["Data"].Select(r => (int)r["Id"]).ToArray(),
                    frame.GridData.Select(r => Convert.ToInt32(r.GetType().GetField(nameof(IEntity.Id)).GetValue(r))).ToArray()); // the rows' Id field
            }
        }

        /// <summary>The banks' list saved to favourites on a dashboard: a new links portlet, its link stored under it (it was stored without its
        /// portlet, which the portlet's collection alone named, so the portlet listed none).</summary>
        [TestMethod]
        public void BankList_SavedToFavorites_IsListedUnderItsPortlet()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var page = BankPage("SaveGridLinkToFavorites");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(page, new MiroLin.Web.Logging.ControllerLogger());
                var dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Update(new Dashboard { Name = "Favourites", Columns = 1,
                    Profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(_profileId) });
                StringAssert.Contains(((ContentResult)page.SaveGridLinkToFavorites(0, dashboard.Id)).Content, "succeed");

                IocContainer.Get<ISessionHelper>().Clear(); // read as stored
                var portlet = IocContainer.Get<IRepository<Dashboard, long>>().Get(dashboard.Id).Portlets.Single();
                StringAssert.StartsWith(portlet.Links.Single().ReferenceTaskId.ToLowerInvariant(), "common/bank#");
            }
        }

        /// <summary>The banks' list saved to favourites into a new dashboard (dashboardId 0): the user's new default dashboard on his
        /// private profile, with a links portlet holding the link (the portlet saved with the new dashboard was refused).</summary>
        [TestMethod]
        public void BankList_SavedToFavoritesIntoANewDashboard_IsListedInItsLinksPortlet()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var page = BankPage("SaveGridLinkToFavorites");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(page, new MiroLin.Web.Logging.ControllerLogger());
                StringAssert.Contains(((ContentResult)page.SaveGridLinkToFavorites(0, 0)).Content, "succeed");

                IocContainer.Get<ISessionHelper>().Clear();
                var dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Queryable.Single(d => d.Profile.Id == _profileId);
                Assert.IsTrue(dashboard.IsDefault);
                StringAssert.StartsWith(dashboard.Portlets.Single().Links.Single().ReferenceTaskId.ToLowerInvariant(), "common/bank#");
            }
        }

        /// <summary>A bank's card and a report saved to favourites: the links portlet links the card to the bank's card and the report
        /// to its address (both linked to the banks' list).</summary>
        [TestMethod]
        public void BankCardAndReport_SavedToFavorites_TheirLinksOpenTheCardAndTheReport()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "F" + DateTime.Now.Ticks.ToString().Substring(8), Description = "Favourite bank" });
                var page = BankPage("SaveCardLinkToFavorites");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(page, new MiroLin.Web.Logging.ControllerLogger());
                var dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Update(new Dashboard { Name = "Favourites", Columns = 1,
                    Profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(_profileId) });
                StringAssert.Contains(((ContentResult)page.SaveCardLinkToFavorites(0, dashboard.Id, bank.Id)).Content, "succeed");
                var portletId = IocContainer.Get<IRepository<Dashboard, long>>().Get(dashboard.Id).Portlets.Single().Id;
                StringAssert.Contains(((ContentResult)page.SaveReportLinkToFavorites("http://localhost/common/bank/GetGridPdf?filterId=0", portletId, dashboard.Id)).Content, "succeed");

                FluentSecurity.SecurityConfigurator.Configure(c => { c.Advanced.IgnoreMissingConfiguration(); c.For<Controllers.BankController>(); }); // the bank's links allowed
                var html = SiteViews.Render(page.ControllerContext, "ListOfLinks", new ViewDataDictionary(new ListOfLinksModel(portletId.ToString())));
                StringAssert.Contains(html, "bank/details/" + bank.Id);
                StringAssert.Contains(html, "href=\"/common/bank/GetGridPdf?filterId=0\"");
            }
        }

        /// <summary>The bank statements' chart view (view 1, the Bank Area dashboard's portlet) to a user who may read the statements but not the
        /// column of its category axis (the account's branch code, removed from his view) draws without chart rows (it answered 500: the rows
        /// were grouped by the missing axis column).</summary>
        [TestMethod]
        public void BnkFileStatementChartPortlet_ToAUserWithoutTheRightOnItsCategoryColumn_DrawsWithoutChartRows()
        {
            using (IocContainer.BeginScope())
            {
                Controller controller;
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                    IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatement, long>>().Update(new BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatement { SourceStatementId = "CH" + DateTime.Now.Ticks });
                    controller = CreateController("Common", "BnkFileStatement", "LoadWidget");
                }
                var policy = new SecurityPolicy { Code = "STATEMENT_R" };
                policy.FunctionalRights.Add(FunctionalRightsContainer.FunctionalRightByType<BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementRights>(typeof(MiroLin.Tech.BL.Security.Rights.ReadRight)));
                var role = new UserRole { Code = "STATEMENTS" };
                role.SecurityPolicies.Add(policy);
                var user = IocContainer.Get<IUserSession>().CurrentUser;
                user.Entity.UserRoles.Add(role);
                IocContainer.Get<IUserSession>().CurrentUser = user; // signed in again with its role

                var frame = (ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatement, long>)
                    ((MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)((ALRIMEX.Web.Main.Controllers.ReadOnlyController.ILoadWidgetController)controller).LoadWidget("0", "1", "0")).Model;
                IocContainer.Get<IUserSession>().CurrentUser = null;

                Assert.IsFalse(frame.ChartData.Any());
            }
        }
    }
}
