namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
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
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using MiroLin.Tech.BL;
    using MiroLin.Web;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/Audit/_AuditGrid.cshtml")]
    public class _Views_FilterGrid_Audit__AuditGrid_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.FilterGridModel.BaseGridModel>
    {
        public _Views_FilterGrid_Audit__AuditGrid_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");



WriteLiteral("\r\n");

  
    Layout = "~/Views/Shared/_TaskStartLayout.cshtml";
    string copy = MiroLin.Web.SR.Copy;
    string copied = MiroLin.Web.SR.Copied;

WriteLiteral("\r\n\r\n");


DefineSection("Scripts", () => {

WriteLiteral("\r\n");



  
    JavascriptHelper inits = JavascriptHelper.Create(this);
    inits.Std("entityAudit");
    inits.Std("lookupmulti");
    inits.Std("dropDownList");
    inits.Std("gridAmountWithCurrency");
    if (Model.GetControllerName().ToLower() == "securitypolicy")
    {
        inits.Std("entityTreeView");
        inits.Std("sby");
    }
    JavascriptHelper.RegisterCustomScripts(ViewData, "CustomCardScripts", inits);

WriteLiteral("\r\n");


});

WriteLiteral("\r\n");




WriteLiteral("<div");

WriteLiteral(" class=\'listAudit\'");

WriteLiteral(">\r\n");




WriteLiteral("    ");


Write(Html.AntiForgeryToken());

WriteLiteral("\r\n\r\n    <div");

WriteLiteral(" id=\'viewRevisionArea\'");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"form-heading\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"actionbar\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" id=\"closeRevisionButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" onclick=\"braderex.moduleData[\'braderex.entityAudit\'].instance.closeViewRevision()\"");

WriteLiteral(">");

Write(ALRIMEX.Web.Main.SR.Close);

WriteLiteral("</a>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" id=\"viewRevisionCard\"");

WriteLiteral(" class=\"form-content\"");

WriteLiteral(">\r\n\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"form-heading\"");

WriteLiteral(">\r\n            <a");

WriteLiteral(" id=\"closeRevisionButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" onclick=\"braderex.moduleData[\'braderex.entityAudit\'].instance.closeViewRevision()\"");

WriteLiteral(">");

Write(ALRIMEX.Web.Main.SR.Close);

WriteLiteral("</a>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" id=\'compareRevisionsArea\'");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"form-heading\"");

WriteLiteral(">\r\n            <a");

WriteLiteral(" id=\"closeCompareButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" onclick=\"braderex.moduleData[\'braderex.entityAudit\'].instance.closeCompareRevisions()\"");

WriteLiteral(">");

Write(ALRIMEX.Web.Main.SR.Close);

WriteLiteral("</a>\r\n            <a");

WriteLiteral(" id=\"compareAsJsonButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" onclick=\"braderex.moduleData[\'braderex.entityAudit\'].instance.compareAsJsonRevisions()\"");

WriteLiteral(">");

Write(ALRIMEX.Web.Main.SR.AdvancedMode);

WriteLiteral("</a>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"col-lg-6\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"revisionView1\"");

WriteLiteral(" class=\"form-content\"");

WriteLiteral("></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"col-lg-6\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"revisionView2\"");

WriteLiteral(" class=\"form-content\"");

WriteLiteral("></div>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"form-heading\"");

WriteLiteral(">\r\n            <a");

WriteLiteral(" id=\"closeCompareButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" onclick=\"braderex.moduleData[\'braderex.entityAudit\'].instance.closeCompareRevisions()\"");

WriteLiteral(">");

Write(ALRIMEX.Web.Main.SR.Close);

WriteLiteral("</a>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" id=\"compareAsJsonArea\"");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"form-heading\"");

WriteLiteral(">\r\n            <a");

WriteLiteral(" id=\"closeCompareButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" onclick=\"braderex.moduleData[\'braderex.entityAudit\'].instance.closeCompareRevisions()\"");

WriteLiteral(">");

Write(ALRIMEX.Web.Main.SR.Close);

WriteLiteral("</a>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"revisionJsonView1\"");

WriteLiteral(" class=\"col-lg-6\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"rev-info\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"jsonArea\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"input-header pull-right\"");

WriteLiteral(" style=\"position:relative; margin-left: -200px; margin-right: 5px; margin-top: 5px;\"");

WriteLiteral(">\r\n                        <a");

WriteLiteral(" class=\"control-btn\"");

WriteLiteral(" data-copied-title=\"");

Write(copied);

WriteLiteral("\"");

WriteLiteral(" data-original-title=\"");

