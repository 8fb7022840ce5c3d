#pragma warning disable 1591

namespace ASP
{
    using System;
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

#line 4 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
using BRADEREX.GeneralSetup.Web.Models.CurrencyRate.BatchEdit;

#line default
#line hidden

#line 15 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/CurrencyRate/CurrencyRateGrid.cshtml")]
    public class _Views_Common_CurrencyRate_CurrencyRateGrid_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.GeneralSetup.Web.Models.CurrencyRate.BatchEdit.CurrencyRateBatchEditGridModel>
    {
        public _Views_Common_CurrencyRate_CurrencyRateGrid_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"

var quotationPlaceIdPropertyPath = MiroLin.BL.PropertyPathInfo.Create<CurrencyRateBatchEditVM, int>(e => e.QuotationPlace.Id);
var currFromIdPropertyPath = MiroLin.BL.PropertyPathInfo.Create<CurrencyRateBatchEditVM, string>(e => e.CurrFrom.Id);
var currToIdIdPropertyPath = MiroLin.BL.PropertyPathInfo.Create<CurrencyRateBatchEditVM, string>(e => e.CurrTo.Id);
var askNullablePropertyPath = MiroLin.BL.PropertyPathInfo.Create<CurrencyRateBatchEditVM, decimal?>(e => e.AskNullable);
var bidNullablePropertyPath = MiroLin.BL.PropertyPathInfo.Create<CurrencyRateBatchEditVM, decimal?>(e => e.BidNullable);
var rateDatePropertyPath = MiroLin.BL.PropertyPathInfo.Create<CurrencyRateBatchEditVM, DateTime>(e => e.RateDate);

var idPropertyName = "Id";
var verPropertyName = "Ver";

#line default
#line hidden
WriteLiteral("\r\n\r\n\r\n<style>\r\n    a.k-button {\r\n        height: 24px;\r\n    }\r\n</style>\r\n\r\n");

            
            #line 21 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
Write(Html.Kendo().Grid(Model.CurrencyRates)
    .Name("CurrencyRateBatchEditGrid")
    .Columns(columns => 
    {
        columns.Bound(p => p.QuotationPlace.Code).Title(BRADEREX.GeneralSetup.BL.SR.Code);
        columns.Bound(p => p.CurrFrom.Id).Title(BRADEREX.GeneralSetup.BL.SR.CurrFrom);
        columns.Bound(p => p.CurrTo.Id).Title(BRADEREX.GeneralSetup.BL.SR.CurrTo);
        columns.Bound(p => p.RateDate).Title(BRADEREX.GeneralSetup.BL.SR.Date).ClientTemplate(Model.GetColumnClientTemplate("RateDate", typeof(DateTime)));
        columns.Bound(p => p.AskNullable).Title(BRADEREX.GeneralSetup.BL.SR.Ask).ClientTemplate(Model.GetColumnClientTemplate("AskNullable", typeof(decimal)))
            .EditorTemplateName("DecimalInline");
        columns.Bound(p => p.BidNullable).Title(BRADEREX.GeneralSetup.BL.SR.Bid).ClientTemplate(Model.GetColumnClientTemplate("BidNullable", typeof(decimal)))
            .EditorTemplateName("DecimalInline");
        columns.Bound(p => p.AvgNullable).Title(BRADEREX.GeneralSetup.BL.SR.Average).ClientTemplate(Model.GetColumnClientTemplate("AvgNullable", typeof(decimal)));
        columns.Command(command => 
        {
            command.Custom(MiroLin.Web.SR.Cancel).Click("braderex.moduleData[\"braderex.batchEdit\"].cancelChanges");
        }).HtmlAttributes(new { align = "center" });
    })
    .Editable(editable => editable.Mode(GridEditMode.InCell))
    .Navigatable()
    .Sortable()   
    .DataSource(dataSource => dataSource
        .Ajax()
        .Batch(true)
        .ServerOperation(false)
        .Events(events => 
        {
            events.Error("braderex.moduleData[\"braderex.batchEdit\"].errorHandler");
            events.Sync("braderex.moduleData[\"braderex.batchEdit\"].syncHandler");
        })
        .Model(model => 
        {
            model.Id(p => p.Id);
            model.Field(p => p.QuotationPlace.Code).Editable(false); 
            model.Field(p => p.CurrFrom.Id).Editable(false);
            model.Field(p => p.CurrTo.Id).Editable(false);
            model.Field(p => p.RateDate).Editable(false);
            model.Field(p => p.AvgNullable).Editable(false);
        })
        .Read(reader => reader.Action<BRADEREX.GeneralSetup.Web.Controllers.CurrencyRateController>(c => c.ReloadBatchGrid(null, null, null)).Data("braderex.moduleData[\"braderex.batchEdit\"].setReadAdditionalParameters"))
        .Update(reader => reader.Action<BRADEREX.GeneralSetup.Web.Controllers.CurrencyRateController>(c => c.EditByBatchConfirm(null)).Data("braderex.moduleData[\"braderex.batchEdit\"].remapData"))
    )    
    .Pageable(pager => pager.Refresh(true))
);

#line default
#line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var gridMapper = {};\r\n    gridMapper.getMappedData = function (dataFrom) {\r\n        return" +
" {\r\n            \"");

            
            #line 69 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(idPropertyName);

            
            #line default
            #line hidden
WriteLiteral("\": !dataFrom.");

            
            #line 69 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                                    Write(verPropertyName);

            
            #line default
            #line hidden
WriteLiteral(" ? 0 : dataFrom.");

            
            #line 69 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                                                                       Write(idPropertyName);

            
            #line default
            #line hidden
WriteLiteral(",\r\n            \"");

            
            #line 70 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(verPropertyName);

            
            #line default
            #line hidden
WriteLiteral("\": dataFrom.");

            
            #line 70 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                                    Write(verPropertyName);

            
            #line default
            #line hidden
WriteLiteral(" || 0,\r\n            \"");

            
            #line 71 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(quotationPlaceIdPropertyPath.PropertyRealEntityPathFromRoot + "_SSL_Id");

            
            #line default
            #line hidden
WriteLiteral("\": dataFrom.");

            
            #line 71 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                                                                                                                        Write(quotationPlaceIdPropertyPath.PropertyPathFromRoot);

            
            #line default
            #line hidden
WriteLiteral(",\r\n            \"");

            
            #line 72 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(currFromIdPropertyPath.PropertyRealEntityPathFromRoot + "_SSL_Id");

            
            #line default
            #line hidden
WriteLiteral("\": dataFrom.");

            
            #line 72 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                                                                                                               Write(currFromIdPropertyPath.PropertyPathFromRoot);

            
            #line default
            #line hidden
WriteLiteral(",\r\n            \"");

            
            #line 73 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(currToIdIdPropertyPath.PropertyRealEntityPathFromRoot + "_SSL_Id");

            
            #line default
            #line hidden
WriteLiteral("\": dataFrom.");

            
            #line 73 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                                                                                                              Write(currToIdIdPropertyPath.PropertyPathFromRoot);

            
            #line default
            #line hidden
WriteLiteral(",\r\n            \"");

            
            #line 74 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(askNullablePropertyPath.PropertyName);

            
            #line default
            #line hidden
WriteLiteral("\": dataFrom.");

            
            #line 74 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                               Write(askNullablePropertyPath.PropertyName);

            
            #line default
            #line hidden
WriteLiteral(",\r\n            \"");

            
            #line 75 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(bidNullablePropertyPath.PropertyName);

            
            #line default
            #line hidden
WriteLiteral("\": dataFrom.");

            
            #line 75 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                               Write(bidNullablePropertyPath.PropertyName);

            
            #line default
            #line hidden
WriteLiteral(",\r\n            \"");

            
            #line 76 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
         Write(rateDatePropertyPath.PropertyName);

            
            #line default
            #line hidden
WriteLiteral("\": dataFrom.");

            
            #line 76 "..\..\Views\Common\CurrencyRate\CurrencyRateGrid.cshtml"
                               Write(rateDatePropertyPath.PropertyName);

            
            #line default
            #line hidden
WriteLiteral("\r\n        };\r\n    };\r\n</script>");

        }
    }
}
#pragma warning restore 1591
