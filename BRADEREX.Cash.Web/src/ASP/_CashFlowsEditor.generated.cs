#pragma warning disable 1591
namespace ASP
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    using System.Linq;
    
    
    
    
    
    using MiroLin.Tools;
    
    
    
    
    using MiroLin.BL.Serialization;
    
    
    
    using MiroLin.Web.Controllers.Tools;
    
    
    using MiroLin.BL;
    
    
    
    using MiroLin.BL;
    
    
    
    
    
    using Kendo.Mvc.UI;
    
    
    using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
    
    using BRADEREX.Cash.Web.Models.CashGrid;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    
    
    
    
    using Newtonsoft.Json;
    
    
    using MiroLin.BL;
    
    
    
    
    
    
    
    
    using MiroLin.Tools;
    
    using MiroLin.Web.Controllers.Tools;
    
    
    using ALRIMEX.Web.Main;
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/Shared/_CashFlowsEditor.cshtml")]
    public class _Views_Cash_Shared__CashFlowsEditor_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Cash_Shared__CashFlowsEditor_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

   MiroLin.Web.JavascriptHelper.Create(System.Web.WebPages.WebPageContext.Current).Std("cashFlowsEditor");
    var name = ((System.Web.Mvc.ViewDataDictionary)(Html.ViewData)).TemplateInfo.HtmlFieldPrefix;

    var prefix = System.Web.Mvc.HtmlHelper.GenerateIdFromName(name);

   


    var isEditable = ViewData["ViewMode"] == null;

    


                                                                
    var cashFlows =  (System.Collections.Generic.HashSet<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel>)Html.ViewData.Model ?? new System.Collections.Generic.HashSet<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel>(); // a refused card posts no flows

    var cfModel = new BRADEREX.Cash.Web.Models.CashFlowsGeneration.TrnCashFlowsGridModel 
    {
        Flows = cashFlows.ToList(),
        GridId = $"{prefix}_Grid",
        DetailTemplateId = "flowsDetailTemplate",
        Editable = isEditable
    };

WriteLiteral("\r\n\r\n\r\n<script");

WriteLiteral(" id=\"cashFlowItem\"");

WriteLiteral(" type=\"text/kendo-ui-template\"");

WriteLiteral(">\r\n    <input type=\"hidden\" name=\"");

            
            #line 49 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 49 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Identifier));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Identifier #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 50 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 50 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Rate));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Rate #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 51 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 51 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Id));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Id #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 52 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 52 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Account));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Account #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 53 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 53 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.BudgetCode));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.BudgetCode #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 54 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 54 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.FlowCode));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.FlowCode #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 55 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 55 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Status));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Status #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 56 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 56 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.IsDebit));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.IsDebit #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 57 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 57 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.TrnDate));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.TrnDate #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 58 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 58 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.ValueDate));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.ValueDate #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 59 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 59 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.TrnCurrency));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.TrnCurrency #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 60 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 60 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.TrnAmount));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.TrnAmount #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 61 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 61 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Amount));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Amount #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 62 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 62 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Currency));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Currency #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 63 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 63 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Description));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Description || \'\' #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 64 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 64 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Reference));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Reference || \'\' #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 65 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                         Write($"{name}");

            
            #line default
            #line hidden

WriteLiteral("[#= data.Order #].");

            
            #line 65 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                                          Write(nameof(CashFlowModel.Origin));

            
            #line default
            #line hidden

WriteLiteral("\" value=\"#: data.Origin #\" />\r\n</script>\r\n<script");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(" id=\"flowsDetailTemplate\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 67 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
Write(Html.Partial("_CashFlowsGrid", new BRADEREX.Cash.Web.Models.CashGrid.CashFlowsGridModel("") { RenderTemplate = true, GridId = $"fees_#=Identifier#" }));

            
            #line default
            #line hidden

WriteLiteral("\r\n</script>\r\n\r\n<div>\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 3556), Tuple.Create("\"", 3569)
, Tuple.Create(Tuple.Create("", 3561), Tuple.Create<System.Object, System.Int32>(prefix
, 3561), false)
);

WriteLiteral(" class=\"cash-flows-grid-cont\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 73 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
Write(Html.Partial("_CashFlowsGrid", cfModel, new System.Web.Mvc.ViewDataDictionary()));

            
            #line default
            #line hidden

WriteLiteral("\r\n</div>\r\n<div");

WriteLiteral(" class=\"cash-flows-grid-inputs\"");

WriteLiteral("></div>\r\n</div>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    (function() {\r\n        $(\"#");

            
            #line 78 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
         Write(prefix);

            
            #line default
            #line hidden

WriteLiteral("\")\r\n            //.data(\"name\", \"");

            
            #line 79 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                       Write(name);

            
            #line default
            #line hidden

WriteLiteral("\")\r\n            .data(\"editable\", ");

            
            #line 80 "..\..\Areas\Cash\Views\Shared\_CashFlowsEditor.cshtml"
                          Write(JSON.ToString(isEditable));

            
            #line default
            #line hidden

WriteLiteral(")\r\n            \r\n\r\n        ;\r\n    })();\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
