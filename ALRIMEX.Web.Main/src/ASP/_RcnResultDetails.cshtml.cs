namespace ASP
{
    using System;
    using System.Dynamic;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Kendo.Mvc.UI;
    using System.Web.UI;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Web;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models.ManualReconciliation;
    using ALRIMEX.Web.Main.Models.ReconciliationResult;
    using SR = ALRIMEX.Web.Main.SR;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_RcnResultDetails.cshtml")]
    public class _Views_Shared__RcnResultDetails_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.ReconciliationResult.RcnResultDetailModel>
    {
        public _Views_Shared__RcnResultDetails_cshtml()
        {
        }
        
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\_RcnResultDetails.cshtml"
  
    var rcnResultItem = Model.Result;

            
            #line default
            #line hidden
WriteLiteral("<h5>");


            
            #line 5 "..\..\Views\Shared\_RcnResultDetails.cshtml"
     WriteLiteral(LocalizationHelper.GetPropertyCaption(Model.EntityTypeA, "Entities1"));

            
            #line default
            #line hidden
WriteLiteral("</h5>");


            
            #line 6 "..\..\Views\Shared\_RcnResultDetails.cshtml"
Html.Kendo()
    .Grid(rcnResultItem.Entities1)
    .Name($"rcnResultEntities1Grid_{rcnResultItem.Id}")
    .HtmlAttributes(new { @class="k-grid-rcn-result-details"})
    .Columns(columns =>
    {
        columns.Template(e => Model.GetViewCommandTemplate(e.Id, Model.EntityTypeA)).Title("").Width(30);                
        columns.Bound(e => e.Code)
               .HeaderHtmlAttributes(new { title = SR.Code })
               .HtmlAttributes(new { role="gridcell" });           
         columns.Bound(e => e.TrnDate)
               .HeaderHtmlAttributes(new { title = SR.TrnDate })
               .HtmlAttributes(new { role="gridcell" })
               .Template(e=>Model.GetColumnServerTemplate(e.TrnDate, e.Id, Model.EntityTypeA));
         columns.Bound(e => e.ValueDate)
               .HeaderHtmlAttributes(new { title = SR.ValueDate })
               .HtmlAttributes(new { role="gridcell" })
               .Template(e=>Model.GetColumnServerTemplate(e.ValueDate, e.Id, Model.EntityTypeA));
        columns.Bound(e => e.Amount)
               .HeaderHtmlAttributes(new { title = SR.Amount, @data_calc_prop="formatted-amount"})
               .HtmlAttributes(new { role="gridcell" })
               .Title(SR.Amount)
               .Template(e=>Model.GetColumnServerTemplate(e.FormattedAmount, e.Id, Model.EntityTypeA));
        columns.Bound(e => e.Description)
               .HeaderHtmlAttributes(new { title = SR.Description, @class="rcn-result-detail-description"})
               .HtmlAttributes(new { role="gridcell" })
               .Title(SR.Description)
               .Template(e=>Model.GetColumnServerTemplate(e.Description, e.Id, Model.EntityTypeA));
        columns.Bound(e => e.TransactionInstructionId)
               .HeaderHtmlAttributes(new { title = SR.TransactionInctructionId })
               .HtmlAttributes(new { role="gridcell" })
               .Title(SR.TransactionInctructionId)
               .Template(e=>Model.GetColumnServerTemplate(e.TransactionInstructionId, e.Id, Model.EntityTypeA));
        columns.Template(e => rcnResultItem.ResTp.IsRcnOrCancelResult() ? "" : String.Format("<span class='glyphicon glyphicon-remove k-msl-delete delete-rcn-result-statement' data-id='{1}' data-result-id='{2}' title='{0}'></span>", MiroLin.Web.SR.Delete, e.Id, e.ResultId)).Title("").Width(36);
    })
    .DataSource(ds =>
    {
        ds.Server()
          .Model(model =>
          {
              model.Id(e => e.Id);
          });
    })
    .TableHtmlAttributes(new { @data_entity = Model.EntityTypeA.Name, @data_result_id=rcnResultItem.Id })
    .Render();        

            
            #line default
            #line hidden


            
            #line 54 "..\..\Views\Shared\_RcnResultDetails.cshtml"
 





            
            #line default
            #line hidden
WriteLiteral("<h5>");


            
            #line 58 "..\..\Views\Shared\_RcnResultDetails.cshtml"
WriteLiteral(LocalizationHelper.GetPropertyCaption(Model.EntityTypeB, "Entities2"));

            
            #line default
            #line hidden
WriteLiteral("<span>");


            
            #line 58 "..\..\Views\Shared\_RcnResultDetails.cshtml"
                                                                            WriteLiteral(MiroLin.Tech.BL.SR.TotalDiscrepancy);

            
            #line default
            #line hidden
WriteLiteral(": <span style=\"font-weight:bold;\">");


            
            #line 58 "..\..\Views\Shared\_RcnResultDetails.cshtml"
                                                                                                                 WriteLiteral(rcnResultItem.FormattedDiscrepancy);

            
            #line default
            #line hidden
WriteLiteral("</span></span></h5>");


            
            #line 59 "..\..\Views\Shared\_RcnResultDetails.cshtml"
Html.Kendo()
    .Grid(rcnResultItem.Entities2)
    .Name($"rcnResultEntities2Grid_{rcnResultItem.Id}")
    .HtmlAttributes(new { @class="k-grid-rcn-result-details"})
    .Columns(columns =>
    {
        columns.Template(e => Model.GetViewCommandTemplate(e.Id, Model.EntityTypeB)).Title("").Width(36);       
        columns.Bound(e => e.Code)
               .HeaderHtmlAttributes(new { title = SR.Code })
               .HtmlAttributes(new { role="gridcell" });           
         columns.Bound(e => e.TrnDate)
               .HeaderHtmlAttributes(new { title = SR.TrnDate })
               .HtmlAttributes(new { role="gridcell" })
               .Template(e=>Model.GetColumnServerTemplate(e.TrnDate, e.Id, Model.EntityTypeB));
         columns.Bound(e => e.ValueDate)
               .HeaderHtmlAttributes(new { title = SR.ValueDate })
               .HtmlAttributes(new { role="gridcell" })
               .Template(e=>Model.GetColumnServerTemplate(e.ValueDate, e.Id, Model.EntityTypeB));
        columns.Bound(e => e.FormattedAmount)
               .HeaderHtmlAttributes(new { title = SR.Amount, @data_calc_prop="formatted-amount"})
               .HtmlAttributes(new { role="gridcell" })
               .Title(SR.Amount)
               .Template(e=>Model.GetColumnServerTemplate(e.FormattedAmount, e.Id, Model.EntityTypeB));
        columns.Bound(e => e.Description)
               .HeaderHtmlAttributes(new { title = SR.Description, @class="rcn-result-detail-description"})
               .HtmlAttributes(new { role="gridcell" })
               .Title(SR.Description)
               .Template(e=>Model.GetColumnServerTemplate(e.Description, e.Id, Model.EntityTypeB));
        columns.Bound(e => e.VouncherNB)
               .HeaderHtmlAttributes(new { title = SR.VouncherNB })
               .HtmlAttributes(new { role="gridcell" })
               .Title(SR.VouncherNB)
               .Template(e=>Model.GetColumnServerTemplate(e.VouncherNB, e.Id, Model.EntityTypeB));
        columns.Template(e => rcnResultItem.ResTp.IsRcnOrCancelResult() ? "" : String.Format("<span class='glyphicon glyphicon-remove k-msl-delete delete-rcn-result-statement' data-id='{1}' data-result-id='{2}' title='{0}'></span>", MiroLin.Web.SR.Delete, e.Id, e.ResultId)).Title("").Width(36);
    })
    .DataSource(ds =>
    {
        ds.Server()
          .Model(model =>
          {
              model.Id(e => e.Id);
          });
    })
    .TableHtmlAttributes(new { @data_entity = Model.EntityTypeB.Name , @data_result_id = rcnResultItem.Id })
    .Render();        

            
            #line default
            #line hidden


            
            #line 93 "..\..\Views\Shared\_RcnResultDetails.cshtml"
 






 


            
            #line default
            #line hidden
        }
    }
}
