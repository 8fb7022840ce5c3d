#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using MiroLin.Web.ViewModelConfiguration;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/LetterUserTemplate/LetterTemplateDetail.cshtml")]
    public class _Views_BRADEREX_LetterUserTemplate_LetterTemplateDetail_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.AccAuthorization.BL.Letters.LetterTemplateDetail>
    {
        public _Views_BRADEREX_LetterUserTemplate_LetterTemplateDetail_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 4 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
   
    var curDetailId = "edtDetailTemplateContent_" + Guid.NewGuid().ToString();
    var curMultiSelectId = "mslDetailTemplateContent_" + Guid.NewGuid().ToString();
    string prefix = ViewData["FieldPrefix"] != null ? ViewData["FieldPrefix"] as string : string.Empty;

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

   
Write(Html.Hidden(prefix + "Id", Model.Id));

WriteLiteral("\r\n");


Write(Html.Hidden(prefix + "Ver", Model.Ver));

WriteLiteral("\r\n\r\n");

            
            #line 12 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
      
WriteLiteral("<div");

WriteLiteral(" class=\"editor-card-field form-group\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

Write(Html.LabelFor(ent => ent.TemplateContentGrouping, new { @class = "col-lg-3 control-label required" }));

WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"col-lg-9\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" multiple=\"multiple\"");

WriteLiteral(" class=\"selectGroupFields form-control input-block\"");

WriteLiteral(" data-val-required=\"data-val-required\"");

WriteLiteral(">\r\n");

            
            #line 17 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
            
            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
             
                bool isContains = !string.IsNullOrEmpty(Model.TemplateContentGrouping);
               string[] containGroupFields = null;
               if (!string.IsNullOrEmpty(Model.TemplateContentGrouping))
               {
                   containGroupFields = Model.TemplateContentGrouping.Split(';');
               }
            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 24 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
            
            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
             foreach (var item in Model.GroupFields)
            {
                var groupEntry = item.Value[0];
                if (isContains && containGroupFields != null && containGroupFields.Contains(item.Key))
                {

            
            #line default
            #line hidden
WriteLiteral("                    <option");

WriteLiteral(" selected=\"selected\"");

WriteLiteral(" value=\"");

            
            #line 29 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                                                Write(item.Key);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 29 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                                                                 Write(groupEntry);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 30 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("                    <option");

WriteLiteral(" value=\"");

            
            #line 33 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                                  Write(item.Key);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 33 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                                                   Write(groupEntry);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 34 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                }
            }

            
            #line default
            #line hidden
WriteLiteral("        </select>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("></div>\r\n");

WriteLiteral("    ");


Write(Html.TextBox(prefix + "TemplateContentGrouping", Model.TemplateContentGrouping, new { @class = "txtGroupFields hidden", id = curMultiSelectId }));

WriteLiteral("\r\n</div>\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"editor-card-field form-group\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");


Write(Html.TextArea(prefix + "DetailTemplateContent", Model.DetailTemplateContent, new { @data_lookup_name = "detail-field", id = curDetailId }));

WriteLiteral("\r\n</div>\r\n\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"childDetails\"");

WriteLiteral(">\r\n");

            
            #line 45 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
 if (Model.Detail != null)
{
    
            
            #line default
            #line hidden
            
            #line 47 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
Html.RenderPartial("LetterTemplateDetail", Model.Detail,
                                   new ViewDataDictionary { { "FieldPrefix", prefix + "Detail." } }
                                   .InitializeBy(ViewData));

            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                          
}

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var detailRootFieldPrefix = $(\'#");

            
            #line 53 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                             Write(curDetailId);

            
            #line default
            #line hidden
WriteLiteral("\').parents(\'.details\').first().data(\'model-name-prefix\');\r\n    detailsEditorIds[de" +
"tailRootFieldPrefix].push(\"");

            
            #line 54 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                                        Write(curDetailId);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n    detailsMultiSelectIds[detailRootFieldPrefix].push(\"");

            
            #line 55 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateDetail.cshtml"
                                               Write(curMultiSelectId);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n</script>");

        }
    }
}
#pragma warning restore 1591