Write(copy);

WriteLiteral("\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3304), Tuple.Create("\"", 3319)
            
            #line 142 "..\..\Views\FilterGrid\Audit\_AuditGrid.cshtml"
        , Tuple.Create(Tuple.Create("", 3312), Tuple.Create<System.Object, System.Int32>(copy
            
            #line default
            #line hidden
        , 3312), false)
);

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"copy-json glyphicon glyphicon-copy-1\"");

WriteLiteral("></span>\r\n                        </a>\r\n                    </div>\r\n                    <pre");

WriteLiteral(" class=\"json-text\"");

WriteLiteral("></pre>\r\n                </div>                \r\n            </div>\r\n            <div");

WriteLiteral(" id=\"revisionJsonView2\"");

WriteLiteral(" class=\"col-lg-6\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"rev-info\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"jsonArea\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"input-header pull-right\"");

WriteLiteral(" style=\"position: relative; margin-left: -200px; margin-right: 5px; margin-top: 5px;\"");

WriteLiteral(">\r\n                        <a");

WriteLiteral(" class=\"control-btn\"");

WriteLiteral(" data-copied-title=\"");

Write(copied);

WriteLiteral("\"");

WriteLiteral(" data-original-title=\"");

Write(copy);

WriteLiteral("\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3975), Tuple.Create("\"", 3990)
            
            #line 150 "..\..\Views\FilterGrid\Audit\_AuditGrid.cshtml"
        , Tuple.Create(Tuple.Create("", 3983), Tuple.Create<System.Object, System.Int32>(copy
            
            #line default
            #line hidden
        , 3983), false)
);

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"copy-json glyphicon glyphicon-copy-1\"");

WriteLiteral("></span>\r\n                        </a>\r\n                    </div>\r\n                    <pre");

WriteLiteral(" class=\"json-text\"");

