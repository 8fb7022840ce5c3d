using System.Web.Mvc;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>The bank list's actions link to their own addresses: its Create to the bank's create card, its Audit to the bank's (it
        /// linked the bare "Create", which the browser resolves beside the list: /common/Create, PageNotFound).</summary>
        [TestMethod]
        public void BankList_ItsActions_LinkToTheirOwnAddresses()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (Controllers.BankController)OnRequest(BankPage("Index"), "/common/bank");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger()); // the request's logger, as the controller's BeginExecute sets it
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new EmptyPartials()); // the partials its actions render for their dialogs
                FluentSecurity.SecurityConfigurator.Configure(c => c.Advanced.IgnoreMissingConfiguration()); // every action allowed, as in FullTextSearchTests
                string actions;
                try
                {
                    var page = (FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Index(null, null)).Model;
                    actions = SiteViews.Render(controller.ControllerContext, "FilterGrid/_GridUserActions", new ViewDataDictionary(page.UserActionsModel));
                }
                finally
                {
                    System.Web.HttpContext.Current = null;
                    typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }

                StringAssert.Contains(actions, "href=\"/common/bank/Create\"");
                StringAssert.Contains(actions, "href=\"/common/bank/Audit\""); // a base controller's, through the list's
            }
        }

        /// <summary>The import rejects' list answers with its actions, its Audit (an audit controller registered under a name of its own, no
        /// address of its own) through the list's (the list answered 500: ArgumentOutOfRangeException in ControllerTools.GetHandlerLink).</summary>
        [TestMethod]
        public void ImportRejectList_ItsAuditOfAControllerOfItsOwn_LinksThroughTheList()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (Controllers.ImportReject2SByController)OnRequest(CreateController("Common", "ImportReject2SBy", "Index"), "/common/importreject2sby");
                controller.ControllerContext.RouteData.DataTokens["Namespaces"] = new[] { typeof(Controllers.ImportReject2SByController).Namespace };
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new EmptyPartials());
                FluentSecurity.SecurityConfigurator.Configure(c => c.Advanced.IgnoreMissingConfiguration());
                string actions;
                try
                {
                    var page = (FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Index(null, null)).Model;
                    actions = SiteViews.Render(controller.ControllerContext, "FilterGrid/_GridUserActions", new ViewDataDictionary(page.UserActionsModel));
                }
                finally
                {
                    System.Web.HttpContext.Current = null;
                    typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }

                StringAssert.Contains(actions, "href=\"/common/importreject2sby/Audit\"");
            }
        }

        /// <summary>The bank list's print to PDF links the address its export (GetGridPdf) reads the list's page from: the site's lowercase
        /// address with the page's filter and layout (it linked /common/bank/GetGridPdf, from which the export asked for itself and never answered).</summary>
        [TestMethod]
        public void BankList_ItsPrintToPdf_LinksTheListsLowercaseAddressWithItsFilterAndLayout()
        {
            var (page, actions) = BankListActions(c => c.Advanced.IgnoreMissingConfiguration());

            StringAssert.Contains(actions, $"href=\"/common/bank/getgridpdf?filterId={page.GridModel.GetFilterId()}&amp;viewId={page.GridModel.GetViewSettingsId()}\"");
        }

        /// <summary>A bank list's action a policy refuses, not strictly (drawn disabled: DisableByDenyOnly), is drawn without a link, as the card's
        /// panel draws one (it linked "//SaveGridAsPortlet", another host to a browser).</summary>
        [TestMethod]
        public void BankList_AnActionDrawnDisabled_HasNoLink()
        {
            var (_, actions) = BankListActions(c => { c.GetAuthenticationStatusFrom(() => true); c.Advanced.IgnoreMissingConfiguration();
                c.For<Controllers.BankController>(x => x.SaveGridAsPortlet(0, 0, 0, null, null, 0)).AddPolicy(new FluentSecurity.Policy.DenyAuthenticatedAccessPolicy()); });

            StringAssert.Contains(actions, "<a class=\"grid-action\" title=\"DisableByDenyOnly\">");
            Assert.IsFalse(actions.Contains("href=\"//"), actions);
        }

        /// <summary>The bank list's page and its actions as the list draws them (_GridUserActions), under that security configuration.</summary>
        private static (FilterGridTaskModel, string) BankListActions(System.Action<FluentSecurity.ConfigurationExpression> security)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (Controllers.BankController)OnRequest(BankPage("Index"), "/common/bank");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new EmptyPartials());
                FluentSecurity.SecurityConfigurator.Configure(security);
                try
                {
                    var page = (FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Index(null, null)).Model;
                    return (page, SiteViews.Render(controller.ControllerContext, "FilterGrid/_GridUserActions", new ViewDataDictionary(page.UserActionsModel)));
                }
                finally
                {
                    System.Web.HttpContext.Current = null;
                    typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }
            }
        }
    }
}
