#pragma warning disable 1591

namespace ASP
{
    using System.Collections.Generic;
    using System.Web.Mvc.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/MultiActionsSelectorPanel.cshtml")]
    public class _Views_Shared_MultiActionsSelectorPanel_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.MultiActionsSelectorModel>
    {
        public _Views_Shared_MultiActionsSelectorPanel_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\MultiActionsSelectorPanel.cshtml"
  
    string area = Context.Request.RequestContext.RouteData.DataTokens["area"] as string ?? string.Empty;
    string controller = Context.Request.RequestContext.RouteData.Values["controller"] as string;
    var routeValueDictionary = Model.GetIdsRouteValueDictionary();
    routeValueDictionary.Add("area", area);
    routeValueDictionary.Add("controller", controller);

#line default
#line hidden
WriteLiteral("\r\n<div>\r\n    <p>");

            
            #line 10 "..\..\Views\Shared\MultiActionsSelectorPanel.cshtml"
  Write(Model.Message);

#line default
#line hidden
WriteLiteral("</p>\r\n    <div");

WriteLiteral(" class=\"list-group\"");

WriteLiteral(">\r\n");

            
            #line 11 "..\..\Views\Shared\MultiActionsSelectorPanel.cshtml"
         foreach (var key in Model.Actions)
        {
            if (!routeValueDictionary.ContainsKey(Model.ActionIdName))
            {
                routeValueDictionary.Add(Model.ActionIdName, key.Key);
            }
            else
            {
                routeValueDictionary[Model.ActionIdName] = key.Key;
            }

#line default
#line hidden
            
            #line 15 "..\..\Views\Shared\MultiActionsSelectorPanel.cshtml"
       Write(Html.ActionLink(key.Value, Model.ActionName, routeValueDictionary, new Dictionary<string, object>(){{ "class", "list-group-item multi-actions-select-item" }}));

#line default
#line hidden
            
            #line 15 "..\..\Views\Shared\MultiActionsSelectorPanel.cshtml"
                                                                                                                                                                                                 ;
        }

#line default
#line hidden
WriteLiteral("    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
