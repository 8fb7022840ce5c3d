#pragma warning disable 1591
#pragma warning disable IDE1006 // Missing underscore prefix warning

namespace ASP
{
    using Kendo.Mvc.UI;
    using System.Web.Mvc.Html;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/BankAccountAnalysis/_BankAccountAnalysisGrid.cshtml")]
    public class _Views_Cash_BankAccountAnalysis__BankAccountAnalysisGrid_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisGridModel>
    {
        public _Views_Cash_BankAccountAnalysis__BankAccountAnalysisGrid_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 3 "..\..\Views\Cash\BankAccountAnalysis\_BankAccountAnalysisGrid.cshtml"
Html.Kendo().Grid<BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisDTO>()
        .Name("bankAccountAnalysisGrid")
        .Columns(Model.BindColumns)
        .AutoBind(false)
        .ClientDetailTemplateId("template")
        .DataSource(dataSource => { dataSource.Ajax().ServerOperation(false); })
        .Scrollable(s => { s.Height(700); })
        .Events(events => { events.DetailInit("braderex.moduleData[\"braderex.bankAccountAnalysis\"].detailInit"); })
        .Sortable()
        .Render();

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"template\"");

WriteLiteral(" type=\"text/kendo-tmpl\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 14 "..\..\Views\Cash\BankAccountAnalysis\_BankAccountAnalysisGrid.cshtml"
Write(Html.Kendo().Grid<BRADEREX.Cash.Web.Models.BankAccountAnalysis.StatementDTO>()
                .Name("grid_#=EntityId#")
                .HtmlAttributes(new { @class = "detail-grid" })
                .Columns(Model.BindDetailColumns)
                .AutoBind(false)
                .DataSource(dataSource => { dataSource.Ajax().PageSize(10).ServerOperation(false); })
                .Pageable(pageable => { pageable.PageSizes(new[] { "5", "10", "15", "20", "All" }); })
                .Sortable()
                .ToClientTemplate());

            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
