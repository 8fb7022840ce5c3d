#pragma warning disable 1591

namespace ASP
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/Home/Index.cshtml")]
    public class _Views_BRADEREX_Home_Index_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_BRADEREX_Home_Index_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<html>\r\n\t<head" +
">\r\n\t\t<title>AccAut</title>\r\n\t</head>\r\n\t<body>\r\n\t<h1>Test page of Accaunt Autori" +
"zation Web module</h1>\r\n\t</body>\r\n</html>");

        }
    }
}
#pragma warning restore 1591
