/*
 * Renders a letter design as HTML: it loads and prepares the template file, asks the report
 * manager for its object model, and hands that layout to RptElementAnalyzer for the markup.
 */
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.AccAuthorization.Web.Extensions
{
    public static class HtmlReportExtensions
    {
        public static MvcHtmlString RptDOM2A4Design(this HtmlHelper @this, AccAuthLetterUserTemplate userTemplate, string fileTemplate)
        {
            var bs = IocContainer.Get<IReportManager>();

            var content = LetterToBankModelHelper.GetFileOfLetter(fileTemplate).GetContentPrepared();
            // A model that is not a ReportLayout becomes null here, so the caller gets an error
            // text instead of markup.
            var rptDOM = bs.GetReportDOM(content) as ReportLayout;
            if (rptDOM == null)
                return new MvcHtmlString("The report document object model is failed!");

            var parser = new RptElementAnalyzer(userTemplate, rptDOM);
            return parser.GetLetter();
        }
    }
}
