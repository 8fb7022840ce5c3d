namespace ASP
{
    #pragma warning disable 1591
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Kendo.Mvc.UI;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.XEye;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using CalcFields = MiroLin.Tech.BL.CalcFields;
    using CoreJS = MiroLin.BL.Serialization.JSON;
    using SR = MiroLin.Web.SR;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/_Grid.cshtml")]
    public class _Views_FilterGrid__Grid_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.FilterGridModel.BaseGridModel>
    {
        public _Views_FilterGrid__Grid_cshtml()
        {
        }
        public override void Execute()
        {





WriteLiteral("\r\n");




WriteLiteral("\r\n");




WriteLiteral("\r\n");

















WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    window.currentGridConfig = {\r\n        filterid: \'");

            
            #line 37 "..\..\Views\FilterGrid\_Grid.cshtml"
             Write(Model.GetFilterId().ToStringInvariant());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        viewid: \'");

            
            #line 38 "..\..\Views\FilterGrid\_Grid.cshtml"
            Write(Model.GetViewSettingsId().ToStringInvariant());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        filtername: \'");

            
            #line 39 "..\..\Views\FilterGrid\_Grid.cshtml"
                Write(Html.Raw(HttpUtility.JavaScriptStringEncode(Model.GetFilterName())));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        viewname: \'");

            
            #line 40 "..\..\Views\FilterGrid\_Grid.cshtml"
              Write(Html.Raw(HttpUtility.JavaScriptStringEncode(Model.GetViewSettingsName())));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n        supportChartWidget: ");

            
            #line 41 "..\..\Views\FilterGrid\_Grid.cshtml"
                       Write(Model.IsChartServerBind().ToString().ToLowerInvariant());

            
            #line default
            #line hidden
WriteLiteral(",\r\n        maxSelectAll: ");

            
            #line 42 "..\..\Views\FilterGrid\_Grid.cshtml"
                 Write(ALRIMEX.Web.Main.Models.FilterGridModel.BaseGridModel.GetGridSelectMaxCount().ToStringInvariant());

            
            #line default
            #line hidden
WriteLiteral(",\r\n        warnSelectAll: ");

            
            #line 43 "..\..\Views\FilterGrid\_Grid.cshtml"
                  Write(ALRIMEX.Web.Main.Models.FilterGridModel.BaseGridModel.GetGridSelectWarningCount().ToStringInvariant());

            
            #line default
            #line hidden
WriteLiteral(",\r\n    }\r\n</script>\r\n\r\n");

            
            #line 47 "..\..\Views\FilterGrid\_Grid.cshtml"
 if (TempData.ContainsKey("warningMsg") && !string.IsNullOrEmpty(TempData["warningMsg"] as string))
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"alert alert-warning alert-dismissible\"");

WriteLiteral(" role=\"alert\"");

WriteLiteral(">\r\n        <h4");

WriteLiteral(" class=\"alert-heading\"");

WriteLiteral(">\r\n            ");

            
            #line 50 "..\..\Views\FilterGrid\_Grid.cshtml"
       Write(Html.Raw(TempData["warningMsg"] as string));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </h4>\r\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"alert\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span>\r\n        </button>\r\n    </div>\r\n");

            
            #line 56 "..\..\Views\FilterGrid\_Grid.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 58 "..\..\Views\FilterGrid\_Grid.cshtml"
 if (TempData.ContainsKey("warning")
        && !string.IsNullOrEmpty(TempData["warning"] as string))
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"alert alert-warning alert-dismissible\"");

WriteLiteral(" role=\"alert\"");

WriteLiteral(">\r\n        <h4");

WriteLiteral(" class=\"alert-heading\"");

WriteLiteral(">\r\n            ");

            
            #line 61 "..\..\Views\FilterGrid\_Grid.cshtml"
       Write(Html.Raw(TempData["warning"] as string));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </h4>\r\n");

            
            #line 63 "..\..\Views\FilterGrid\_Grid.cshtml"
        if (TempData["warningUrl"] as IDictionary<string, string> is IDictionary<string, string> warningUrl)
        {

            
            #line default
            #line hidden
WriteLiteral("                <ul");

WriteLiteral(" style=\"list-style:none;\"");

WriteLiteral(" class=\"toast-body-details\"");

WriteLiteral(">\r\n");

            
            #line 64 "..\..\Views\FilterGrid\_Grid.cshtml"
                     foreach (var keyValue in warningUrl)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <li><a");

WriteLiteral(" class=\"btn btn-secondary\"");

WriteAttribute("href", Tuple.Create(" href=\"", 2068), Tuple.Create("\"", 2084)
            
            #line 65 "..\..\Views\FilterGrid\_Grid.cshtml"
, Tuple.Create(Tuple.Create("", 2075), Tuple.Create<System.Object, System.Int32>(keyValue.Key
            
            #line default
            #line hidden
, 2075), false)
);

WriteLiteral(">");

            
            #line 65 "..\..\Views\FilterGrid\_Grid.cshtml"
                                                            Write(keyValue.Value);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 66 "..\..\Views\FilterGrid\_Grid.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </ul>\r\n");

            
            #line 68 "..\..\Views\FilterGrid\_Grid.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"alert\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span>\r\n        </button>\r\n    </div>\r\n");

            
            #line 74 "..\..\Views\FilterGrid\_Grid.cshtml"
}
else if (TempData.ContainsKey("info")
        && !string.IsNullOrEmpty(TempData["info"] as string))
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"alert alert-info alert-dismissible\"");

