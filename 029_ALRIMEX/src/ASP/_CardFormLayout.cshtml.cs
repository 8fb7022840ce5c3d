namespace ASP
{
    /// <summary>The layout of a card (Views/Shared/_CardFormLayout.cshtml) among the precompiled pages, where a precompiled card
    /// (the areas' CompanyCard, AccountCard...) finds its master: the site's layout, the card in a form posted to the action that showed it, or to the one its HtmlFormSettings names.</summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_CardFormLayout.cshtml")]
    public class _Views_Shared__CardFormLayout_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
            Layout = "~/Views/Shared/_NextLayout.cshtml";
            DefineSection("Styles", () => Write(RenderSection("Styles", required: false)));
            DefineSection("Scripts", () => Write(RenderSection("Scripts", required: false)));
            var submit = MiroLin.Web.ActionFilters.HtmlFormSettingsAttribute.Of(ViewContext);
            using (submit == null ? System.Web.Mvc.Html.FormExtensions.BeginForm(Html, null, null) : System.Web.Mvc.Html.FormExtensions.BeginForm(Html, submit.SubmitUrlAction, submit.SubmitUrlController))
            {
                Write(RenderBody());
                WriteLiteral("<input type=\"submit\" value=\"Save\" />");
            }
        }
    }
}
