#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 1 "..\..\Views\Administration\Shared\SecurityViewerTree.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Administration\Shared\SecurityViewerTree.cshtml"
    using MiroLin.BL.Serialization;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Administration\Shared\SecurityViewerTree.cshtml"
    using MiroLin.Tech.BL;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Administration\Shared\SecurityViewerTree.cshtml"
    using MiroLin.Tech.BL.Security;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Administration\Shared\SecurityViewerTree.cshtml"
    using MiroLin.Web;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Administration/Shared/SecurityViewerTree.cshtml")]
    public class _Views_Administration_Shared_SecurityViewerTree_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.Administration.Web.Models.SecurityPolicyModels.SecurityViewerTreeModel>
    {
        public _Views_Administration_Shared_SecurityViewerTree_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

#line 8 "..\..\Views\Administration\Shared\SecurityViewerTree.cshtml"
var treeList = Html.Kendo().TreeList<TreeRow>()
                .Name("TreeList_" + System.Guid.NewGuid().ToString("N"))
                .Sortable(false)
                .Scrollable(true)
                .Height(550)
                .Filterable(conf => {
                    conf.Extra(false);
                })
                .HtmlAttributes(new
                {
                    @kendo_tree_list = JSON.SerializeObject(Model.Columns)
                })
                .Columns(conf => {
                    conf.Add().Field(t => t.Id).Hidden();
                    conf.Add().Field(t => t.Path).Hidden();

                    conf.Add().Field(t => t.Name)
                        .Title("Name")
                        .Filterable()
                        .Locked()
                        .Width(280);

                    conf.Add().Field(t => t.SummaryRightStr)
                        .Title(MiroLin.Tech.BL.SR.SecurityViewerSummaryRights)
                        .Template("#= braderex.moduleData['braderex.securityViewer'].instance.getSummaryRightCellTemplate(data) #")
                        .Filterable(false)
                        .Locked()
                        .Width(140)
                        .HtmlAttributes(new { @class = "text-center" })
                        .HeaderAttributes(new { @class = "text-center" });


                    foreach (var colGroup in Model.Columns.GroupBy(t => t.RoleName)) {
                        conf.Group(groupConf => {
                            groupConf.Title(colGroup.Key.ToString())
                                .Columns(groupColConf => {
                                    foreach (TreeColumn c in colGroup) {
                                        groupColConf.Add()
                                            .Title(c.PolicyName)
                                            .Template("#= braderex.moduleData['braderex.securityViewer'].instance.getRightCellTemplate(data." + c.CompleteName + ") #")
                                            .Filterable(false)
                                            .Width(190)
                                            .Field(c.CompleteName)
                                            .HtmlAttributes(new { @class = "text-center" })
                                            .HeaderAttributes(new { @class = "text-center" });
                                    }
                                })
                                .HeaderHtmlAttributes(new { @class = "text-center" });
                        });
                    }
                })
                .DataSource(ds => {
                    ds.Ajax()
                        .ServerOperation(false)
                        .Read(read => read.Action(Model.ReadRoutes["Action"].ToString(), Model.ReadRoutes["Controller"].ToString(), Model.ReadRoutes))
                        .Model(m => {
                            m.Id(t => t.Id);
                            m.ParentId(t => t.ParentId);
                            m.Field(t => t.Name).Nullable(false);
                            m.Field(t => t.ParentId).Nullable(false);
                            m.Expanded(true);
                        });
                })
                .Selectable(true)
                .Events(c => c.DataBinding("braderex.moduleData['braderex.securityViewer'].instance.onTreeDataBinding")
                    .DataBound("braderex.moduleData['braderex.securityViewer'].instance.onTreeDataBound")

                );

#line default
#line hidden

WriteLiteral("\r\n\r\n");

treeList.Render();

        }
    }
}
#pragma warning restore 1591
