namespace ASP {
    using System;
    using System.Linq;
    using System.Data;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using Kendo.Mvc.UI;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.Localization;
    using MiroLin.Web;
    using ALRIMEX.Web.Main.Controllers;
    using ALRIMEX.Web.Main.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/InterestRate/InterestRateGrid.cshtml")]
    public class _Views_Common_InterestRate_InterestRateGrid_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.GeneralSetup.Web.Models.InterestRate.InterestRateBatchEditGridModel> {
        public _Views_Common_InterestRate_InterestRateGrid_cshtml() {
        }
        public override void Execute() {
            #line hidden
WriteLiteral("\r\n");

#line 3 "..\..\Views\Common\InterestRate\InterestRateGrid.cshtml"
 
    Layout = "~/Views/Shared/_TaskStartLayout.cshtml";

    JavascriptHelper.Create(this).Std("interestRateBatchEdit");
    
#line default
#line hidden
WriteLiteral("\r\n\r\n");

#line 9 "..\..\Views\Common\InterestRate\InterestRateGrid.cshtml"
Write(Html.NextValidationSummary(false));

#line default
#line hidden
WriteLiteral("\r\n\r\n");

#line 11 "..\..\Views\Common\InterestRate\InterestRateGrid.cshtml"
Write(Html.Kendo().Grid(Model.InterestRates)
        .Name("InterestRateBatchEditGrid")
        .Columns(columns =>
        {
            columns.Bound(p => p.IndexRate.Code).Title(BRADEREX.GeneralSetup.BL.SR.Code);
            columns.Bound(p => p.IndexRate.Basis).Title(BRADEREX.GeneralSetup.BL.SR.Basis);
            columns.Bound(p => p.Date).Title(BRADEREX.GeneralSetup.BL.SR.Date)
                   .ClientTemplate(Model.GetColumnClientTemplate("Date", typeof(DateTime)));
            columns.Bound(p => p.BorrowerNullable).Title(BRADEREX.GeneralSetup.BL.SR.Borrower)
                   .ClientTemplate(Model.GetColumnClientTemplate("BorrowerNullable", typeof(decimal)))
                   .EditorTemplateName("DecimalInline");
            columns.Bound(p => p.LenderNullable).Title(BRADEREX.GeneralSetup.BL.SR.Lender)
                   .ClientTemplate(Model.GetColumnClientTemplate("LenderNullable", typeof(decimal)))
                   .EditorTemplateName("DecimalInline");
            columns.Bound(p => p.AverageNullable).Title(BRADEREX.GeneralSetup.BL.SR.Average)
                   .ClientTemplate(Model.GetColumnClientTemplate("AverageNullable", typeof(decimal)));
        })
        .ToolBar(toolbar =>
        {
            toolbar.Save().SaveText(BRADEREX.GeneralSetup.Web.SR.SaveChangesButton).CancelText(BRADEREX.GeneralSetup.Web.SR.CancelChangesButton);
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
                events.Error("braderex.moduleData[\"braderex.interestRateBatchEdit\"].errorHandler");
                events.Sync("braderex.moduleData[\"braderex.interestRateBatchEdit\"].syncHandler");
            })
            .Model(model =>
            {
                model.Id(p => p.IdStr);
                model.Field(p => p.AverageNullable).Editable(false);
                model.Field(p => p.Date).Editable(false);
                model.Field(p => p.IndexRate.Basis).Editable(false);
                model.Field(p => p.IndexRate.Code).Editable(false);
            })
            .Read(read => read.Action("BatchEdit_Read", "InterestRate", new { date = ViewBag.date }))
            .Update(update => update
                .Action("BatchEdit_Update", "InterestRate")
                .Data("braderex.moduleData[\"braderex.interestRateBatchEdit\"].beforeSend"))));

#line default
#line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(function () {\r\n        kendo.culture().calendar.patterns.G = \"");

#line 55 "..\..\Views\Common\InterestRate\InterestRateGrid.cshtml"
                                         Write(UserCultureLocalizationHelper.ShortDateFormat);

#line default
#line hidden
WriteLiteral("\";\r\n        kendo.culture().numberFormat[\".\"] = \".\";\r\n    });\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
