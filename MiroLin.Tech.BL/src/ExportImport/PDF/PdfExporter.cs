using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace MiroLin.Tech.BL.ExportImport.PDF
{
    /// <summary>
    /// A grid page as PDF: the page is fetched again over HTTP, with the cookies given (the user's sign-in and session), and its
    /// text written by the plain PDF writer of the tickets.
    /// </summary>
    public class PdfExporter
    {
        private readonly string _allDataUrl;
        private readonly string _pageUrl;
        private readonly PdfPageSettings _pageSettings;

        /// <param name="allDataUrl">The page with all the filtered rows.</param>
        /// <param name="pageUrl">The page as shown, read when the first cannot be.</param>
        /// <param name="classId">The class id of the grid's entity.</param>
        public PdfExporter(string allDataUrl, string pageUrl, Guid classId, PdfPageSettings pageSettings)
        {
            _allDataUrl = allDataUrl;
            _pageUrl = pageUrl;
            ClassId = classId;
            _pageSettings = pageSettings ?? new PdfPageSettings();
        }

        public Guid ClassId { get; }

        /// <summary>Cookies sent with the page request, by name.</summary>
        public IDictionary<string, string> HttpRequestCookies { get; } = new Dictionary<string, string>();

        public byte[] GenerateGridPdf()
        {
            string html;
            try
            {
                html = GetPage(_allDataUrl);
            }
            catch (WebException)
            {
                html = GetPage(_pageUrl);
            }
            return Tickets.TicketPdfWriter.Write(html, null, 0, null, 0, _pageSettings);
        }

        private string GetPage(string url)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            var uri = new Uri(url);
            request.CookieContainer = new CookieContainer();
            foreach (var cookie in HttpRequestCookies)
                request.CookieContainer.Add(uri, new Cookie(cookie.Key, cookie.Value));
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
