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
    
    
    #line 1 "..\..\Views\Shared\EditorTemplates\CardForm.cshtml"
    using MiroLin;
    
    #line default
    #line hidden
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CardForm.cshtml")]
    public class _Views_Shared_EditorTemplates_CardForm_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_CardForm_cshtml_()
        {
        }
        public override void Execute()
        {


            
            #line 3 "..\..\Views\Shared\EditorTemplates\CardForm.cshtml"
Write((Html.EntityCardFor()).ToString());

            
            #line default
            #line hidden
WriteLiteral(";");


        }
    }
}
#pragma warning restore 1591