WriteLiteral(" role=\"alert\"");

WriteLiteral(">\r\n        <h4");

WriteLiteral(" class=\"alert-heading\"");

WriteLiteral(">\r\n            ");

            
            #line 78 "..\..\Views\FilterGrid\_Grid.cshtml"
       Write(Html.Raw(TempData["info"] as string));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </h4>\r\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"alert\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span>\r\n        </button>\r\n    </div>\r\n");

            
            #line 83 "..\..\Views\FilterGrid\_Grid.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 85 "..\..\Views\FilterGrid\_Grid.cshtml"
 
    var bag = Html.GetParentViewBag();

    string suffix = bag != null && !string.IsNullOrWhiteSpace(bag.Tag) ? bag.Tag + "_" : string.Empty;
    var gridName = $"{suffix}Grid{Guid.NewGuid().ToString()}";

    var realPagesize = Model.GetParametersView().GetRealPageSize();
    var pagesize = realPagesize;
    var pagingDisabled = Model.ShowMode == ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.CardPropertyGrid || Model.GetParametersView().PagingDisabled || Model.GetParametersView().OnlyTopRecords;
    var foreverScroll = Model.GetParametersView().ForeverScroll;
    var vsVisualPageSize = Model.GetParametersView().GetVisualPageSize();
    bool isVirtualScrollable = pagingDisabled && foreverScroll;
    var columnsWidthBestfit = (Model.GetColumnsWidthBestFitFlag() && Model.GetParametersView().AllowFrozenColumns).ToString().ToLowerInvariant();

    var onlyTopRecords = Model.GetParametersView().OnlyTopRecords;

    
            
            #line default
            #line hidden
            
            #line 100 "..\..\Views\FilterGrid\_Grid.cshtml"
     var isForPdf = Request.Params.AllKeys.Contains("renderPdf") && Boolean.Parse(Request.Params["renderPdf"]);

    var js = JavascriptHelper.Create(this);
    js.Std("multiRowGridCell");

    var gridAttrs = new Dictionary<string, object>();
    
    if (Model.IsXEyeMode)
    {
        gridAttrs.Add("data-xeye-mode", CoreJS.True);
        var params_ = Model.GetParametersView()
            .Columns
            .Select(c => c.GetPropertyPathInfo());
        gridAttrs.Add("data-xeye-info-col", params_.First(c => c.PropertyName == nameof(MiroLin.BL.XEye.IEntityWithXEye.XEyeState)).PropertyPath_AsFieldName);
        var ticketCol = MiroLin.BL.EntityExtenderHelperEx.GenerateColumnAlias(PropertyPathInfo.New((XEyeTicket t) => t.Id), AggregateFunction.Count);
        gridAttrs.Add("data-xeye-ticket-col", ticketCol);
    }

WriteLiteral("\r\n\r\n");

            
            #line 120 "..\..\Views\FilterGrid\_Grid.cshtml"
  
if ((Model.ShowMode == GridShowMode.Grid || Model.ShowMode == GridShowMode.DetailGrid) && Model.GetParametersView().Details.Count > 0 && !isForPdf)
{

            
            #line default
            #line hidden
WriteLiteral("    <script");

WriteAttribute("id", Tuple.Create(" id=\"", 5059), Tuple.Create("\"", 5110)
, Tuple.Create(Tuple.Create("", 5064), Tuple.Create("detailTemplate", 5064), true)
            
            #line 123 "..\..\Views\FilterGrid\_Grid.cshtml"
                   , Tuple.Create(Tuple.Create("", 5078), Tuple.Create<System.Object, System.Int32>(Model.GetModelEntityTypeTag()
            
            #line default
            #line hidden
, 5078), false)
);

WriteLiteral(" type=\"text/kendo-tmpl\"");

WriteLiteral(">\r\n");

            
            #line 124 "..\..\Views\FilterGrid\_Grid.cshtml"
        Model.ClientDetailTemplateId = "detailTemplate" + Model.GetModelEntityTypeTag();
        
        var property = new PropertyPathInfo(Model.GetModelEntityType());
        var propName = property.PropertyPath_AsFieldName;
        var gridDetailConfig = Model.GetDetailConfig();
        var serializeOptions = CoreJS.SerializeObject(gridDetailConfig, new Newtonsoft.Json.Converters.StringEnumConverter());

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div class=\"grid-configurable-detail animatable\" data-parent-id=\"#=dat" +
"a.");

            
            #line 130 "..\..\Views\FilterGrid\_Grid.cshtml"
                                                    Write(propName);

            
            #line default
            #line hidden
