namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 9 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
    using AutoMapper;
    
    #line default
    #line hidden
    using BRADEREX.GeneralSetup.BL;
    
    #line 10 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
    using BRADEREX.GeneralSetup.Web.Scripts;
    
    #line default
    #line hidden
    using MiroLin.Tech.BL;
    using MiroLin.Web;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/Shared/_BaseCutOfTimeScheduler.cshtml")]
    public class _Views_Common_Shared__BaseCutOfTimeScheduler_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        
        public System.Web.WebPages.HelperResult Tooltip(string message) {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                
            #line 40 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
  
    #line default
    #line hidden
    
            #line 65 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
   WriteLiteralTo(__razor_helper_writer, "    <span class=\"glyphicon glyphicon-quick-help label-help pull-right\"\r\n          data-container=\"body\"\r\n          data-html=\"true\"\r\n          data-placement=\"top\"\r\n          data-template=\"");

    
    #line default
    #line hidden
    
    #line 69 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                     WriteTo(__razor_helper_writer, "<div class=\"tooltip bigger\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>");

    
    #line default
    #line hidden
    WriteLiteralTo(__razor_helper_writer, "\"\r\n          data-toggle=\"tooltip\"\r\n          data-title=\"");

    
    #line 70 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                  WriteTo(__razor_helper_writer, message);

    
    #line default
    #line hidden
    WriteLiteralTo(__razor_helper_writer, "\"\r\n          data-original-title=\"\"\r\n          title=\"\"\r\n          style=\"margin-top: 7px;\"></span>\r\n");

});
            
            #line 78 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
  
    
            
            #line default
            #line hidden
            
            #line 79 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
     

            
            #line default
            #line hidden
        }
        
        public System.Web.WebPages.HelperResult SimpleInput(string id, string name, string role, string validationMsg, string labelText, string tooltipText) {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                
            #line 40 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
  
    #line default
    #line hidden
     WriteLiteralTo(__razor_helper_writer, "    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"col-lg-2\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <label");

WriteAttributeTo(__razor_helper_writer, "for", Tuple.Create(" for=\"", 820), Tuple.Create("\"", 829)
, Tuple.Create(Tuple.Create("", 826), Tuple.Create<System.Object, System.Int32>(id
, 826), false)
);

WriteLiteralTo(__razor_helper_writer, " class=\"control-label\"");

WriteLiteralTo(__razor_helper_writer, ">");

    
    #line default
    #line hidden
    
    #line 42 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                      WriteTo(__razor_helper_writer, labelText);

    
    #line default
    #line hidden
    WriteLiteralTo(__razor_helper_writer, "</label>\r\n    </div>\r\n");

        
    #line 43 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
   WriteLiteralTo(__razor_helper_writer, "    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"col-lg-4\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <div");

WriteLiteralTo(__razor_helper_writer, " class=\"row\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"col-lg-10\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                <input");

WriteAttributeTo(__razor_helper_writer, "name", Tuple.Create(" name=\"", 999), Tuple.Create("\"", 1011)
, Tuple.Create(Tuple.Create("", 1006), Tuple.Create<System.Object, System.Int32>(name
, 1006), false)
);

WriteLiteralTo(__razor_helper_writer, " data-role=\"");

    
    #line default
    #line hidden
    
    #line 49 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                                                           WriteTo(__razor_helper_writer, role);

    
    #line default
    #line hidden
    WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " required");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 1039), Tuple.Create("\"", 1047)
, Tuple.Create(Tuple.Create("", 1044), Tuple.Create<System.Object, System.Int32>(id
, 1044), false)
);

WriteAttributeTo(__razor_helper_writer, "validationMessage", Tuple.Create(" validationMessage=\"", 1048), Tuple.Create("\"", 1082)
, Tuple.Create(Tuple.Create("", 1068), Tuple.Create<System.Object, System.Int32>(validationMsg
, 1068), false)
);

WriteLiteralTo(__razor_helper_writer, " style=\"width:100%\"");

WriteLiteralTo(__razor_helper_writer, " />\r\n            </div>\r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"col-lg-1\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n");

        
        #line 52 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
   WriteLiteralTo(__razor_helper_writer, "                ");

    
    #line default
    #line hidden
    
    #line 52 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
           WriteTo(__razor_helper_writer, Tooltip(tooltipText));

    
    #line default
    #line hidden
    WriteLiteralTo(__razor_helper_writer, "\r\n            </div>\r\n\r\n        </div>\r\n    </div>\r\n");


});
            
            #line 57 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
  
    
            
            #line default
            #line hidden
            
            #line 58 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
     

            
            #line default
            #line hidden
        }
        
        public override void Execute() {
            
            #line 12 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
JavascriptHelper.Create(this).Std("schedule");

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n<div id=\"cut-of-time-scheduler\"></div>\r\n<script id=\"scheduler-editor\" typ" +
"e=\"text/x-kendo-template\">\r\n    <div class=\"container-fluid scheduler-window\">\r\n    " +
"    <div class=\"row\">\r\n            <div class=\"col-lg-2\">\r\n                <lab" +
"el for=\"scheduler-editor-title\" class=\"control-label\">");

            
            #line 24 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                                                                 Write(MiroLin.Tech.BL.SR.Title);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n            </div>\r\n            <div class=\"col-lg-10\">\r\n       " +
