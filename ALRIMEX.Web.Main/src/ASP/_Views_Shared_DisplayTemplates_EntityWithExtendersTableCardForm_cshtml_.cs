namespace ASP
{
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/EntityWithExtendersTableCardForm.cshtml")]
    public class _Views_Shared_DisplayTemplates_EntityWithExtendersTableCardForm_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_DisplayTemplates_EntityWithExtendersTableCardForm_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

 Write(Html.EntityWithTableExtendersTableCardJQueryTabFor("General", false, HorizontalAlignment.Left, HorizontalAlignment.Left, false));

WriteLiteral("\r\n");
}
}
}
