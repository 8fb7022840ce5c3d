/*
 * Returns the default Index view with no model.
 */
using System.Web.Mvc;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