WriteLiteral("></pre>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" id=\'auditGridArea\'");

WriteLiteral(">\r\n");


  
    var auditModel = Model as ALRIMEX.Web.Main.Models.AuditModel.IAuditModel;
    var ids = auditModel.EntitiesIds;
    var entityIdKey = auditModel.EntityIdKey;
    var revisionsReadUrl = auditModel.RevisionsReadUrl;
    var redirectUrl = (string)ViewData["RedirectUrl"];

    string idsStr = "";
    var parms = new RouteValueDictionary();
    if (ids != null)
    {
        int ind = 0;
        foreach (var id in ids)
        {
            idsStr += id.ToString() + ",";
            parms["entityIds[" + ind.ToString() + "]"] = id;
            ind++;
        }
    }
    parms["viewSettingsName"] = Model.GetViewSettingsName();
    var getRevisionsListUrl = auditModel.ShowDeletedOnly ? "_DeletedRevisionsList" : "_RevisionsList";

WriteLiteral("\r\n");


    string gridName = "AuditGrid" + Guid.NewGuid().ToString();

WriteLiteral("\r\n");




WriteLiteral("        ");


Write(Html.Kendo().Grid(new List<object>())
          .Name(gridName)
          .ToolBar(toolbar =>
          {
              toolbar.Template(item => new HelperResult(__razor_template_writer =>
              {
                  WriteLiteralTo(__razor_template_writer, "\r\n                                    <a");
                  WriteLiteralTo(__razor_template_writer, " id=\"returnButton\"");
                  WriteLiteralTo(__razor_template_writer, " class=\"btn btn-default\"");
                  WriteAttributeTo(__razor_template_writer, "href", Tuple.Create(" href=\'", 5597), Tuple.Create("\'", 5616)
                      , Tuple.Create(Tuple.Create("", 5604), Tuple.Create<System.Object, System.Int32>(redirectUrl, 5604), false)
                  );
                  WriteLiteralTo(__razor_template_writer, ">");
                  WriteTo(__razor_template_writer, ALRIMEX.Web.Main.SR.Return);
                  WriteLiteralTo(__razor_template_writer, "</a>\r\n                                    <a");
                  WriteLiteralTo(__razor_template_writer, " id=\"compareRevisionsButton\"");
                  WriteLiteralTo(__razor_template_writer, " class=\"btn btn-primary\"");
                  WriteAttributeTo(__razor_template_writer, "onclick", Tuple.Create(" onclick=\"", 5736), Tuple.Create("\"", 5877)
                      , Tuple.Create(Tuple.Create("", 5746), Tuple.Create("braderex.moduleData[\'braderex.entityAudit\'].instance.compareRevisions(\'", 5746), true)
                      , Tuple.Create(Tuple.Create("", 5807), Tuple.Create<System.Object, System.Int32>(Url.Action("RevisionDetails"), 5807), false)
                      , Tuple.Create(Tuple.Create("", 5837), Tuple.Create("\',", 5837), true)
                      , Tuple.Create(Tuple.Create(" ", 5839), Tuple.Create("\'", 5840), true)
                      , Tuple.Create(Tuple.Create("", 5841), Tuple.Create<System.Object, System.Int32>(Url.Action("RevisionJsonDetails"), 5841), false)
                      , Tuple.Create(Tuple.Create("", 5875), Tuple.Create("\')", 5875), true)
                  );
                  WriteLiteralTo(__razor_template_writer, ">");
                  WriteTo(__razor_template_writer, ALRIMEX.Web.Main.SR.Compare);
                  WriteLiteralTo(__razor_template_writer, "</a>\r\n                                ");
              }));
          })
          .Columns(Model.BindIdColumnDynamic)
          .Columns(Model.BindHiddenAggregateColumnsDynamic)
          .Events(t => t.DataBound("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onAuditDataBound(e, \"" + gridName + "\"); }"))
          .Sortable()
          .Groupable(g => g.Enabled(false))
          .Pageable(paging => paging.Enabled(true)
              .PreviousNext(true)
              .Numeric(true)
              .PageSizes(new int[] { 10, 25, 50, 100 })
              .Messages(msg => msg
                  .Display(MiroLin.Web.SR.GridPagingDisplay)
                  .Empty(MiroLin.Web.SR.GridPagingEmpty)
                  .Page(MiroLin.Web.SR.GridPagingPage)
                  .Of(MiroLin.Web.SR.GridPagingOf)
                  .ItemsPerPage(MiroLin.Web.SR.GridPagingItemsPerPage)
                  .First(MiroLin.Web.SR.GridPagingFirst)
                  .Previous(MiroLin.Web.SR.GridPagingPrevious)
                  .Next(MiroLin.Web.SR.GridPagingNext)
                  .Last(MiroLin.Web.SR.GridPagingLast)
                  .Refresh(MiroLin.Web.SR.GridPagingRefresh))
              .Refresh(true))
          .DataSource(dataBinding => dataBinding
              .Ajax()
              .Read(getRevisionsListUrl, Model.GetControllerName(), new { ids = idsStr, viewSettingsId = Model.GetViewSettingsId() })
              .Events(events => events.RequestEnd("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onAuditDataLoaded(e, \"" + gridName + "\"); }")))
          .ClientDetailTemplateId("auditTemplate"));

WriteLiteral("\r\n");
WriteLiteral("        <script");

WriteLiteral(" id=\"auditTemplate\"");

WriteLiteral(" type=\"text/kendo-tmpl\"");

WriteLiteral(">\r\n");
WriteLiteral("            ");


Write(Html.Raw(HttpUtility.HtmlDecode(Html.Kendo().Grid<MiroLin.Tech.BL.Envers.RevisionModel>()
                                      .Name("Revisions_#=" + entityIdKey + "#")
                                      .Columns(auditModel.BindRevisionIdColumnDynamic)
                                      .Columns(auditModel.ConfigureViewRevisionCommandDynamic)
                                      .Columns(auditModel.BindRevisionColumnsDynamic)
                                      .Groupable(g => g.Enabled(false))
                                      .DataSource(dataBinding => dataBinding
                                          .Ajax()
                                          .Read(read =>
                                          {
                                              read.Url(revisionsReadUrl); //preDefined revisions
                                          }))
                                      .Pageable(paging => paging.Enabled(true).Messages(msg => msg
                                                      .Display(MiroLin.Web.SR.GridPagingDisplay)
                                                      .Empty(MiroLin.Web.SR.GridPagingEmpty)
                                                      .Page(MiroLin.Web.SR.GridPagingPage)
                                                      .Of(MiroLin.Web.SR.GridPagingOf)
                                                      .ItemsPerPage(MiroLin.Web.SR.GridPagingItemsPerPage)
                                                      .First(MiroLin.Web.SR.GridPagingFirst)
                                                      .Previous(MiroLin.Web.SR.GridPagingPrevious)
                                                      .Next(MiroLin.Web.SR.GridPagingNext)
                                                      .Last(MiroLin.Web.SR.GridPagingLast)
                                                      .Refresh(MiroLin.Web.SR.GridPagingRefresh)))
                                      .Sortable()
                                      .ToClientTemplate().ToString())));

WriteLiteral("\r\n");
WriteLiteral("        </script>\r\n");
WriteLiteral("    </div>\r\n</div>");

        }
    }
}
