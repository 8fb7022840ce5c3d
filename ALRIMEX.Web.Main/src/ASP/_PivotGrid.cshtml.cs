#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;


using System.Web.Mvc;
    using Kendo.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/_PivotGrid.cshtml")]
    public class _Views_FilterGrid__PivotGrid_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.FilterGridModel.BaseGridModel>
    {
        public _Views_FilterGrid__PivotGrid_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

  
	string pivotName = "pivot-" + Guid.NewGuid().ToString();

WriteLiteral("\r\n\r\n\r\n");


WriteLiteral("\r\n\r\n");

            
            #line 13 "..\..\Views\FilterGrid\_PivotGrid.cshtml"
 Html.Kendo().PivotGrid().Name(pivotName)
	.ColumnWidth(200)
    .DataSource(dataSource => dataSource
        .Ajax()
		.Events(e => {
			e.RequestStart("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onPivotGridDataRequestStart(e, \"" + pivotName + "\"); }");
			e.RequestEnd("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onPivotGridDataRequestEnd.call(this, e, \"" + pivotName + "\"); }");
            Model.AddDataSourceEventsHandlers(e);
		})
		.Transport(transport => {
			transport.Read(
				Model.LoadUnsavedConfiguration ? "_ListUnsaved" : "_List",
				Model.GetControllerName(),
				new {
					FilterId = Model.GetFilterId(),
					ViewSettingsId = Model.GetViewSettingsId(),
					Key = Model.Key
				}
			);
		})

		.Schema(schema => schema
			.Cube(cube => cube
				.Dimensions(Model.BindPivotCubeDimensionsDynamic)
				.Measures(Model.BindPivotCubeMeasureDynamic)
			)
        )

		.Columns(Model.BindPivotColumnDynamic)
		.Rows(Model.BindPivotRowDynamic)
		.Measures(Model.BindPivotMeasureDynamic)

    )	.ColumnHeaderTemplate(Model.GetPivotColumnTemplate(false))
	.RowHeaderTemplate(Model.GetPivotColumnTemplate(true))
	.DataCellTemplate(Model.GetPivotCellTemplate())
	.Reorderable(false)
    .Sortable()
	.Events(e => {
		e.DataBinding("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.updatePivotToolbar(e); }");
		e.DataBound("function(e) { braderex.moduleData[\"braderex.gridOptions\"].instance.onPivotGridDataBound(e); }");
	})
	.HtmlAttributes(new Dictionary<string, object> { { 
		"data-dimension-title", Model.GetPivotDimensionsJson() } ,
		{ "data-load-unsaved-config", Model.LoadUnsavedConfiguration.ToString().ToLowerInvariant()},
		{ "data-config-model", MiroLin.BL.Serialization.JSON.SerializeObject(Model.ConfigurationModel) },
		{ "data-ent-specific-params", MiroLin.BL.Serialization.JSON.SerializeObject(Model.GetParametersView().GetEntitySpecificParams()) },
		{ "data-grid-id", Model.Key},
		{ "data-deferred-load", Model.DeferredLoad.ToString().ToLowerInvariant()}
	}
    ).Render(); 

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