WriteLiteral("#\">\r\n");

            
            #line 131 "..\..\Views\FilterGrid\_Grid.cshtml"
            if (gridDetailConfig.Mode == DetailMode.Tabbed)
            {

            
            #line default
            #line hidden
            
            #line 132 "..\..\Views\FilterGrid\_Grid.cshtml"
           Write(Html.Kendo().TabStrip()
                    .Name($"tabStripDetail#={propName}#")
                    .SelectedIndex(0)
                    .Animation(animation => animation.Open(open => open.Fade(FadeDirection.In)))
                    .Items(tabFactory =>
                    {
                        foreach (var detail in gridDetailConfig.Pages.SelectMany(t => t.Grids))
                        {
                            tabFactory.Add()
                                     .Text(detail.Label)
                                     .Selected(false)
                                     .LoadContentFrom(detail.LoadUrl);
                        }
                    })
                    .ToClientTemplate());

            
            #line default
            #line hidden
            
            #line 150 "..\..\Views\FilterGrid\_Grid.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <ul");

WriteAttribute("class", Tuple.Create(" class=\"", 6553), Tuple.Create("\"", 6619)
, Tuple.Create(Tuple.Create("", 6561), Tuple.Create("nav", 6561), true)
, Tuple.Create(Tuple.Create(" ", 6564), Tuple.Create("nav-tabs", 6565), true)
            
            #line 154 "..\..\Views\FilterGrid\_Grid.cshtml"
                         , Tuple.Create(Tuple.Create(" ", 6573), Tuple.Create<System.Object, System.Int32>(gridDetailConfig.Pages.Count() == 1 ? " hidden" : "", 6574), false)
);

WriteLiteral(">\r\n");

            
            #line 155 "..\..\Views\FilterGrid\_Grid.cshtml"
                    for (int k = 0; k < gridDetailConfig.Pages.Count(); k++)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <li");

WriteAttribute("class", Tuple.Create(" class=\"", 6741), Tuple.Create("\"", 6775)
            
            #line 156 "..\..\Views\FilterGrid\_Grid.cshtml"
     , Tuple.Create(Tuple.Create("", 6749), Tuple.Create<System.Object, System.Int32>(k == 0 ? " active" : ""
            
            #line default
            #line hidden
, 6749), false)
);

WriteLiteral("><a");

WriteLiteral(" data-toggle=\"tab\"");

WriteAttribute("href", Tuple.Create(" href=\"", 6797), Tuple.Create("\"", 6860)
, Tuple.Create(Tuple.Create("", 6804), Tuple.Create("\\\\#detail-page_#=data.", 6804), true)
            
            #line 156 "..\..\Views\FilterGrid\_Grid.cshtml"
                                            , Tuple.Create(Tuple.Create("", 6826), Tuple.Create<System.Object, System.Int32>(propName
            
            #line default
            #line hidden
, 6826), false), Tuple.Create(Tuple.Create("", 6834), Tuple.Create("#_", 6834), true)
            
            #line 156 "..\..\Views\FilterGrid\_Grid.cshtml"
                         , Tuple.Create(Tuple.Create("", 6836), Tuple.Create<System.Object, System.Int32>(k.ToStringInvariant()
            
            #line default
            #line hidden
, 6836), false)
);

WriteLiteral(">");

            
            #line 156 "..\..\Views\FilterGrid\_Grid.cshtml"
                                                                                                                                         Write(Html.Raw($"{Html.HtmlThenKendoEncode(gridDetailConfig.Pages.ElementAt(k).Label)}"));

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 157 "..\..\Views\FilterGrid\_Grid.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </ul>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"tab-content\"");

WriteLiteral(">\r\n");

            
            #line 160 "..\..\Views\FilterGrid\_Grid.cshtml"
                    for (int k = 0; k < gridDetailConfig.Pages.Count(); k++)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <div");

