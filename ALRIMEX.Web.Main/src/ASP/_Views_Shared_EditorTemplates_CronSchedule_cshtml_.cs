namespace ASP
{
    using System.IO;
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
    using MiroLin.Web;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CronSchedule.cshtml")]
    public class _Views_Shared_EditorTemplates_CronSchedule_cshtml_ : System.Web.Mvc.WebViewPage<string>
    {
        public _Views_Shared_EditorTemplates_CronSchedule_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Shared\EditorTemplates\CronSchedule.cshtml"
  
    var scheduleString = this.Model ?? string.Empty;

        
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");


            
            #line 9 "..\..\Views\Shared\EditorTemplates\CronSchedule.cshtml"
Write(Html.TextBox(string.Empty, scheduleString,
                new
                    {
                        id = ViewData.TemplateInfo.GetFullHtmlFieldId(string.Empty),
                        name = ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty),
                        value = scheduleString,
                        @class = "cron-schedule-input",
                        onchange = "utils.markChanged",
                    }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 18 "..\..\Views\Shared\EditorTemplates\CronSchedule.cshtml"
  JavascriptHelper js = JavascriptHelper.Create(this); 

            
            #line default
            #line hidden


            
            #line 19 "..\..\Views\Shared\EditorTemplates\CronSchedule.cshtml"
Write(js.Std("cronSchedule"));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
