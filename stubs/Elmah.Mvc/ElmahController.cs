// Stand-in for Elmah.Mvc's ElmahController: its page lists the errors of the application's ELMAH log, latest first.
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Elmah.Mvc
{
    public class ElmahController : Controller
    {
        private const int PAGE_SIZE = 15;

        public ActionResult Index(string resource)
        {
            // Any sub-resource gives 404 here; Elmah.Mvc passes it to ELMAH's handler, which
            // serves detail pages, feeds and styles.
            if (!string.IsNullOrEmpty(resource))
                return HttpNotFound();

            var entries = new List<ErrorLogEntry>();
            var total = ErrorLog.GetDefault(System.Web.HttpContext.Current).GetErrors(0, PAGE_SIZE, entries);
            var html = new StringBuilder("<!DOCTYPE html><html><head><title>Error log</title></head><body>")
                .Append("<h1>Error log</h1><p>").Append(total).Append(" error(s)</p><table><tr><th>Time</th><th>URL</th><th>Type</th><th>Message</th></tr>");
            foreach (var entry in entries)
                html.Append("<tr><td>").Append(HttpUtility.HtmlEncode(entry.Error.Time.ToString("u")))
                    .Append("</td><td>").Append(HttpUtility.HtmlEncode(entry.Error.Url))
                    .Append("</td><td>").Append(HttpUtility.HtmlEncode(entry.Error.Exception.GetType().FullName))
                    .Append("</td><td>").Append(HttpUtility.HtmlEncode(entry.Error.Exception.Message)).Append("</td></tr>");
            return Content(html.Append("</table></body></html>").ToString(), "text/html");
        }
    }
}
