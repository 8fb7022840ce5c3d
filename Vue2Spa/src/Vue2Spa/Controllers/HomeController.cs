/*
 * Serves the page that hosts the client app, passing the configured ODataUrlPath to the view as
 * ODATA_URL, plus a plain error view.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace Vue2Spa.Controllers {
	public class HomeController : Controller {
		private readonly string _odataUrl;
		public HomeController(IConfiguration configuration) {
			_odataUrl = configuration.GetSection("ODataUrlPath").Value;
		}
		public IActionResult Index() {
			ViewData["ODATA_URL"] = _odataUrl;
			return View();
		}
		public IActionResult Error() {
			return View();
		}
	}
}
