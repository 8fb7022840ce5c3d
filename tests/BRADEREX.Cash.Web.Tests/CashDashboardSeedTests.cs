using System.Linq;
using System.Reflection;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>The schema worker's Cash dashboard made on this build's menu (the cash grid's entry, over the cash flows, comes
        /// before their list's): its Treasury portlet links the cash flow list, the cash grid once and the cash flows' create card.</summary>
        [TestMethod]
        public void CashDashboardSeed_TreasuryLinksTheCashFlowListAndTheCashGrid()
        {
            using (IocContainer.BeginScope())
            {
                FileMenu.LoadMenu();
                var menu = new TechMenuBuilder().MenuRoot.ModuleMenus.SelectMany(m => m.Value.CategoryMenus).SelectMany(c => c.Value.SubMenus).ToList(); // as the seed takes it
                var dashboard = new Dashboard();
                typeof(Presentation.Test.TestSchima).Assembly.GetType("Presentation.Test.Repository")
                    .GetMethod("AddPortletsForCashDefDashboard", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { dashboard, menu });

                var links = dashboard.Portlets.Single(p => p.Name == "Treasury").Links.OrderBy(l => l.PositionInList).Select(l => l.ReferenceTaskId.Split('#')[0]);
                CollectionAssert.AreEqual(new[] { "cash/cashflow", "cash/cashgrid", "cash/cashflow/Create" }, links.Skip(1).ToList());
            }
        }
    }
}
