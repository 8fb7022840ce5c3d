#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/Shared/_CashGridRows.cshtml")]
    public class _Views_Cash_Shared__CashGridRows_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public void AddItems(
            TreeViewItemFactory node, 
            IEnumerable<MiroLin.Web.ViewModelConfiguration.ComponentBuilders.ITreeViewNode> Items
        )
        {
            if (Items == null)
            {
                return;
            }
	
            foreach (var item in Items)
            {
                node.Add()
                    .Checked(item.Checked)
                    .Expanded(item.Expanded)
                    .HasChildren(item.Children != null && item.Children.Count > 0)
                    .Id(item.Value)
                    .Text(item.Text)
                    .Visible(item.Visible)
                    .HtmlAttributes(new Dictionary<string, object> {
                        { "data-type", ((BRADEREX.Cash.Web.Helpers.CashTreeNode)item).Type },
                        { "data-hint", ((BRADEREX.Cash.Web.Helpers.CashTreeNode)item).Description },
                        { "data-isdebit", ((BRADEREX.Cash.Web.Helpers.CashTreeNode)item).IsDebit.ToString().ToLowerInvariant() },
                        { "data-identifier", ((BRADEREX.Cash.Web.Helpers.CashTreeNode)item).Id.ToString() },
                    })
                    .Items(ii => AddItems(ii, item.Children));
            }
        }
        
        #line hidden

        public override void Execute()
        {


WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
    
    var js = MiroLin.Web.JavascriptHelper.Create(System.Web.WebPages.WebPageContext.Current).Std(@"cashGridRows");
    
    var fieldName = ViewData.TemplateInfo.HtmlFieldPrefix;
    var fieldId = System.Web.Mvc.HtmlHelper.GenerateIdFromName(fieldName);

    var vmMode = ViewData["ViewMode"] == null;

    var attr = MiroLin.Web.ViewDataExtensions.GetModelAttribute<BRADEREX.Cash.Web.ViewModelConfiguration.CashGridRowsAttribute>(Html.ViewData, fieldName);
    var rowsSet = (System.Collections.Generic.ISet<BRADEREX.Cash.BL.Setup.CashGridRow>)Html.ViewData.Model;
    var rowsType = ((BRADEREX.Cash.BL.Setup.CashGridStructure)Html.ViewData.ModelMetadata.Container).Type;
    var nodes = attr.GetRows(rowsType, rowsSet);

    var rowsTreeNode = BRADEREX.Cash.Web.Helpers.CashGridStructureHelper.GetRowsTree(((BRADEREX.Cash.BL.Setup.CashGridStructure)Html.ViewData.ModelMetadata.Container), rowsSet, null);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n<script");

WriteLiteral(" id=\"strucRowItem\"");

WriteLiteral(" type=\"text/kendo-ui-template\"");

WriteLiteral(">\r\n    <input type=\"hidden\" name=\"");

            
            #line 27 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 27 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                    Write("Id");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#= data.Id #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 28 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 28 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                    Write("Order");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#= data.Order #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 29 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 29 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                    Write("Type");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#= data.Type #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 30 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 30 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                     Write("Value");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#= data.Value #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 31 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 31 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                    Write("SystemCode_SSL_Id");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#= data.SystemCode #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 32 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 32 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                    Write("Caption");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#: data.Caption #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 33 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 33 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                    Write("Hint");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#: data.Hint #\" />\r\n    <input type=\"hidden\" name=\"");

            
            #line 34 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Order #].");

            
            #line 34 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                    Write("IsDebit");

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#= data.IsDebit #\" />\r\n</script>\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"strucRowRemoveBtn\"");

WriteLiteral(" type=\"text/kendo-ui-template\"");

WriteLiteral(">\r\n    <a class=\"control-btn cash-grid-row-remove\" title=\"");

            
            #line 37 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                                 Write(MiroLin.Web.SR.Delete);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"vertical-align: middle;\"><span class=\"glyphicon glyphicon-remove\"></spa" +
"n></a>\r\n</script>\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"strucRowTreeItem\"");

WriteLiteral(" type=\"text/kendo-ui-template\"");

WriteLiteral(">\r\n    <span class=\"glyphicon glyphicon-option-vertical control-btn\"></span>\r\n    # if" +
" (data.type !== \'code\') { #\r\n    <input type=\"text\" class=\"k-textbox cash-grid-row-capt" +
"ion\" style=\"height:2em;\" value=\"#: data.text #\" />\r\n    <span class=\"k-widget k-textarea\" " +
"style=\"height:2em; overflow:hidden; border-radius:0;\">\r\n        <textarea class=\"k-" +
"input cash-grid-row-hint\" placeholder=\"");

            
            #line 43 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                          Write(MiroLin.Web.SR.Hint);

            
            #line default
            #line hidden
WriteLiteral("\" row=\"1\" style=\"line-height:1.618em; padding:0.178571em 0.8em; width:100%; resiz" +
"e:none;\">#: data.hint || \'\' #</textarea>\r\n    </span>\r\n    # } else { #\r\n    #: data.t" +
"ext #\r\n    # } #\r\n</script>\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"container-fluid\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"col-sm-6\"");

WriteLiteral(">\r\n");

            
            #line 55 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
             foreach (var treeNode in nodes)
            {
                var treeId = fieldId + @"_Tree_" + treeNode.Value;

            
            #line default
            #line hidden
            
            #line 58 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                Html.Kendo().TreeView()
                    .Name(treeId)
                    .Items(ii => AddItems(ii, treeNode.Children))
                    .AutoBind(false)
                    .Checkboxes(checkboxes => 
                    { 
                        checkboxes.Enabled(true); 
                    })
                    .HtmlAttributes(new { @class = (treeNode.Visible ? "" : "hidden") })
                    .Events(e=>e.Check(@"braderex.moduleData[""braderex.cashGridRows""].instance.onNodeChecked"))
                    .Render();

            
            #line default
            #line hidden
            
            #line 68 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n        <div");

WriteLiteral(" class=\"col-sm-6\"");

WriteLiteral(">\r\n            <div");

WriteAttribute("id", Tuple.Create(" id=\"", 5093), Tuple.Create("\"", 5106)
            
            #line 70 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
, Tuple.Create(Tuple.Create("", 5098), Tuple.Create<System.Object, System.Int32>(fieldId
            
            #line default
            #line hidden
, 5098), false)
);

WriteLiteral(" class=\"cash-grid-rows-cont\"");

WriteLiteral(">\r\n");

            
            #line 71 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                Html.Kendo().TreeView()
                    .Name(@fieldId + @"_Tree")
                    .Items(ii => AddItems(ii, rowsTreeNode.Children))
                    .AutoBind(false)
                    .DragAndDrop(true)
                    .Events(e => e.Drop(@"braderex.moduleData[""braderex.cashGridRows""].instance.onNodeDrop").DragEnd(@"braderex.moduleData[""braderex.cashGridRows""].instance.onNodeDragEnd"))
                    .Render();

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"cash-grid-rows-inputs\"");

WriteLiteral("></div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    (function() {\r\n        $(\"#");

            
            #line 87 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
               Write(fieldId);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"name\", \"");

            
            #line 88 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                     Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"editable\", ");

            
            #line 89 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                          Write(MiroLin.BL.Serialization.JSON.ToString(vmMode));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"struc-type-target-id\", \"");

            
            #line 90 "..\..\Views\Cash\Shared\_CashGridRows.cshtml"
                                       Write("Entity_Type");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n\r\n        ;\r\n    })();\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
