#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    
    #line 1 "..\..\Views\Administration\UserRole\UserRoleCard.cshtml"
    using ALRIMEX.Web.Main;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Administration/UserRole/UserRoleCard.cshtml")]
    public partial class _Views_Administration_UserRole_UserRoleCard_cshtml : System.Web.Mvc.WebViewPage<System.Object>
    {
        public _Views_Administration_UserRole_UserRoleCard_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");


            
            #line 3 "..\..\Views\Administration\UserRole\UserRoleCard.cshtml"
  
    if((string)ViewData["Title"] == "")
    {
        ViewData["Title"] = @SR.UserRole;
    }

            
            #line default
            #line hidden
            
            #line 8 "..\..\Views\Administration\UserRole\UserRoleCard.cshtml"
  
    var isEditable = ViewData["ViewMode"] == null;

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 10 "..\..\Views\Administration\UserRole\UserRoleCard.cshtml"
Write(Html.EntityWithExtendersCardJQueryTabFor("General", isEditable));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            \r\n\r\n            \r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
