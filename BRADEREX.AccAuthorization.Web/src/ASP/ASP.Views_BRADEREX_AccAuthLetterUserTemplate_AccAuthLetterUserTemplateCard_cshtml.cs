#pragma warning disable 1591

namespace ASP
{
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/AccAuthLetterUserTemplate/AccAuthLetterUserTemplateCard.cshtml")]
    public class _Views_BRADEREX_AccAuthLetterUserTemplate_AccAuthLetterUserTemplateCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<BRADEREX.AccAuthorization.BL.Letters.AccAuthLetterUserTemplate, int>>
    {
        public _Views_BRADEREX_AccAuthLetterUserTemplate_AccAuthLetterUserTemplateCard_cshtml()
        {
        }
        public override void Execute()
        {
   
    ViewData["Title"] = BRADEREX.AccAuthorization.BL.SR.LetterTemplate;

WriteLiteral("\r\n\r\n");


            DefineSection("Scripts", delegate() {
WriteLiteral("\r\n");


 string action = Url.Action("ReadRptDom", "AccAuthLetterUserTemplate");
 var jsBuilder = MiroLin.Web.JavascriptHelper.Create(this);
 jsBuilder.Std("letter");
 jsBuilder.InsertOnDocumentReady();
 jsBuilder.AddOnDocumentReadyScript(@"
            $('.t-single-lookup-linked-container').on('showLinkedArea'    , function (e, code) {
                var $this = $(this);
                $this.addClass('LetterRefreshing');
                $.ajax({
                    url: '" + @action+ @"',
                    data: { 'catId': code, 'tempId': '" + @Model.Entity.Id.ToString() + @"' },
                    type: 'GET',
                    contentType: 'application/json;',
                    dataType: 'html',
                })
                .done(function (data, textStatus, jqXhr) {
                    $this.html(data);
                    $this.trigger('initLetter');
                })
                .always(function (data, textStatus, jqXhr) { //fail: jqXHR, textStatus, errorThrown
                    $this.removeClass('LetterRefreshing');
                });
            });
            if ('" + @Model.Entity.Id.ToString() + @"' != '0')
            {
                var code = $.trim($('.t-single-lookup-input-code').val());
                $('.t-single-lookup-linked-container').trigger('showLinkedArea', [ code ]);
            }
            ");

WriteLiteral("\r\n");

});


Write(Html.EntityTableCardFor());

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"t-single-lookup-linked-container\"");

WriteLiteral(">\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
