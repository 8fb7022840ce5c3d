#pragma warning disable 1591

namespace ASP
{
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/AccAuth/AccAuthBatchUpdateCard.cshtml")]
    public class _Views_BRADEREX_AccAuth_AccAuthBatchUpdateCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<BRADEREX.AccAuthorization.Web.Models.AccountAuthorization.AccAuthBatchUpdator, long>>
    {
        public _Views_BRADEREX_AccAuth_AccAuthBatchUpdateCard_cshtml()
        {
        }
        public override void Execute()
        {

    ViewData["Title"] = BRADEREX.AccAuthorization.Web.SR.DelegationBatchUpdate;
    bool isInEditMode = ViewData["ViewMode"] == null;
            
WriteLiteral("\r\n");


Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, isInEditMode));

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" id=\"div-end-date-hidden-js\"");

WriteLiteral(" hidden=\"hidden\"");

WriteLiteral(">");


                              Write(Html.Raw(MiroLin.BL.Serialization.JSON.ToJson(Model.Entity.EndDate)));

WriteLiteral("</div>\r\n    \r\n");


            
            #line 17 "..\..\Views\BRADEREX\AccAuth\AccAuthBatchUpdateCard.cshtml"
  
            DefineSection("Scripts", delegate() {
            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 19 "..\..\Views\BRADEREX\AccAuth\AccAuthBatchUpdateCard.cshtml"
                 MiroLin.Web.JavascriptHelper.Create(this).AddScript(@"$(function () {{
            var endDateInModel = $(""#div-end-date-hidden-js"").text();
            
            if (!endDateInModel || endDateInModel == ""null"") {{
                var datepicker = $('#Entity_EndDate').data(""tDatePicker"");
                datepicker.value(null);
                //$(""input#Entity_EndDate"").removeAttr(""value"");
            }}           
            
        }});");

            
            #line default
            #line hidden
WriteLiteral("  \r\n");

            
            #line 31 "..\..\Views\BRADEREX\AccAuth\AccAuthBatchUpdateCard.cshtml"
});
            
            #line default
            #line hidden
WriteLiteral("           \r\n");

        }
    }
}
#pragma warning restore 1591
