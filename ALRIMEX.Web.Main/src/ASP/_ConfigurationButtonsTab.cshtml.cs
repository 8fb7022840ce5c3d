namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using MiroLin.Web.Models;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/Configuration/_ConfigurationButtonsTab.cshtml")]
    public class _Views_FilterGrid_Configuration__ConfigurationButtonsTab_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.IList<MiroLin.Web.Models.UserActionDescriptor>>
    {
        public _Views_FilterGrid_Configuration__ConfigurationButtonsTab_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"actionbar configuration-actions\"");

WriteLiteral(">\r\n");

            
            #line 9 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
     foreach (UserActionDescriptor action in Model)
    {
        string btnClass;
        switch (action.ButtonType)
        {
            case ButtonType.Primary:
                btnClass = "btn-primary";
                break;
            case ButtonType.Secondary:
                btnClass = "btn-secondary";
                break;
            case ButtonType.Tetriary:
                btnClass = "btn-default";
                break;
            default: 
                btnClass = string.Empty;
                break;
        }

            
            #line default
            #line hidden
WriteLiteral("        <a");

WriteAttribute("id", Tuple.Create(" id=\"", 660), Tuple.Create("\"", 685)
, Tuple.Create(Tuple.Create("", 665), Tuple.Create<System.Object, System.Int32>(action.ActionHtmlId
, 665), false)
);

WriteLiteral(" role=\"menuitem\"");

WriteLiteral(" tabindex=\"-1\"");

WriteAttribute("class", Tuple.Create("\r\n           class=\"", 716), Tuple.Create("\"", 850)
, Tuple.Create(Tuple.Create("", 736), Tuple.Create("btn", 736), true)
, Tuple.Create(Tuple.Create(" ", 739), Tuple.Create<System.Object, System.Int32>(btnClass
, 740), false)
, Tuple.Create(Tuple.Create(" ", 749), Tuple.Create<System.Object, System.Int32>(action.GetSelectorTypeClassName()
, 750), false)
, Tuple.Create(Tuple.Create(" ", 784), Tuple.Create<System.Object, System.Int32>(action.GetActionConfigPanelClassName()
, 785), false)
, Tuple.Create(Tuple.Create(" ", 824), Tuple.Create<System.Object, System.Int32>(action.AdditionalClasses
, 825), false)
);

WriteLiteral("\r\n           href=\"javascript:void(0);\"");

WriteAttribute("action-type", Tuple.Create("\r\n           action-type=\"", 890), Tuple.Create("\"", 937)
, Tuple.Create(Tuple.Create("", 916), Tuple.Create<System.Object, System.Int32>(action.Url.ToLower()
, 916), false)
);

WriteAttribute("title", Tuple.Create("\r\n           title=\"", 938), Tuple.Create("\"", 1039)
, Tuple.Create(Tuple.Create("", 958), Tuple.Create<System.Object, System.Int32>(string.IsNullOrEmpty(action.TitleText) ? action.DisplayText : action.TitleText
, 958), false)
);

WriteLiteral("\r\n           ");

            
            #line 30 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
      Write(action.NewWindow ? "target=new" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral("\r\n           data-url=\"");

            
            #line 31 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                Write(Url.Action(action.Url,action.ControllerRouteValues));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           data-params=\"");

            
            #line 32 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                   Write(action.UrlParams);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           data-go-to-card=\"");

            
            #line 33 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                      Write(action.IsGoToCard ? "yes" : "no");

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           data-use-post=\"");

            
            #line 34 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                    Write(action.UsePostMethod ? "yes" : "no");

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           data-body-params=\"");

            
            #line 35 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                       Write(action.ParamsInBody == null ? "" : action.ParamsInBody);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           data-action-params=\"");

            
            #line 36 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                         Write(action.Params);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           w-clientfunction=\"");

            
            #line 37 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                        Write(action.ClientFunction);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           w-dialog=\"");

            
            #line 38 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                  Write(action.DialogChoosing ? "yes" : "no");

            
            #line default
            #line hidden
WriteLiteral("\"\r\n");

            
            #line 39 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
            if(action.IsToStayInCardAfterAction)
            {

            
            #line default
            #line hidden
WriteLiteral(" ");

WriteLiteral(" is-do-ajax=\"\"\r\n");

            
            #line 41 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                if (action.IsToSetDialogAjaxUrlAfterAction)
                {

            
            #line default
            #line hidden
WriteLiteral(" ");

WriteLiteral(" dlg-after-ajax-url=\"\"\r\n");

            
            #line 43 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                }
            }

            
            #line default
            #line hidden
WriteLiteral("           dlg-is-before-action=\"");

            
            #line 45 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                            Write(action.IsDialogBeforeAction ? "yes" : "no");

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           dlg-open-condition-function=\"");

            
            #line 46 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                                   Write(action.OpenDialogConditionFunction);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           dlg-title=\"");

            
            #line 47 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                  Write(action.DialogTitle);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n           dlg-text=\"");

            
            #line 48 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                 Write(action.DialogText);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n");

WriteLiteral("           ");

            
            #line 49 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
      Write(action.DialogButtonsAttributes);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 49 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                                           Write(action.ActionHtmlAttributesStr);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 50 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
      if (action.ValidationScope.HasValue)
           {

            
            #line default
            #line hidden
WriteLiteral(" ");

WriteLiteral(" action-scope=\"");

            
            #line 52 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
                                     Write((int)action.ValidationScope.Value);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n");

            
            #line 53 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
           }

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("           ");

            
            #line 55 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
      Write(Html.Raw(action.DisplayText ?? ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 56 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
       if (!string.IsNullOrEmpty(action.IconClasses))
       {

            
            #line default
            #line hidden
WriteLiteral("               <span");

WriteLiteral(" unselectable=\"on\"");

WriteAttribute("class", Tuple.Create(" class=\"", 2369), Tuple.Create("\"", 2396)
, Tuple.Create(Tuple.Create("", 2377), Tuple.Create<System.Object, System.Int32>(action.IconClasses
, 2377), false)
);

WriteLiteral("></span>\r\n");

            
            #line 58 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
       }

            
            #line default
            #line hidden
WriteLiteral("        </a>\r\n");

            
            #line 60 "..\..\Views\FilterGrid\Configuration\_ConfigurationButtonsTab.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</div>");

        }
    }
}
#pragma warning restore 1591
