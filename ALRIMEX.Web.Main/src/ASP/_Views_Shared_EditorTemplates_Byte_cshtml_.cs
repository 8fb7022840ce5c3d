namespace ASP
{
    using System.Linq;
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
    using MiroLin;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;
    
    
    #line 1 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI.Fluent;
    
    #line 4 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
    using MiroLin;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
    using ALRIMEX.Web.Main.Models;
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Byte.cshtml")]
    public class _Views_Shared_EditorTemplates_Byte_cshtml_ : System.Web.Mvc.WebViewPage<byte>
    {
        public _Views_Shared_EditorTemplates_Byte_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 8 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
            
            #line default
            #line hidden
            #line 8 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
            Layout = null;
            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");

            
            #line 10 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
             
            string fieldHTMLName = ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty);

            
            #line default
            #line hidden

WriteLiteral("\r\n");


            
            #line 14 "..\..\Views\Shared\EditorTemplates\Byte.cshtml"
Write(Html.Kendo().IntegerTextBox()
    .Name(fieldHTMLName)
    .HtmlAttributes(Html.GetUnobtrusiveValidationAttributes(fieldHTMLName, ViewData.ModelMetadata))
    .Min(0)
    .Max(255) 
    .Events(x => x.Change("utils.markChanged"))
    .Value(Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
