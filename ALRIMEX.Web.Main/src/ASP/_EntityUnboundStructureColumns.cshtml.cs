#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using Kendo.Mvc.UI;
    using MiroLin.BL;
    using MiroLin.BL.Serialization;
    using MiroLin.Tech;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Controllers;
    using ALRIMEX.Web.Main.Models.CustomCellTemplates;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_EntityUnboundStructureColumns.cshtml")]
    public class _Views_Shared__EntityUnboundStructureColumns_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.ISet<MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField>>
    {
#line hidden

public void AddItems(Kendo.Mvc.UI.Fluent.TreeViewItemFactory node, IEnumerable<ITreeViewNode> Items, IEnumerable<EntityUnboundStructureField> addedColumns)
        {
            if (Items == null)
            {
                return;
            }

            foreach (var item in Items)
            {
                node.Add()
                    .Checked(addedColumns.Any(t => string.Equals(t.PredefinedColCode, item.Value)))
                    .Expanded(item.Expanded)
                    .HasChildren(item.Children != null && item.Children.Count > 0)
                    .Id(item.Value)
                    .Text(item.Text)
                    .Visible(item.Visible)
                    .Enabled(item.Enabled)
                    .HtmlAttributes(new Dictionary<string, object> { { "data-name", item.Text } });
            }
        }
        public _Views_Shared__EntityUnboundStructureColumns_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 8 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 100 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
    JavascriptHelper.Create(System.Web.WebPages.WebPageContext.Current).Std("simpleGridColumns");
    var container = (EntityUnboundStructureBase)ViewData.ModelMetadata.Container;
    var predefCol = IocContainer.GetAll<IPredefinedCustomCellGridConfig>()
                               .First(t => t.EntityPathSuffix == container.EntityPathSuffix)
                           .GetColumns()
                           .Where(x => !x.IsHiden);

    var modelOrdered = Model.OrderBy(t=>t.Order).ToList();

    foreach (var item in modelOrdered)
    {
        if (!string.IsNullOrEmpty(item.PredefinedColCode) && !item.IsHiden)
        {
            item.DisplayName = predefCol.FirstOrDefault(t => string.Equals(t.Code, item.PredefinedColCode))?.GetFullLocalizedName() ?? item.PredefinedColCode;
        }
    }

    string prefix = ViewData.TemplateInfo.HtmlFieldPrefix;

    string fixedPrefix = HtmlHelper.GenerateIdFromName(prefix);
    var viewMode = ViewData["ViewMode"];
    var predefColumnsTree = new TreeViewNode
                            { Visible = true, Text = "Predefined columns", Children = predefCol.Select(t => new TreeViewNode { Text = t.GetFullLocalizedName(), Value = t.Code, Visible = true }).ToList() };
    var addedCols = JSON.SerializeObject(modelOrdered, new JsonConverter[] { new StringEnumConverter() });

#line default
#line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n<script");

WriteLiteral(" id=\"addedColumnTemplate\"");

WriteLiteral(" type=\"text/kendo-ui-template\"");

WriteLiteral(">\r\n    <div class=\"addedColumn row\">\r\n        <span class=\"glyphicon glyphicon-option-v" +
"ertical control-btn field-handler\"></span>\r\n        <input type=\"hidden\" name=\"");


            
            #line 142 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
            Write(prefix);

            
            #line default
            #line hidden
WriteLiteral(".Index\" value=\"#=data.Index#\" />\r\n        <input type=\"hidden\" name=\"");


            
            #line 143 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
            Write(prefix);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Index #].");


            
            #line 143 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                                        Write(nameof(EntityUnboundStructureField.Id));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n               value=\"#= data.Id #\" />\r\n        <input type=\"hidden\" name=\"");


            
            #line 145 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
            Write(prefix);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Index #].");


            
            #line 145 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                                        Write(nameof(EntityUnboundStructureField.Order));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n               value=\"\" class=\"order-container\" />\r\n        <input type=\"hidden\" na" +
"me=\"");


            
            #line 147 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
            Write(prefix);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Index #].");


            
            #line 147 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                                        Write(nameof(EntityUnboundStructureField.IsCustom));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n               value=\"#= data.IsCustom #\" />\r\n        <input type=\"text\" disabled=\"di" +
"sabled\" name=\"");


            
            #line 149 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                        Write(prefix);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Index #].");


            
            #line 149 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                                        Write(nameof(EntityUnboundStructureField.DisplayName));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n               value=\"#= data.DisplayName #\" class=\"k-textbox k-state-disabled\" />\r\n" +
"        <input type=\"hidden\" name=\"");


            
            #line 151 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
            Write(prefix);

            
            #line default
            #line hidden
WriteLiteral("[#= data.Index #].");


            
            #line 151 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                                        Write(nameof(EntityUnboundStructureField.PredefinedColCode));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n               value=\"#= data.PredefinedColCode #\" />\r\n        <a class=\"control-btn row" +
"-remove\" title=\"");


            
            #line 153 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                   Write(MiroLin.Web.SR.Delete);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"vertical-align: middle;\"><span class=\"glyphicon glyphicon-remove\"></span></a" +
">\r\n    </div>\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"simple-grid-columns-config container-fluid\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        <h4>");


            
            #line 158 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
       Write(ALRIMEX.Web.Main.SR.ColumnsConfiguration);

            
            #line default
            #line hidden
WriteLiteral("</h4>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"col-md-5 col-sm-12 simple-grid-predef-columns\"");

WriteLiteral(">\r\n            <div>");


            
            #line 161 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
             Write(ALRIMEX.Web.Main.SR.PredefinedColumns);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div>\r\n");


            
            #line 163 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                
                
                var predefColTree = fixedPrefix + "_Tree_" + predefColumnsTree.Value;
                

            
            #line default
            #line hidden
            
            #line 166 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
           Html.Kendo().TreeView()
                .Name(predefColTree)
                .Items(ii => AddItems(ii, predefColumnsTree.Children, modelOrdered))
                .AutoBind(false)
                .ExpandAll(true)
                .Checkboxes(checkboxes => { checkboxes.Enabled(true); })
                .HtmlAttributes(predefColumnsTree.Visible ? (object)new { } : new { hidden = "hidden" })
                .Events(e =>
                {
                    e.Check("braderex.moduleData[\"braderex.simpleGridColumns\"].instance.onNodeChecked");
                })
                .Render();

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"col-md-7 col-sm-12 simple-grid-added-columns-cont\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"row hidden\"");

WriteLiteral(">\r\n                <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(">");


            
            #line 180 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                        Write(ALRIMEX.Web.Main.SR.AddColumn);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n            </div>\r\n            <div>");


            
            #line 182 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
             Write(ALRIMEX.Web.Main.SR.AddedColumns);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"simple-grid-added-columns container\"");

WriteLiteral(" data-init=\"");


            
            #line 183 "..\..\Views\Shared\_EntityUnboundStructureColumns.cshtml"
                                                                                                     Write(addedCols);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
