/*
 * Sends signed-in users to external links looked up by key through ExternalLinksHelper, either by
 * HTTP redirect or by returning the link as JSON for the client to open in a new tab. Help picks
 * its key from the current user's culture. Each action logs the link before returning it.
 */
using System.Web.Mvc;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.UI;

namespace ALRIMEX.Web.Main.Controllers
{
    [Authorize]
    public class RouterController : CustomTaskController
    {
        [MenuEntry(false, true)]
        public ActionResult Help()
        {
			string link;

			// Upper-casing the two-letter code makes the match ignore case, so "fr" and "FR" both
			// give the French help, while any other language, such as German "de", falls to
			// OnlineHelpDefault.
			switch (IocContainer.Get<IUserLocalization>().CultureInfo.TwoLetterISOLanguageName.ToUpper())
			{
				case "FR":
					link = GetExternalLink("OnlineHelpFrench");
					break;
				case "EN":
					link = GetExternalLink("OnlineHelpEnglish");
					break;
				case "ES":
					link = GetExternalLink("OnlineHelpSpanish");
					break;
				default:
					link = GetExternalLink("OnlineHelpDefault");
					break;
			}

			Logger.LogMessage("Open help link " + ControllerTools.GetAHref(link, "Help"));
            return Redirect(link);
        }

        [MenuEntry(false, true)]
        public ActionResult Route(string urlKey)
        {
            string link = GetExternalLink(urlKey);

            Logger.LogMessage("Open " + ControllerTools.GetAHref(link, null) + " external link");
            return Redirect(link);
        }

        [MenuEntry(false, true)]
        public JsonResult RouteBlank(string urlKey)
        {
            string link = GetExternalLink(urlKey);

            Logger.LogMessage("Open " + ControllerTools.GetAHref(link, null) + " external link in new tab");
            // The object is serialized to a JSON string and then wrapped by Json again, so the
            // client receives a quoted string such as "{\"link\":\"...\"}" and must parse it
            // twice.
            return Json(JsonConvert.SerializeObject(new { link }));
        }

        private static string GetExternalLink(string key)
        {
            // Returns the URI text as it was given rather than a normalized form.
            return ExternalLinksHelper.GetLink(key).OriginalString;
        }
    }
}
