#pragma warning disable 1591

namespace ASP
{
    #line 4 "..\..\Views\Shared\Footer.cshtml"
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\Shared\Footer.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\Footer.cshtml"
using ALRIMEX.Web.Main.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\Footer.cshtml"
using ALRIMEX.Web.Main;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\Footer.cshtml"
using MiroLin.BL.Localization;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/Footer.cshtml")]
    public class _Views_Shared_Footer_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.LanguagesModel>
    {
        public _Views_Shared_Footer_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 7 "..\..\Views\Shared\Footer.cshtml"
this.SwitchLanguage(Model);

            
            #line default
            #line hidden
WriteLiteral(@"
<footer class=""footer show-on-menu-ready"">
    <div class=""wrapper"">
        <a class=""logo-sage"" href=""http://www.vendor.example""> </a>
        <ul>
            <li>© ");

            
            #line 12 "..\..\Views\Shared\Footer.cshtml"
             Write(DateTimeHelper.CurrentUserNow.Year);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 12 "..\..\Views\Shared\Footer.cshtml"
                                                       Write(SR.Copyright);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n            <li><a href=\"http://www.vendor.example/contact-us\" target=\"_blank\" rel=\"" +
"noopener\">Contact Us</a></li>\r\n            <li><span class=\"clickSelectable\">");

            
            #line 14 "..\..\Views\Shared\Footer.cshtml"
                                         Write(Html.Partial("_Version"));

            
            #line default
            #line hidden
WriteLiteral("</span></li>\r\n            <li>IDDN.FR.001.08007.xxx.2018</li>\r\n        </ul>\r\n     " +
"   <div class=\"language\">\r\n");

WriteLiteral("            ");

            
            #line 18 "..\..\Views\Shared\Footer.cshtml"
       Write(Html.TextBox("_language", Model.SelectedLanguageCode, new { @class = "login-select-language", type = "hidden" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</footer>\r\n");

        }
    }
}

#pragma warning restore 1591
