namespace ASP
{
    /// <summary>The layout of a card (Views/Shared/_CardFormLayout.cshtml) among the precompiled pages, where a precompiled card
    /// (the areas' CompanyCard, AccountCard...) finds its master: the site's layout, the card in a form posted to the action that showed it, or to the one its HtmlFormSettings names, its actions panel over and/or under it.</summary>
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
                var metadata = Model is MiroLin.Web.ViewModels.IViewEntityWithExtenders ? System.Web.Mvc.ModelMetadataProviders.Current.GetMetadataForType(null, ((object)Model).GetType().BaseType) : ViewData.ModelMetadata;
                var hasActions = metadata.AdditionalValues.TryGetValue("ModelActions", out object modelActions);
                ViewData["ModelActions"] = modelActions;
                var panel = ALRIMEX.Web.Main.Extensions.HtmlHelperExtension.GetCardUserActionsPanel(Html, hasActions, modelActions, out bool top, out bool bottom);
                if (top) Write(panel);
                Write(RenderBody());
                if (bottom) Write(panel);
            }
        }
    }
}
