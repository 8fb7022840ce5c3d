using System.IO;
using System.Web.Mvc;
using ALRIMEX.Web.Tests;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.BankAccountAnalysis;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Controllers.Tools;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashFlowListTests
    {
        /// <summary>The bank account analysis page as the site serves it, its filter panel rendered by the site's view (the page answered 500: the filter's profile was drawn as an embedded card).</summary>
        [TestMethod]
        public void BankAccountAnalysisPage_ItsFilterPanelShowsTheFiltersFields()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (BankAccountAnalysisController)CreateController("BankAccountAnalysis", "Index");
                controller.ControllerContext.RouteData.DataTokens["Namespaces"] = new[] { typeof(BankAccountAnalysisController).Namespace }; // as the area's route names it
                ViewEngines.Engines.Clear(); // the site's views
                ViewEngines.Engines.Add(new SiteViews());
                var page = (IxnedorViewResultFasade)controller.Index(null, null);
                page.View = new LedgerFilterPanel();
                var output = new StringWriter();
                controller.HttpContext.Response.Output = output;

                page.ExecuteResult(controller.ControllerContext);

                StringAssert.Contains(output.ToString(), "<label for=\"RptCcy_SSL_Id\">Currency");
                StringAssert.Contains(output.ToString(), "name=\"FromDateFormula\"");
            }
        }

        /// <summary>The ledger page's filter panel: its filter through the site's view (Html.Partial("_ConfiguredFilterForm", Model.Filter)).</summary>
        private class LedgerFilterPanel : IView
        {
            public void Render(ViewContext context, TextWriter writer) =>
                writer.Write(SiteViews.Render(context, "_ConfiguredFilterForm", new ViewDataDictionary(context.ViewData) { Model = ((BankAccountAnalysisLedgerModel)context.ViewData.Model).Filter }));
        }
    }
}
