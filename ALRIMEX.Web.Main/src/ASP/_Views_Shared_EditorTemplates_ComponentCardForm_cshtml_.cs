namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using NHibernate.Linq;
    using MiroLin;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Web.Models;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;
    
    
    #line 1 "..\..\Views\Shared\EditorTemplates\ComponentCardForm.cshtml"
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ComponentCardForm.cshtml")]
    public class _Views_Shared_EditorTemplates_ComponentCardForm_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_ComponentCardForm_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");



            
            #line 3 "..\..\Views\Shared\EditorTemplates\ComponentCardForm.cshtml"
  
    var componentGuid = ViewData.ModelMetadata.PropertyName;

            
            #line default
            #line hidden

            
            #line 6 "..\..\Views\Shared\EditorTemplates\ComponentCardForm.cshtml"
Write(Html.HideShowPanelFor((Html.EntityCardFor()).ToHtmlString(), componentGuid));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
