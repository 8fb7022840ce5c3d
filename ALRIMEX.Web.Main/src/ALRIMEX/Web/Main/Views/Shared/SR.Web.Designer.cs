namespace ALRIMEX.Web.Main.Views.Shared {
    using System.CodeDom.Compiler;
    using System.Web.WebPages;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/Shared/DefaultCard.cshtml")]
    public class DefaultCard : System.Web.Mvc.WebViewPage<object> {
        
        public override void Execute() {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

 var isNew = ViewData["ViewMode"] == null;

 var jsHelper = JavascriptHelper.Create(this);

WriteLiteral("\r\n");

Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(SR.General, isNew));

WriteLiteral("\r\n");

      JavascriptHelper.RegisterCardScripts(ViewData, jsHelper);

WriteLiteral("\r\n\r\n");

        }
    }
}
