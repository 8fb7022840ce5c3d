namespace ASP {
    using MiroLin.Tools;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Web.Extenders;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.BL.EntityConfiguration.Attributes;
    using Kendo.Mvc.UI.Fluent;
    using Microsoft.Extensions.Options;
    using Castle.Core;
    using Kendo.Mvc.UI;
    using Newtonsoft.Json;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/EntityWithExtendersTableCardForm.cshtml")]
    public class _Views_Shared_EditorTemplates_EntityWithExtendersTableCardForm_cshtml_ : System.Web.Mvc.WebViewPage<object> {
        public _Views_Shared_EditorTemplates_EntityWithExtendersTableCardForm_cshtml_() {
        }
        public override void Execute() {
WriteLiteral("\r\n");

 Write(Html.EntityWithTableExtendersTableCardJQueryTabFor("General", true, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.HorizontalAlignment.Left, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.HorizontalAlignment.Left, false));

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
