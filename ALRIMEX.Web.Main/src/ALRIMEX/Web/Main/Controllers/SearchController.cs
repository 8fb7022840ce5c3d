/*
 * Serves search result pages for signed-in users. Index runs a full-text search with an empty
 * query. SearchFullTextResult builds a SearchModel from the query, initialises it with the URL
 * prefix and renders it. ConfigSecurity adds FluentSecurity rules that deny anonymous access to
 * those two actions.
 */
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main.Models;

namespace ALRIMEX.Web.Main.Controllers
{
    [Authorize]
    [DisplayEntityName("Search", typeof(SR))]
    public class SearchController : IxnedorBaseController
    {
        public ActionResult SearchResultBasic()
        {
            return View();
        }
        public ActionResult SearchResultAdvanced()
        {
            // Advanced search reuses the basic results view.
            return View("SearchResultBasic");
        }
        public ActionResult Index()
        {
            return SearchFullTextResult(string.Empty);
        }

        public ActionResult SearchFullTextResult(string q)
        {

            var searchModel = new SearchModel(q);
            searchModel.Init(this.GetUrlPrefix());
            return View("SearchFullTextResult", searchModel);
        }


        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
                throw new System.ArgumentNullException("configurator"); 
            configurator.For<SearchController>(x => x.Index()).DenyAnonymousAccess();
            // The null argument only names the action inside the expression and is never passed to
            // a real call.
            configurator.For<SearchController>(x => x.SearchFullTextResult(null)).DenyAnonymousAccess();
        }
    }
}