"         <input name=\"title\" class=\"form-control\" required id=\"scheduler-editor-titl" +
"e\" style=\"width:100%\" />\r\n            </div>\r\n        </div>\r\n        <div cl" +
"ass=\"row\">\r\n            <div class=\"col-lg-2\">\r\n                <label for=" +
"\"scheduler-editor-description\" class=\"control-label\">");

            
            #line 30 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                                                                             Write(MiroLin.Tech.BL.SR.Description);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n            </div>\r\n            <div class=\"col-lg-10\">\r\n     " +
"           <input name=\"description\" class=\"form-control\" id=\"scheduler-editor-de" +
"scription\" style=\"width:100%\" />\r\n            </div>\r\n        </div>\r\n\r\n      " +
"  <div class=\"row\">\r\n");

WriteLiteral("            ");

            
            #line 41 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
            Write(SimpleInput("scheduler-editor-fromDate", "startDate", "datepicker", MiroLin.Tech.BL.SR.FromDateLessThanToErrMsg, MiroLin.BL.SR.DateFrom, MiroLin.Tech.BL.SR.SchedullerTooltipDateFrom));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 42 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
            Write(SimpleInput("scheduler-editor-toDate", "endDate", "datepicker", MiroLin.Tech.BL.SR.FromDateGreaterThenToErrMsg, MiroLin.BL.SR.DateTo, MiroLin.Tech.BL.SR.SchedullerTooltipDateTo));

            
            #line default
            #line hidden
            WriteLiteral("\r\n        </div>\r\n\r\n      " +
"  <div class=\"row\">\r\n            <div class=\"col-lg-2\">\r\n                <label for=" +
"\"scheduler-editor-formula\" class=\"control-label\">");

            
            #line 47 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                                                               Write(MiroLin.BL.SR.Formula);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n            </div>\r\n            <div class=\"col-lg-6\">\r\n         " +
"       <div class=\"row\">\r\n                    <div class=\"col-lg-8 customCssForFo" +
"rmulaInput\">\r\n                        <input type=\"hidden\" name=\"Formula\" />\r\n   " +
"                     <input class=\"sliding-date-input\" id=\"scheduler-editor-formu" +
"la\" required style=\"width:81%\" />\r\n                    </div>\r\n              " +
"      <div class=\"col-lg-1\">\r\n");

WriteLiteral("                        ");

            
            #line 55 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                   Write(Tooltip(MiroLin.Tech.BL.SR.SchedullerTooltipFormula));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>" +
"\r\n        </div>\r\n\r\n        </br>\r\n\r\n        <div class=\"row\">\r\n");

WriteLiteral("            ");

            
            #line 68 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
            Write(SimpleInput("scheduler-editor-fromTime", "startTime", "timepicker", MiroLin.Tech.BL.SR.FromDateLessThanToErrMsg, MiroLin.BL.SR.TimeFrom, MiroLin.Tech.BL.SR.SchedullerTooltipTimeFrom));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 69 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
            Write(SimpleInput("scheduler-editor-toTime", "endTime", "timepicker", MiroLin.Tech.BL.SR.FromTimeGreaterThenToErrMsg, MiroLin.BL.SR.TimeTo, MiroLin.Tech.BL.SR.SchedullerTooltipTimeTo));

            
            #line default
            #line hidden
            WriteLiteral("\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div class=\"co" +
"l-lg-2\">\r\n                <label for=\"scheduler-editor-is-activated\" class=\"cont" +
"rol-label\">");

            
            #line 73 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                                                                 Write(MiroLin.Tech.BL.SR.IsAllowed);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n            </div>\r\n            <div class=\"col-lg-4\">\r\n        " +
"        <div class=\"row\">\r\n                    <div class=\"col-lg-10\">\r\n          " +
"              <input name=\"IsActivated\" data-role=\"dropdownlist\" id=\"scheduler-edit" +
"or-is-activated\" style=\"width:100%\" />\r\n                    </div>\r\n             " +
"       <div class=\"col-lg-1\">\r\n");

WriteLiteral("                        ");

            
            #line 81 "..\..\Views\Common\Shared\_BaseCutOfTimeScheduler.cshtml"
                   Write(Tooltip(MiroLin.Tech.BL.SR.SchedullerTooltipIsAllowed));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>" +
"\r\n        </div>\r\n    </div>\r\n</script>\r\n<script>\r\n    $(function () {\r\n        v" +
"ar decoded = $(\'#scheduler-editor\').text().replaceAll(/&#[0-9]+;/g, old => $(" +
"\"<div>\").html(old).text());\r\n\r\n        $(\'#scheduler-editor\').html(decoded);" +
"\r\n    });\r\n</script>\r\n<style>\r\n    .k-edit-form-container {\r\n        width: 70" +
"0px !important;\r\n    }\r\n    .customCssForFormulaInput .sliding-date-fx-button" +
"{\r\n        padding-left: 9px;\r\n        padding-right: 9px;\r\n    }\r\n</style>");

        }
    }
}
#pragma warning restore 1591
