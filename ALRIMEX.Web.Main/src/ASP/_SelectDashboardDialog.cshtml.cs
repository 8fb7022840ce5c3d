#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Routing;
    
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Controllers;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Models.CustomCellTemplates;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_SelectDashboardDialog.cshtml")]
    public class _Views_Shared__SelectDashboardDialog_cshtml : System.Web.Mvc.WebViewPage<MiroLin.Web.Controllers.BaseController.SelectDashboardDialogType>
    {
        public _Views_Shared__SelectDashboardDialog_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 5 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
  
    var type = Model;
    bool portletSelection = (type == MiroLin.Web.Controllers.BaseController.SelectDashboardDialogType.SaveGridAsLink || 
                                type == MiroLin.Web.Controllers.BaseController.SelectDashboardDialogType.SaveCardAsLink);
    bool columnSelection = (type != MiroLin.Web.Controllers.BaseController.SelectDashboardDialogType.SaveChartAsWidget);
    var routeValue = new RouteValueDictionary {
        {"Area",  ""},
        {"Controller","Home"},
        {"Action","GetAvailableDashboards"}};

#line default
#line hidden
WriteLiteral("\r\n\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <span");


            
            #line 17 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
              WriteLiteral(" class=\"dialog-label\"");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 18 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                  Write(MiroLin.Web.SR.SelectDashboard);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <select");


            
            #line 19 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
              WriteLiteral(" id=\"dialog_dashboards_select\"");

            
            #line default
            #line hidden
WriteLiteral(" />\r\n        </td>\r\n");


            
            #line 21 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
         if (portletSelection)
        {

            
            #line default
            #line hidden
WriteLiteral("            <td>\r\n                <span");


            
            #line 23 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                  WriteLiteral(" class=\"dialog-label\"");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 24 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                      Write(MiroLin.Web.SR.SelectPortlet);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <select");


            
            #line 25 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                  WriteLiteral(" id=\"dialog_link_portlets_select\"");

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            </td>\r\n");


            
            #line 27 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        ");


            
            #line 28 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
         if(columnSelection)
        {

            
            #line default
            #line hidden
WriteLiteral("            <td>\r\n                <div");


            
            #line 30 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                  WriteLiteral(" id=\"div_column_num\"");

            
            #line default
            #line hidden


            
            #line 30 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                                     WriteLiteral(" style=\"display:none\"");

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    <span");


            
            #line 31 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                      WriteLiteral(" class=\"dialog-label\"");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 32 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                          Write(MiroLin.Web.SR.SelectColumn);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <select");


            
            #line 33 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                      WriteLiteral(" id=\"dialog_link_columns_select\"");

            
            #line default
            #line hidden
WriteLiteral(" />\r\n                </div>\r\n            </td>\r\n");


            
            #line 36 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </tr>\r\n</table>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(function() {\r\n        $.ajax({\r\n            url: \'");


            
            #line 41 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
             Write(Url.Action("GetAvailableDashboards", routeValue));

            
            #line default
            #line hidden
WriteLiteral(@"',
            type: 'POST',
            contentType: 'application/json; charset=utf-8',
            cache: false
        })
        .done(function (data, textStatus, jqXhr) {
            var modelAvailableDashboards = data || {};
            var dashboards = [];
            for(var d = 0; d < modelAvailableDashboards.length; ++d){
                var dash =
                        {
                            Name: modelAvailableDashboards[d].Name,
                            Columns: modelAvailableDashboards[d].Columns,
                            Portlets: modelAvailableDashboards[d].Portlets,
                            Id: modelAvailableDashboards[d].Id,
                            IsNew: false
                        };
                dashboards.push(dash);
            }
            var newDash =
                            {
                                Name: '");


            
            #line 62 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                 Write(MiroLin.Web.SR.CreateNewDashboard);

            
            #line default
            #line hidden
WriteLiteral(@"',
                                Columns: 1,
                                Portlets: [],
                                Id: '");


            
            #line 65 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                 Write(Guid.Empty);

            
            #line default
            #line hidden
WriteLiteral(@"',
                                IsNew: true
                            };
            dashboards.push(newDash);

            $(""#dialog_dashboards_select"").kendoDropDownList({
                dataTextField: ""Name"",
                dataValueField: ""Id"",
                dataSource: dashboards
            });

            var columns = [];
            for(var i = 0; i < dashboards.length; ++i){
                for(var c = 1; c <= dashboards[i].Columns;++c){
                    var col =
                        {
                            colNum: c,
                            Id: dashboards[i].Id
                        };
                    columns.push(col);
                }
            }
            
            $(""#dialog_link_columns_select"").kendoDropDownList({
                cascadeFrom: ""dialog_dashboards_select"",
                dataTextField: ""colNum"",
                dataValueField: ""colNum"",
                dataSource: columns              
            });

            var showPortlets = ");


            
            #line 92 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                          Write(portletSelection.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(@";
            if(showPortlets){
                var portlets = [];
                for(var i = 0; i < dashboards.length; ++i){
                    for(var c = 1; c<=dashboards[i].Columns;++c){
                        var newCol =
                            {
                                colNum: c,
                                Id: dashboards[i].Id
                            };
                        if(!columns.some(function(x){ return x.colNum == newCol.colNum && x.Id == newCol.Id; }))
                            columns.push(newCol);
                    }
                    for(var j = 0; j < dashboards[i].Portlets.length; ++j){
                        for(var k = 0; k < dashboards[i].Portlets[j].length; ++k){
                            if(dashboards[i].Portlets[j][k].Type == 2){
                                var portlet =
                                    {
                                        portletName: dashboards[i].Portlets[j][k].Name,
                                        portletId: dashboards[i].Portlets[j][k].Id,
                                        Id: dashboards[i].Id,
                                        IsNew: false
                                    };
                                portlets.push(portlet);
                            }
                        }
                    }
                    var newPortlet =
                        {
                            portletName: '");


            
            #line 119 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                    Write(MiroLin.Web.SR.CreateNewFavoritesPortlet);

            
            #line default
            #line hidden
WriteLiteral(@"',
                            portletId: '");


            
            #line 120 "..\..\Views\Shared\_SelectDashboardDialog.cshtml"
                                   Write(Guid.Empty);

            
            #line default
            #line hidden
WriteLiteral(@"',
                            Id: dashboards[i].Id,
                            IsNew: true
                        };
                    portlets.push(newPortlet);

                }

                $(""#dialog_link_portlets_select"").kendoDropDownList({
                    cascadeFrom: ""dialog_dashboards_select"",
                    dataTextField: ""portletName"",
                    dataValueField: ""portletId"",
                    dataSource: portlets,
                    change: function(e) {
                        if(this.dataItem().IsNew)
                            $('#div_column_num').show();
                        else
                            $('#div_column_num').hide();
                    }
                });
                $(""#dialog_link_portlets_select"").data('kendoDropDownList').trigger('change');
            }
            else{
                $('#div_column_num').show();
            }
        });
    });
</script>

");
        }
    }
}
#pragma warning restore 1591