WriteAttribute("class", Tuple.Create(" class=\"", 7148), Tuple.Create("\"", 7201)
, Tuple.Create(Tuple.Create("", 7156), Tuple.Create("tab-pane", 7156), true)
, Tuple.Create(Tuple.Create(" ", 7164), Tuple.Create("fade", 7165), true)
            
            #line 161 "..\..\Views\FilterGrid\_Grid.cshtml"
                  , Tuple.Create(Tuple.Create(" ", 7169), Tuple.Create<System.Object, System.Int32>(k == 0 ? " active in" : ""
            
            #line default
            #line hidden
, 7170), false), Tuple.Create(Tuple.Create(" ", 7200), Tuple.Create("", 7200), true)
);

WriteAttribute("id", Tuple.Create(" id=\"", 7202), Tuple.Create("\"", 7260)
, Tuple.Create(Tuple.Create("", 7207), Tuple.Create("detail-page_#=data.", 7207), true)
            
            #line 161 "..\..\Views\FilterGrid\_Grid.cshtml"
               , Tuple.Create(Tuple.Create("", 7226), Tuple.Create<System.Object, System.Int32>(propName
            
            #line default
            #line hidden
, 7226), false), Tuple.Create(Tuple.Create("", 7234), Tuple.Create("#_", 7234), true)
            
            #line 161 "..\..\Views\FilterGrid\_Grid.cshtml"
                      , Tuple.Create(Tuple.Create("", 7236), Tuple.Create<System.Object, System.Int32>(k.ToStringInvariant()
            
            #line default
            #line hidden
, 7236), false)
);

WriteLiteral(">\r\n");

            
            #line 162 "..\..\Views\FilterGrid\_Grid.cshtml"
                            foreach (var detail in gridDetailConfig.Pages.ElementAt(k).Grids)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <div");

WriteLiteral(" class=\"detail-grid-cont\"");

WriteLiteral(">\r\n");

            
            #line 164 "..\..\Views\FilterGrid\_Grid.cshtml"
                                    if (detail.Header != null) {
                                        
            
            #line default
            #line hidden
            
            #line 165 "..\..\Views\FilterGrid\_Grid.cshtml"
                                   Write(Html.Raw(detail.Header()));

            
            #line default
            #line hidden
            
            #line 165 "..\..\Views\FilterGrid\_Grid.cshtml"
                                              }

            
            #line default
            #line hidden
WriteLiteral("                                    <h4>");

            
            #line 166 "..\..\Views\FilterGrid\_Grid.cshtml"
                                   Write(Html.Raw($"{Html.HtmlThenKendoEncode(detail.Label)}"));

            
            #line default
            #line hidden
WriteLiteral("</h4>\r\n                                    <div");

WriteLiteral(" class=\"detail-to-load\"");

WriteLiteral(" data-load-url=\"");

            
            #line 167 "..\..\Views\FilterGrid\_Grid.cshtml"
                                                                    Write(detail.LoadUrl);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("></div>\r\n                                </div>\r\n");

            
            #line 169 "..\..\Views\FilterGrid\_Grid.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </div>\r\n");

            
            #line 171 "..\..\Views\FilterGrid\_Grid.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n");

            
            #line 173 "..\..\Views\FilterGrid\_Grid.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </script>\r\n");

            
            #line 175 "..\..\Views\FilterGrid\_Grid.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 177 "..\..\Views\FilterGrid\_Grid.cshtml"
if (Model.ShowMode == GridShowMode.ServerGrouping)
{
    Model.ClientDetailTemplateId = "detailTemplate" + Model.GetModelEntityTypeTag() + Guid.NewGuid().ToString();

            
            #line default
            #line hidden
WriteLiteral("    <script");

WriteAttribute("id", Tuple.Create(" id=\"", 8227), Tuple.Create("\"", 8263)
, Tuple.Create(Tuple.Create("", 8232), Tuple.Create<System.Object, System.Int32>(Model.ClientDetailTemplateId
            
            #line 179 "..\..\Views\FilterGrid\_Grid.cshtml"
         , 8232), false)
);

WriteLiteral(" type=\"text/kendo-tmpl\"");

WriteLiteral(">\r\n        <div class=\"server-grouping-grid\" ");

            
            #line 180 "..\..\Views\FilterGrid\_Grid.cshtml"
                                      Write(Html.Raw(Model.GetServerGroupingDetailAttrs()));

            
            #line default
            #line hidden
WriteLiteral("></div>\r\n    </script>\r\n");

            
            #line 182 "..\..\Views\FilterGrid\_Grid.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 184 "..\..\Views\FilterGrid\_Grid.cshtml"
 if (Model.IsGridVisible())
{

            
            #line default
            #line hidden
            
            #line 186 "..\..\Views\FilterGrid\_Grid.cshtml"
Write(Html.GetGridConstants());

            
            #line default
            #line hidden
            
            #line 186 "..\..\Views\FilterGrid\_Grid.cshtml"
                          ;

    var resultGrid = Html.Kendo()
        .Grid(Model.GridData)
        .Name(gridName)
            .Columns(colFactory =>
            {
                if (!isForPdf)
                {
                    Model.BindIdColumnDynamic(colFactory);
                    Model.ConfigureEditCommandDynamic(colFactory);
                    Model.ConfigureViewCommandDynamic(colFactory);
                    Model.BindColumnsDynamic(colFactory);
                    Model.ConfigureDeleteCommandDynamic(colFactory);
                }
                else
                {
                    Model.BindColumnsDynamic(colFactory);
                }
            })
            .Groupable(g => g.Enabled(false))
            .Sortable(s => s.SortMode(GridSortMode.MultipleColumn)
                            .AllowUnsort(true)
                            .Enabled(Model.ShowMode == GridShowMode.Grid)
            )
            .Filterable(ftb => ftb.Mode(GridFilterMode.Menu).Enabled(Model.IsFilterableEnable(isForPdf)))
            .TableHtmlAttributes(Model.GetHtmlAttributes())
            .DataSource(
                dataBinding =>
                {
                    switch (base.Model.ShowMode)
                    {
                        case ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.CardPropertyGrid:
                            dataBinding.Ajax()
                                   .Model(Model.AddDataKeysDynamic)
                                   .Total(Model.TotalRecordsCount)
                                   .Events(events =>
                                   {
                                       events.RequestStart(@"function(e) { braderex.moduleData[""braderex.gridOptions""].instance.onDetailGridDataBinding(e, """ + gridName + @"""); }");
                                       Model.AddDataSourceEventsHandlers(events);
                                   })
                                   .Read("_ListCardPropertyGrid", Model.GetControllerName(), new { })
                                   .Group(Model.ConfigureGroupingDynamic);
                            break;

                        case ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.DetailGrid:
                            pagesize = 10;
                            if (foreverScroll && pagingDisabled)
                            {
                                pagesize = realPagesize;
                            }
                            dataBinding.Ajax()
                                   .PageSize(pagesize)
                                   .Total(Model.TotalRecordsCount)
                                   .Events(events =>
                                   {
                                       events.RequestStart(@"function(e) { braderex.moduleData[""braderex.gridOptions""].instance.onDetailGridDataBinding(e, """ + gridName + @"""); }");
                                       Model.AddDataSourceEventsHandlers(events);
                                   })
                                   .Read("_ListDetailGrid", Model.GetControllerName(), new
                                   {
                                       // Вспомогательные фильтры
                                       areaName = Model.GetAreaName(),
                                       filterRootEntity = base.Model.AdditionalValues["filterRootEntity"].ToString(),
                                       filterPropertyPath = base.Model.AdditionalValues["filterPropertyPath"].ToString(),
                                       filterAddValue = base.Model.AdditionalValues["filterAddValue"]?.ToString(),
                                       filterValue = base.Model.AdditionalValues["filterValue"].ToString(),
                                       filterId = base.Model.AdditionalValues["filterId"],
                                       viewId = base.Model.AdditionalValues["viewId"],
                                   })
                                   .Group(Model.ConfigureGroupingDynamic);
                            break;

                        case ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.ScrollableAllDataGrid:
                            pagesize = Model.TotalRecordsCount;
                            dataBinding.Ajax()
                                   .PageSize(pagesize)
                                   .Total(Model.TotalRecordsCount)
                                   .Read("_ListScrollableAllDataGrid", Model.GetControllerName(), new
                                   {
                                       areaName = Model.GetAreaName(),
                                       // Вспомогательные фильтры
                                       filterRootEntity = base.Model.AdditionalValues["filterRootEntity"].ToString(),
                                       filterPropertyPath = base.Model.AdditionalValues["filterPropertyPath"].ToString(),
                                       filterAddValue = base.Model.AdditionalValues["filterAddValue"]?.ToString(),
                                       filterValue = base.Model.AdditionalValues["filterValue"].ToString(),
                                       additionalFilterValue = base.Model.AdditionalValues["additionalFilterValue"]?.ToString(),
                                       filterId = base.Model.AdditionalValues["filterId"],
                                       viewId = base.Model.AdditionalValues["viewId"],
                                   });
                            break;

                        case ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.SByGrid:
                            pagesize = 10;

                            dataBinding.Ajax()
                                .PageSize(pagesize)
                                .Model(Model.AddDataKeysDynamic)
                                .Total(Model.TotalRecordsCount)
                                .ServerOperation(false)
                                .Events(events =>
                                {
                                    events.RequestStart("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onDetailGridDataBinding(e, \"" + gridName + "\"); }");

                                    Model.AddDataSourceEventsHandlers(events);
                                })
                                .Read("_ListSByGrid", Model.GetControllerName(), new { });
                            break;
                        case ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.Select:
                        case ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.MultiSelect:
                        case ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.PortletLookup:
                            var queryPageSize = System.Web.HttpContext.Current.Request.QueryString["pageSize"];
                            if (queryPageSize == null || !Int32.TryParse(queryPageSize, out pagesize))
                            {
                                pagesize = 15;
                            }

                            vsVisualPageSize = pagesize;
                            dataBinding.Ajax()
                                .Model(Model.AddDataKeysDynamic)
                                .PageSize(isVirtualScrollable ? realPagesize : pagesize)
                                .ServerOperation(true)
                                .Total(Model.TotalRecordsCount)
                                .Events(events =>
                                {
                                    events.RequestStart("function(e) { onLookupGridDataBinding(\"" + gridName + "\"," + Model.IsEditMode.ToString().ToLower() + "); }")
                                         .RequestEnd("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onGridRawDataReceived.call(this, e, \"" + gridName + "\"); }");
                                    Model.AddDataSourceEventsHandlers(events);
                                })
                                .Read("_ListLookup", Model.GetControllerName(), new { })                            
                                .Read(read => read.Data("onLookupGridDataBindingAdditionalData"))
                                .Group(Model.ConfigureGroupingDynamic);
                            break;
                        default:
                            if (this.Model.GetParametersView().ServerGrouping && Model.GetServerGroupingLevel() > 0)
                            {
                                dataBinding.Ajax()
                                       .Model(Model.AddDataKeysDynamic)
                                       .PageSize(pagesize)
                                       .Total(Model.TotalRecordsCount)
                                       .Events(events =>
                                       {
                                           if (Model.ShowMode == ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.Grid)
                                           {
                                               events.RequestStart("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onGridDataBinding(e, \"" + gridName + "\"); }")
                                                  .RequestEnd("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onGridRawDataReceived.call(this, e, \"" + gridName + "\"); }");
                                           }
                                           Model.AddDataSourceEventsHandlers(events);
                                       })
                                       .Read("_ListGroupingGrid", Model.GetControllerName(), new
                                       {
                                           // Вспомогательные фильтры
                                           filterId = Model.GetFilterId(),
                                           viewId = Model.GetViewSettingsId(),

                                           // Текущие параметры для серверного grouping
                                           serverGroupingLevel = this.Model.GetServerGroupingLevel(),
                                           serverGroupingKey = this.Model.GetServerGroupingKey(),
                                       })
                                       .Aggregates(Model.ConfigureAggregatesDynamic);
                            }
                            else
                            {
                                dataBinding.Ajax()
                                       .Model(Model.AddDataKeysDynamic)
                                       .PageSize(pagesize)
                                       .Total(Model.TotalRecordsCount)
                                       .Events(events =>
                                       {
                                           if (Model.ShowMode == ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.Widget)
                                           {
                                               events.RequestStart("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onWidgetGridDataBinding(e, \"" + gridName + "\"); }")

                                                    .RequestEnd("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onGridRawDataReceived.call(this, e, \"" + gridName + "\"); }");
                                           }
                                           else
                                           {
                                               events.RequestStart("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onGridDataBinding(e, \"" + gridName + "\"); }")
                                                   .RequestEnd("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onGridRawDataReceived.call(this, e, \"" + gridName + "\"); }");
                                           }

                                           Model.AddDataSourceEventsHandlers(events);
                                       })
                                       .Read(Model.LoadUnsavedConfiguration ? "_ListUnsaved" : "_List", Model.GetControllerName(), new
                                       {
                                           // Вспомогательные фильтры
                                           filterId = Model.GetFilterId(),
                                           viewId = Model.GetViewSettingsId(),

                                           // Параметры из сохранённого грида, которые нельзя передать другими способами:
                                           key = Model.Key,
                                           isXEyeMode = Model.IsXEyeMode,
                                           // Для выполнения функции Стратегия выполнения кода
                                           menuId = base.Request.RequestContext.HttpContext.Items["menuId"]?.ToString(),
                                       })
                                       .Aggregates(Model.ConfigureAggregatesDynamic)
                                       .Filter(Model.ConfigureFilterDynamic)
                                       .Sort(Model.ConfigureSortDynamic)
                                       .Group(Model.ConfigureGroupingDynamic);
                            }

                            break;
                    }
                })
            .BindTo(Model.GridData)
            .EnableCustomBinding(true)
            .Events(Model.AddClientEventsHandlers)
            .Selectable(selectable =>
            {
                if (Model.ShowMode == GridShowMode.MultiSelect || Model.ShowMode == GridShowMode.Grid)
                {
                    selectable.Mode(GridSelectionMode.Multiple);
                }
            })
            .Navigatable()
            .Scrollable(t =>
            {
                if (isVirtualScrollable && !isForPdf)
                {
                    t.Endless(true)
                     .Height(5);
                }
                else
                {
                    t.Enabled(false);
                }
            })
            .Pageable(paging =>
            {
                if (pagesize >= Model.TotalRecordsCount && Model.ShowMode == GridShowMode.DetailGrid)
                {
                    paging.Enabled(false);
                }
                else if (pagesize <= Model.TotalRecordsCount
                    || Model.ShowMode == GridShowMode.ServerGrouping
                    || Model.ShowMode == GridShowMode.SByGrid
                    || Model.ShowMode == GridShowMode.Select
                    || Model.ShowMode == GridShowMode.MultiSelect
                    || Model.ShowMode == GridShowMode.DetailGrid
                    || Model.ShowMode == GridShowMode.PortletLookup
                    || Model.ShowMode == GridShowMode.Grid)
                {
                    if (!pagingDisabled && !Model.GetParametersView().PagingDisabled && !onlyTopRecords && !isVirtualScrollable)
                    {
                        paging.Enabled(true)
                        .PreviousNext(true)
                        .Numeric(true)
                        .Responsive(false)
                        .PageSizes(Model.ShowMode == GridShowMode.MultiSelect ? new[] { 5, 15 } : Model.GetGridPageSizes())
                        .Refresh(true)
                        .Messages(kk =>
                        {
                            kk
                            .Display(SR.GridPagingDisplay)
                            .Empty(SR.GridPagingEmpty)
                            .Page(SR.GridPagingPage)
                            .Of(SR.GridPagingOf)
                            .ItemsPerPage(SR.GridPagingItemsPerPage)
                            .First(SR.GridPagingFirst)
                            .Previous(SR.GridPagingPrevious)
                            .Next(SR.GridPagingNext)
                            .Last(SR.GridPagingLast)
                            .Refresh(SR.GridPagingRefresh)
                            ;
                        });
                    }
                    else if ((isVirtualScrollable || Model.GetParametersView().PagingDisabled) || onlyTopRecords)
                    {
                        var msg = "";
                        if(isVirtualScrollable)
                            msg = SR.GridPagingDisplayVirtualState0 + "|" + SR.GridPagingDisplayVirtualState1 + "|" + SR.GridSelectedItems;
                        else if (onlyTopRecords)
                            msg = SR.GridPagingDisplayOnlyTop;
                        else if (Model.GetParametersView().PagingDisabled)
                            msg = SR.GridPagingDisplayPagingDisabled;
                        paging.Enabled(true)
                        .PreviousNext(false)
                        .Numeric(false)
                        .Refresh(true)
                        .Responsive(false)
                        .Messages(t=> t.Display(msg));
                    }
                    else
                    {
                        paging.Enabled(false);
                    }
                }
                else
                {
                    if ((isVirtualScrollable || Model.GetParametersView().PagingDisabled) || onlyTopRecords)
                    {
                        var msg = "";
                        if(isVirtualScrollable)
                            msg = SR.GridPagingDisplayVirtualState0 + "|" + SR.GridPagingDisplayVirtualState1 + "|" + SR.GridSelectedItems;
                        else if (onlyTopRecords)
                            msg = SR.GridPagingDisplayOnlyTop;
                        else if (Model.GetParametersView().PagingDisabled)
                            msg = SR.GridPagingDisplayPagingDisabled;
                        paging.Enabled(true)
                        .PreviousNext(false)
                        .Numeric(false)
                        .Refresh(true)
                        .Responsive(false)
                        .Messages(t=> t.Display(msg));
                    }
                    else
                    {
                        paging.Enabled(false);
                    }
                }
            });

            var attrs = new Dictionary<string, object>();

            attrs["class"] = "grid-type-" + base.Model.ShowMode.ToStringEnum().ToLowerInvariant()
                + (this.Model.GetParametersView().ServerGrouping && Model.GetServerGroupingLevel() > 0 ? " grid-grouping-detail" : string.Empty)
            ;

            attrs["data-initial-page"] = isVirtualScrollable ? "false" : Model.PageNumber.ToStringInvariant();
            attrs["data-paging-disabled"] = pagingDisabled.ToStringInvariant().ToLowerInvariant();
            attrs["data-is-vscrollable"] = isVirtualScrollable.ToStringInvariant().ToLowerInvariant();
            attrs["data-vscroll-row-count"] = vsVisualPageSize;
            attrs["data-group-aggregates"] = Model.GetGroupAggregatesJson();
            attrs["data-aggregates"] = Model.GetAggregatesJson();

            attrs["data-load-unsaved-config"] = Model.LoadUnsavedConfiguration.ToStringInvariant().ToLowerInvariant();
            attrs["data-config-model"] = CoreJS.SerializeObject(Model.ConfigurationModel, new Newtonsoft.Json.Converters.StringEnumConverter());
            attrs["data-filter-model"] = Model.GetFilterModelForGrid().SerializeJson();
            attrs["data-ent-specific-params"] = CoreJS.SerializeObject(Model.GetParametersView().GetEntitySpecificParams());
            attrs["data-selected-structure-fields"] = CoreJS.SerializeObject(Model.GetParametersView().GetSelectedStructureTreeNodes());

            attrs["data-current-filterid"] = Model.GetFilterId();
            attrs["data-current-viewid"] = Model.GetViewSettingsId();
            attrs["data-current-filtername"] = Model.GetFilterName();
            attrs["data-current-viewname"] = Model.GetViewSettingsName();

            attrs["data-storage-key"] = Model.GetStorageKey();
            attrs["data-columns-width-best-fit"] = columnsWidthBestfit;
            attrs["data-resize-after-init"] = Model.GetFrozenColumnsAllowedFlag().ToStringInvariant().ToLowerInvariant();
            attrs["data-grid-id"] = Model.Key;
            attrs["data-deferred-load"] = Model.DeferredLoad.ToStringInvariant().ToLowerInvariant();

            resultGrid = resultGrid.HtmlAttributes(attrs.Merge(gridAttrs))
                                   .SetClientDetailTemplateId(Model.ClientDetailTemplateId);
            
WriteLiteral("    <script>\r\n        window.customGridEvents = {\r\n            afterDataBound" +
": function (e) {\r\n");

WriteLiteral("                ");

            
            #line 456 "..\..\Views\FilterGrid\_Grid.cshtml"
           Write(Html.Raw($"{this.Model.GetCustomActionsAfterDataBound()}"));

            
            #line default
            #line hidden
WriteLiteral(";\r\n            }\r\n        };\r\n    </script>\r\n");

            
            #line 459 "..\..\Views\FilterGrid\_Grid.cshtml"
    if (!isForPdf && Model.GetFrozenColumnsAllowedFlag())
    {
        if (!isVirtualScrollable)
        {
            resultGrid = resultGrid
                            .Scrollable(s => s.Enabled(true))
                            .Scrollable(s => s.Height("auto"))
                            ;
        }
        resultGrid = resultGrid.Resizable(resizing => resizing.Columns(true));
    }
    
            
            #line default
            #line hidden
            
            #line 470 "..\..\Views\FilterGrid\_Grid.cshtml"
resultGrid.Render();

            
            #line default
            #line hidden
            
            #line 470 "..\..\Views\FilterGrid\_Grid.cshtml"
                        
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 472 "..\..\Views\FilterGrid\_Grid.cshtml"
if (Model.IsPivotGridVisible())
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"gridPivot\"");

WriteLiteral(" ");

            
            #line 473 "..\..\Views\FilterGrid\_Grid.cshtml"
                           Write(Model.IsPivotDataHiddenForChart() ? "style=display:none" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 474 "..\..\Views\FilterGrid\_Grid.cshtml"
   Write(Html.Partial("_PivotGrid", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n");

            
            #line 476 "..\..\Views\FilterGrid\_Grid.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 478 "..\..\Views\FilterGrid\_Grid.cshtml"
if (Model.IsChartVisible())
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteAttribute("id", Tuple.Create(" id=\"", 26770), Tuple.Create("\"", 26849)
, Tuple.Create(Tuple.Create("", 26775), Tuple.Create<System.Object, System.Int32>("chart"
            
            #line 479 "..\..\Views\FilterGrid\_Grid.cshtml"
                , 26775), false)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 480 "..\..\Views\FilterGrid\_Grid.cshtml"
   Write(Html.Partial("_Chart", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n");

            
            #line 482 "..\..\Views\FilterGrid\_Grid.cshtml"
}
    }
    }
}
#pragma warning restore 1591
