#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Http.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    using BRADEREX.AccAuthorization.BL.Letters;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    using MiroLin.Web;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    using MiroLin.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    using MiroLin.Tech.BL;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    using ALRIMEX.Web.Main.Extensions;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\BRADEREX\LetterUserTemplate\LetterUserTemplateMCE.cshtml"
    using BRADEREX.AccAuthorization.Web;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/LetterUserTemplate/LetterUserTemplateMCE.cshtml")]
    public class _Views_BRADEREX_LetterUserTemplate_LetterUserTemplateMCE_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<LetterUserTemplate, int>>
    {
        public _Views_BRADEREX_LetterUserTemplate_LetterUserTemplateMCE_cshtml()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

  
    string dtTmplName = "Entity.DtTmpl";
    string dtCncName = "Entity.DtCnc";
    int startPagePageHeaderTemplate = Model.Entity.PageHeaderStartPage;
    int startPagePageFooterTemplate = Model.Entity.PageFooterStartPage;

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var detailsEditorIds = {};\r\n    detailsEditorIds[\'");

      Write(dtTmplName);

WriteLiteral("\'] = [];\r\n    detailsEditorIds[\'");

      Write(dtCncName);

WriteLiteral("\'] = [];\r\n    var detailsMultiSelectIds = {};\r\n    detailsMultiSelectIds[\'");

      Write(dtTmplName);

WriteLiteral("\'] = [];\r\n    detailsMultiSelectIds[\'");

      Write(dtCncName);

WriteLiteral("\'] = [];\r\n</script>\r\n\r\n");

  
    Layout = "~/Views/Shared/_NextLayout.cshtml";
    bool viewMode = ViewData["ViewMode"] != null;
    JavascriptHelper script = JavascriptHelper.Create(this);
    string headerEditorId = "edtHeaderTemplateContent";
    string generalSectionEditorId = "edtGeneralInfoTemplateContent";
    string detailsSectionEditorId = "edtDetailTemplateContent";
    string footerEditorId = "edtFooterTemplateContent";
    string pageHeaderEditorId = "edtPageHeaderTemplateContent";
    string pageFooterEditorId = "edtPageFooterTemplateContent";
    string previewEditorId = "edtLetterPreviewEditor";

    object modelActions;
    var hasActions = ViewData.ModelMetadata.AdditionalValues.TryGetValue("ModelActions", out modelActions);

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"taskTemplate show-on-ready\"");

WriteLiteral(" id=\"page-wrapper\"");

WriteLiteral(">\r\n\r\n    <div");

WriteAttribute("id", Tuple.Create(" id=\"", 2028), Tuple.Create("\"", 2114)
, Tuple.Create(Tuple.Create("", 2033), Tuple.Create<System.Object, System.Int32>("mainCardForm", 2033), false)
);

WriteLiteral(">\r\n");

      
        using (Html.BeginForm())
        {
            
          Write(Html.AntiForgeryToken());

WriteLiteral("            <input");

WriteLiteral(" id=\"updatedData\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

          
           Write(Html.ValidationSummary(false, "Creation/Updating was unsuccessful. Please correct the errors and try again."));

WriteLiteral("            <div>\r\n");

              
                    MvcHtmlString userCmds;

                    bool showMain, showSec;
                    userCmds = Html.GetCardUserActionsPanel(hasActions, modelActions, out showMain, out showSec);
                
WriteLiteral("\r\n");

                
                  if (showMain)
                  {
                    
                 Write(userCmds);

                  }
                
                
WriteLiteral("                <div");

WriteLiteral(" class=\"form-content\"");

WriteLiteral(">\r\n                    <ul");

WriteLiteral(" class=\"nav nav-tabs\"");

WriteLiteral(" role=\"tablist\"");

WriteLiteral("></ul>\r\n                    <div");

WriteLiteral(" class=\"tab-content\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"card-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

          
                            Write(Html.HiddenFor(ent => ent.Entity.Id));

WriteLiteral("\r\n");

WriteLiteral("                            ");

          
                            Write(Html.HiddenFor(ent => ent.Entity.Ver));


WriteLiteral("\r\n\r\n                            <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

 
                                Write(Html.LabelFor(
                                ent => ent.Entity.Description, new {@class = "col-lg-3 control-label required"}));

WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"col-lg-9\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

          
                                    Write(Html.TextBoxFor(
                                    ent => ent.Entity.Description,
                                    new { @class = "form-control input-block" }));

WriteLiteral("\r\n                                </div>\r\n                                <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("></div>\r\n                            </div>\r\n");

WriteLiteral("                            <div");

WriteLiteral(" id=\"LetterTemplateTabs\"");

WriteAttribute("class", Tuple.Create(" class=\"", 3642), Tuple.Create("\"", 3674)
, Tuple.Create(Tuple.Create("", 3650), Tuple.Create<System.Object, System.Int32>("", 3650), false)
);

WriteLiteral(" role=\"tabpanel\"");

WriteLiteral(">\r\n");

WriteLiteral("                                <ul");

WriteAttribute("class", Tuple.Create(" class=\"", 3729), Tuple.Create("\"", 3763)
, Tuple.Create(Tuple.Create("", 3737), Tuple.Create<System.Object, System.Int32>("nav nav-tabs", 3737), false)
);

WriteLiteral(" role=\"tablist\"");

WriteLiteral(">\r\n                                    <li");

WriteAttribute("class", Tuple.Create(" class=\"", 3821), Tuple.Create("\"", 3864)
, Tuple.Create(Tuple.Create("", 3829), Tuple.Create<System.Object, System.Int32>("active", 3829), false)
);

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                        <a");

WriteLiteral(" href=\"#LetterTemplateTabs-1\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" role=\"tab\"");

WriteLiteral(">");

                                                                                                                           Write(BRADEREX.AccAuthorization.BL.SR.HeaderTemplateContent);

WriteLiteral("</a>\r\n                                    </li>\r\n                                    <li");

WriteAttribute("class", Tuple.Create(" class=\"", 4126), Tuple.Create("\"", 4171)
, Tuple.Create(Tuple.Create("", 4134), Tuple.Create<System.Object, System.Int32>("", 4134), false)
);

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                        <a");

WriteLiteral(" href=\"#LetterTemplateTabs-2\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" role=\"tab\"");

WriteLiteral(">");

                                                                                                                           Write(BRADEREX.AccAuthorization.BL.SR.GeneralInfoTemplateContent);

WriteLiteral("</a>\r\n                                    </li>\r\n                                    <li");

WriteAttribute("class", Tuple.Create(" class=\"", 4438), Tuple.Create("\"", 4483)
, Tuple.Create(Tuple.Create("", 4446), Tuple.Create<System.Object, System.Int32>("", 4446), false)
);

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                        <a");

WriteLiteral(" href=\"#LetterTemplateTabs-3\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" role=\"tab\"");

WriteLiteral(">");

                                                                                                                           Write(BRADEREX.AccAuthorization.BL.SR.DetailTemplateContent);

WriteLiteral("</a>\r\n                                    </li>\r\n                                    <li");

WriteAttribute("class", Tuple.Create(" class=\"", 4745), Tuple.Create("\"", 4790)
, Tuple.Create(Tuple.Create("", 4753), Tuple.Create<System.Object, System.Int32>("", 4753), false)
);

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                        <a");

WriteLiteral(" href=\"#LetterTemplateTabs-4\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" role=\"tab\"");

WriteLiteral(">");

                                                                                                                           Write(BRADEREX.AccAuthorization.BL.SR.DetailCncTemplateContent);

WriteLiteral("</a>\r\n                                    </li>\r\n                                    <li");

WriteAttribute("class", Tuple.Create(" class=\"", 5055), Tuple.Create("\"", 5100)
, Tuple.Create(Tuple.Create("", 5063), Tuple.Create<System.Object, System.Int32>("", 5063), false)
);

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                        <a");

WriteLiteral(" href=\"#LetterTemplateTabs-5\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" role=\"tab\"");

WriteLiteral(">");

                                                                                                                           Write(BRADEREX.AccAuthorization.BL.SR.FooterTemplateContent);

WriteLiteral("</a>\r\n                                    </li>\r\n                                    <li");

WriteAttribute("class", Tuple.Create(" class=\"", 5362), Tuple.Create("\"", 5407)
, Tuple.Create(Tuple.Create("", 5370), Tuple.Create<System.Object, System.Int32>("", 5370), false)
);

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                        <a");

WriteLiteral(" href=\"#LetterTemplateTabs-6\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" role=\"tab\"");

WriteLiteral(">");

                                                                                                                           Write(BRADEREX.AccAuthorization.BL.SR.PageHeaderTemplateContent);

WriteLiteral("</a>\r\n                                    </li>\r\n                                    <li");

WriteAttribute("class", Tuple.Create(" class=\"", 5673), Tuple.Create("\"", 5718)
, Tuple.Create(Tuple.Create("", 5681), Tuple.Create<System.Object, System.Int32>("", 5681), false)
);

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                        <a");

WriteLiteral(" href=\"#LetterTemplateTabs-7\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" role=\"tab\"");

WriteLiteral(">");

                                                                                                                           Write(BRADEREX.AccAuthorization.BL.SR.PageFooterTemplateContent);

WriteLiteral("</a>\r\n                                    </li>\r\n                                </ul>\r\n");

WriteLiteral("                                <div");

WriteAttribute("class", Tuple.Create(" class=\"", 6020), Tuple.Create("\"", 6055)
, Tuple.Create(Tuple.Create("", 6028), Tuple.Create<System.Object, System.Int32>("tab-content", 6028), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                                    <div");

WriteLiteral(" id=\"LetterTemplateTabs-1\"");

WriteAttribute("class", Tuple.Create(" class=\"", 6125), Tuple.Create("\"", 6169)
, Tuple.Create(Tuple.Create("", 6133), Tuple.Create<System.Object, System.Int32>("tab-pane fade", 6133), false)
, Tuple.Create(Tuple.Create(" ", 6158), Tuple.Create<System.Object, System.Int32>("in", 6159), true)
, Tuple.Create(Tuple.Create(" ", 6161), Tuple.Create<System.Object, System.Int32>("active", 6162), true)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"editor-card-field form-group\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

     Write(Html.TextAreaFor(ent => ent.Entity.HeaderTemplateContent, new Dictionary<string, object>
                                                { { "data-lookup-name", "header-field" }, { "id", headerEditorId }, { "class", "kendoEditorSection" } }));


WriteLiteral("\r\n                                        </div>\r\n                                    </di" +
"v>\r\n                                    <div");

WriteLiteral(" id=\"LetterTemplateTabs-2\"");

WriteAttribute("class", Tuple.Create(" class=\"", 6699), Tuple.Create("\"", 6745)
, Tuple.Create(Tuple.Create("", 6707), Tuple.Create<System.Object, System.Int32>("tab-pane fade", 6707), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"editor-card-field form-group\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

     Write(Html.TextAreaFor(ent => ent.Entity.GeneralInfoTemplateContent, new Dictionary<string, object>
                                                { { "data-lookup-name", "general-field" }, { "id", generalSectionEditorId }, { "class", "kendoEditorSection" } }));


WriteLiteral("\r\n                                        </div>\r\n                                    </di" +
"v>\r\n\r\n                                    <div");

WriteLiteral(" id=\"LetterTemplateTabs-3\"");

WriteAttribute("class", Tuple.Create(" class=\"", 7291), Tuple.Create("\"", 7337)
, Tuple.Create(Tuple.Create("", 7299), Tuple.Create<System.Object, System.Int32>("tab-pane fade", 7299), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"details\"");

WriteLiteral(" data-model-name-prefix=\"");

       Write(dtTmplName);

WriteLiteral("\"");

WriteLiteral(">\r\n");

          
                            if (Model.Entity.DtTmpl != null)
                            {
                                Html.RenderPartial("LetterTemplateDetail", Model.Entity.DtTmpl,
                                    new ViewDataDictionary { { "FieldPrefix", "Entity.DtTmpl." } });
                            }
                        
WriteLiteral("\r\n                                        </div>\r\n\r\n");

          
                        if (!viewMode)
                        {
                        
WriteLiteral("                                            <a");

WriteLiteral(" title=\"Add Layer\"");

WriteLiteral(" class=\"btnAddLayer btn btn-default\"");

WriteLiteral(">");

                                                                                                                                       Write(BRADEREX.AccAuthorization.Web.SR.AddGrouping);

WriteLiteral("</a>\r\n");

WriteLiteral("                                            <a");

WriteLiteral(" title=\"Remove Layer\"");

WriteLiteral(" class=\"btnRemoveLayer btn btn-danger\"");

WriteLiteral(">");

                                                                                                                                                      Write(BRADEREX.AccAuthorization.Web.SR.RemoveGrouping);

WriteLiteral("</a>\r\n");

          
                        }
                    
WriteLiteral("                                    </div>\r\n                                    <div");

WriteLiteral(" id=\"LetterTemplateTabs-4\"");

WriteAttribute("class", Tuple.Create(" class=\"", 8516), Tuple.Create("\"", 8562)
, Tuple.Create(Tuple.Create("", 8524), Tuple.Create<System.Object, System.Int32>("tab-pane fade", 8524), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"details\"");

WriteLiteral(" data-model-name-prefix=\"");

       Write(dtCncName);

WriteLiteral("\"");

WriteLiteral(">\r\n");

          
                            if (Model.Entity.DtCnc != null)
                            {
                                Html.RenderPartial("LetterTemplateDetail", Model.Entity.DtCnc,
                                    new ViewDataDictionary { { "FieldPrefix", "Entity.DtCnc." } });
                            }
                        
WriteLiteral("\r\n                                        </div>\r\n\r\n");

          
                        if (!viewMode)
                        {
                        
WriteLiteral("                                            <a");

WriteLiteral(" title=\"Add Layer\"");

WriteLiteral(" class=\"btnAddLayer btn btn-default\"");

WriteLiteral(">");

                                                                                                                                       Write(BRADEREX.AccAuthorization.Web.SR.AddGrouping);

WriteLiteral("</a>\r\n");

WriteLiteral("                                            <a");

WriteLiteral(" title=\"Remove Layer\"");

WriteLiteral(" class=\"btnRemoveLayer btn btn-danger\"");

WriteLiteral(">");

                                                                                                                                                      Write(BRADEREX.AccAuthorization.Web.SR.RemoveGrouping);

WriteLiteral("</a>\r\n");

          
                        }
                    
WriteLiteral("                                    </div>\r\n\r\n                                    <div");

WriteLiteral(" id=\"LetterTemplateTabs-5\"");

WriteAttribute("class", Tuple.Create(" class=\"", 9743), Tuple.Create("\"", 9789)
, Tuple.Create(Tuple.Create("", 9751), Tuple.Create<System.Object, System.Int32>("tab-pane fade", 9751), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"editor-card-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

     Write(Html.TextAreaFor(ent => ent.Entity.FooterTemplateContent, new Dictionary<string, object>
                                                { { "data-lookup-name", "footer-field" }, { "id", footerEditorId }, { "class", "kendoEditorSection" } }));


WriteLiteral("\r\n                                        </div>\r\n                                    </di" +
"v>\r\n                                    <div");

WriteLiteral(" id=\"LetterTemplateTabs-6\"");

WriteAttribute("class", Tuple.Create(" class=\"", 10308), Tuple.Create("\"", 10354)
, Tuple.Create(Tuple.Create("", 10316), Tuple.Create<System.Object, System.Int32>("tab-pane fade", 10316), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"editor-card-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

     Write(Html.TextAreaFor(ent => ent.Entity.PageHeaderTemplateContent, new Dictionary<string, object>
                                                { { "data-lookup-name", "page-header-field" }, { "id", pageHeaderEditorId }, { "class", "kendoEditorSection" } }));


WriteLiteral("\r\n                                        </div>\r\n                                    </di" +
"v>\r\n                                    <div");

WriteLiteral(" id=\"LetterTemplateTabs-7\"");

WriteAttribute("class", Tuple.Create(" class=\"", 10886), Tuple.Create("\"", 10932)
, Tuple.Create(Tuple.Create("", 10894), Tuple.Create<System.Object, System.Int32>("tab-pane fade", 10894), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"editor-card-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

     Write(Html.TextAreaFor(ent => ent.Entity.PageFooterTemplateContent, new Dictionary<string, object>
                                                { { "data-lookup-name", "page-footer-field" }, { "id", pageFooterEditorId }, { "class", "kendoEditorSection" } }));


WriteLiteral("\r\n                                        </div>\r\n                                    </di" +
"v>\r\n                                </div>\r\n                            </div>\r\n            " +
"                <script");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteAttribute("id", Tuple.Create(" id=\"", 11538), Tuple.Create("\"", 11572)
, Tuple.Create(Tuple.Create("", 11543), Tuple.Create<System.Object, System.Int32>(pageHeaderEditorId, 11543), false)
, Tuple.Create(Tuple.Create("", 11562), Tuple.Create<System.Object, System.Int32>("-setHeight", 11562), true)
);

WriteLiteral(">\r\n                                <label");

WriteAttribute("for", Tuple.Create(" for=\"", 11589), Tuple.Create("\"", 11632)
, Tuple.Create(Tuple.Create("", 11594), Tuple.Create<System.Object, System.Int32>(pageHeaderEditorId, 11594), false)
, Tuple.Create(Tuple.Create("", 11613), Tuple.Create<System.Object, System.Int32>("-height", 11613), true)
);

WriteLiteral(" style=\"color: black; display: inline;\">");

                                                                                                              Write(Html.Raw(BRADEREX.AccAuthorization.Web.SR.HeaderHeightLabel));

WriteLiteral("</label>\r\n                                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 11688), Tuple.Create("\"", 11728)
, Tuple.Create(Tuple.Create("", 11693), Tuple.Create<System.Object, System.Int32>(pageHeaderEditorId, 11693), false)
, Tuple.Create(Tuple.Create("", 11712), Tuple.Create<System.Object, System.Int32>("-height", 11712), true)
);

WriteLiteral(" type=\"number\"");

WriteLiteral(" name=\"height\"");

WriteLiteral(" style=\"color: black\"");

WriteLiteral(">\r\n                            </script>\r\n                            <script");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteAttribute("id", Tuple.Create(" id=\"", 11978), Tuple.Create("\"", 12012)
, Tuple.Create(Tuple.Create("", 11983), Tuple.Create<System.Object, System.Int32>(pageFooterEditorId, 11983), false)
, Tuple.Create(Tuple.Create("", 12002), Tuple.Create<System.Object, System.Int32>("-setHeight", 12002), true)
);

WriteLiteral(">\r\n                                <label");

WriteAttribute("for", Tuple.Create(" for=\"", 12029), Tuple.Create("\"", 12072)
, Tuple.Create(Tuple.Create("", 12034), Tuple.Create<System.Object, System.Int32>(pageFooterEditorId, 12034), false)
, Tuple.Create(Tuple.Create("", 12053), Tuple.Create<System.Object, System.Int32>("-height", 12053), true)
);

WriteLiteral(" style=\"color: black; display: inline;\">");

                                                                                                              Write(Html.Raw(BRADEREX.AccAuthorization.Web.SR.FooterHeightLabel));

WriteLiteral("</label>\r\n                                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 12128), Tuple.Create("\"", 12168)
, Tuple.Create(Tuple.Create("", 12133), Tuple.Create<System.Object, System.Int32>(pageFooterEditorId, 12133), false)
, Tuple.Create(Tuple.Create("", 12152), Tuple.Create<System.Object, System.Int32>("-height", 12152), true)
);

WriteLiteral(" type=\"number\"");

WriteLiteral(" name=\"height\"");

WriteLiteral(" style=\"color: black\"");

WriteLiteral(">\r\n                            </script>\r\n                            <script");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteAttribute("id", Tuple.Create(" id=\"", 12418), Tuple.Create("\"", 12455)
, Tuple.Create(Tuple.Create("", 12423), Tuple.Create<System.Object, System.Int32>(pageHeaderEditorId, 12423), false)
, Tuple.Create(Tuple.Create("", 12442), Tuple.Create<System.Object, System.Int32>("-setStartPage", 12442), true)
);

WriteLiteral(">\r\n                                <label");

WriteAttribute("for", Tuple.Create(" for=\"", 12473), Tuple.Create("\"", 12521)
, Tuple.Create(Tuple.Create("", 12478), Tuple.Create<System.Object, System.Int32>(pageHeaderEditorId, 12478), false)
, Tuple.Create(Tuple.Create("", 12497), Tuple.Create<System.Object, System.Int32>("-startPage", 12497), true)
);

WriteLiteral(" style=\"color: black; display: inline;\">");

                                                                                                               Write(Html.Raw(BRADEREX.AccAuthorization.Web.SR.HeaderStartPageLabel));

WriteLiteral("</label>\r\n                                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 12579), Tuple.Create("\"", 12620)
, Tuple.Create(Tuple.Create("", 12584), Tuple.Create<System.Object, System.Int32>(pageHeaderEditorId, 12584), false)
, Tuple.Create(Tuple.Create("", 12603), Tuple.Create<System.Object, System.Int32>("-startPage", 12603), true)
);

WriteLiteral(" type=\"number\"");

WriteLiteral(" name=\"height\"");

WriteLiteral(" style=\"color: black\"");

WriteAttribute("value", Tuple.Create(" value=\"", 12661), Tuple.Create("\"", 12695)
, Tuple.Create(Tuple.Create("", 12669), Tuple.Create<System.Object, System.Int32>(startPagePageHeaderTemplate, 12669), false)
);

WriteLiteral(">\r\n                            </script>\r\n                            <script");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteAttribute("id", Tuple.Create(" id=\"", 12899), Tuple.Create("\"", 12936)
, Tuple.Create(Tuple.Create("", 12904), Tuple.Create<System.Object, System.Int32>(pageFooterEditorId, 12904), false)
, Tuple.Create(Tuple.Create("", 12923), Tuple.Create<System.Object, System.Int32>("-setStartPage", 12923), true)
);

WriteLiteral(">\r\n                                <label");

WriteAttribute("for", Tuple.Create(" for=\"", 12954), Tuple.Create("\"", 13002)
, Tuple.Create(Tuple.Create("", 12959), Tuple.Create<System.Object, System.Int32>(pageFooterEditorId, 12959), false)
, Tuple.Create(Tuple.Create("", 12978), Tuple.Create<System.Object, System.Int32>("-startPage", 12978), true)
);

WriteLiteral(" style=\"color: black; display: inline;\">");

                                                                                                               Write(Html.Raw(BRADEREX.AccAuthorization.Web.SR.FooterStartPageLabel));

WriteLiteral("</label>\r\n                                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 13060), Tuple.Create("\"", 13101)
, Tuple.Create(Tuple.Create("", 13065), Tuple.Create<System.Object, System.Int32>(pageFooterEditorId, 13065), false)
, Tuple.Create(Tuple.Create("", 13084), Tuple.Create<System.Object, System.Int32>("-startPage", 13084), true)
);

WriteLiteral(" type=\"number\"");

WriteLiteral(" name=\"height\"");

WriteLiteral(" style=\"color: black\"");

WriteAttribute("value", Tuple.Create(" value=\"", 13142), Tuple.Create("\"", 13176)
, Tuple.Create(Tuple.Create("", 13150), Tuple.Create<System.Object, System.Int32>(startPagePageFooterTemplate, 13150), false)
);

WriteLiteral(">\r\n                            </script>\r\n\r\n                            <div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

           
                            Write(Html.Hidden("RedirectUrl", (string)ViewData["RedirectUrl"]));

WriteLiteral(";\r\n");

WriteLiteral("                                ");

          
                            Write(Html.HiddenFor(ent => ent.Entity.PageHeaderStartPage, new { id = (pageHeaderEditorId + "-startOnPage") }));

WriteLiteral(";\r\n");

WriteLiteral("                                ");

          
                            Write(Html.Hidden("Entity.PageFooterStartPage", @startPagePageFooterTemplate, new { id = (pageFooterEditorId + "-startOnPage") }));

WriteLiteral(";\r\n                            </div>\r\n                        </div>\r\n\r\n         " +
"               <input");

WriteLiteral(" id=\"previewletter\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("value", Tuple.Create(" value=\"", 13883), Tuple.Create("\"", 13933)
, Tuple.Create(Tuple.Create("", 13891), Tuple.Create<System.Object, System.Int32>(BRADEREX.AccAuthorization.Web.SR.PreviewLetter, 13891), false)
);

WriteLiteral(" class=\"btn btn-info\"");

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n");

                
                  if (showSec)
                  {
                    
                 Write(userCmds);

                  }
                
WriteLiteral("            </div>\r\n");

        }
    
WriteLiteral("    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"hidden desing-lookup\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("        ");

   Write(Html.Partial("LetterTemplateGroupDesigner", new ViewDataDictionary {
                            {"sectionType" , Model.Entity.GetHeaderTemplateType()},
                            {"fieldClass" , "header-field"},
                            {"editorId" , headerEditorId}
    }));

WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

   Write(Html.Partial("LetterTemplateGroupDesigner", new ViewDataDictionary {
                            {"sectionType" , Model.Entity.GetGeneralInfoTemplateType()},
                            {"fieldClass" , "general-field"},
                            {"editorId" , generalSectionEditorId}
    }));

WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("        ");

   Write(Html.Partial("LetterTemplateGroupDesigner", new ViewDataDictionary {
                            {"sectionType" , Model.Entity.GetDetailTemplateType()},
                            {"fieldClass" , "detail-field"},
                            {"editorId" , detailsSectionEditorId}
    }));

WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("        ");

   Write(Html.Partial("LetterTemplateGroupDesigner", new ViewDataDictionary {
                            {"sectionType" , Model.Entity.GetFooterTemplateType()},
                            {"fieldClass" , "footer-field"},
                            {"editorId" , footerEditorId}
    }));

WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

   Write(Html.Partial("LetterTemplateGroupDesigner", new ViewDataDictionary {
                            {"sectionType" , Model.Entity.GetHeaderTemplateType()},
                            {"fieldClass" , "page-header-field"},
                            {"editorId" , pageHeaderEditorId}
    }));

WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("        ");

   Write(Html.Partial("LetterTemplateGroupDesigner", new ViewDataDictionary {
                            {"sectionType" , Model.Entity.GetFooterTemplateType()},
                            {"fieldClass" , "page-footer-field"},
                            {"editorId" , pageFooterEditorId}
    }));

WriteLiteral("\r\n\r\n\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" id=\"EntityPicker_wrapper_letter\"");

WriteLiteral(" class=\"t-single-lookup-field t-lookup-field\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"t-picker-wrap hidden\"");

WriteLiteral(">\r\n            <tr>\r\n                <td>\r\n                    <label>");

                     Write(BRADEREX.AccAuthorization.Web.SR.LetterToPreview);

WriteLiteral(" </label>\r\n\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"lookup-input-wrapper previewletter-lookup\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" id=\"letter_SelectedCode\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" class=\"text-box t-single-lookup-input-code\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" name=\"letter_SelectedCode\"");

WriteLiteral("/>\r\n                    <input");

WriteLiteral(" id=\"letterId\"");

WriteLiteral(" class=\"t-input t-single-lookup-input-id\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" name=\"letter\"");

WriteLiteral("/>\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"lookup-button-wrapper\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"t-lookup-align-left\"");

WriteLiteral(">\r\n                        <a");

WriteLiteral(" class=\"next-btn t-lookup-single-button\"");

WriteLiteral("\r\n                        data-lookup-action=\'/");

                                         Write(ViewBag.LettersControllerAreaName);

WriteLiteral("/");

                                                                           Write(ViewBag.LettersControllerName);

WriteLiteral("/");

WriteLiteral("LoadSingleLookup");

WriteLiteral("\'");

WriteLiteral("\r\n                        data-config-action=\'/");

                                        Write(ViewBag.LettersControllerAreaName);

WriteLiteral("/");

                                                                          Write(ViewBag.LettersControllerName);

WriteLiteral("/");

WriteLiteral("ConfigurationLookup");

WriteLiteral("\'>\r\n                            <span");

WriteLiteral(" class=\"t-icon-lookup-single\"");

WriteAttribute("title", Tuple.Create(" title=\"", 17629), Tuple.Create("\"", 17676)
, Tuple.Create(Tuple.Create("", 17637), Tuple.Create<System.Object, System.Int32>(ALRIMEX.Web.Main.SR.SelectValues("letters"), 17637), false)
);

WriteLiteral(">");

                                                                  Write(MiroLin.Web.SR.Select);

WriteLiteral("</span>\r\n                        </a>\r\n                    </div>\r\n                </t" +
"d>\r\n            </tr>\r\n        </table>\r\n        <div");

WriteLiteral(" class=\"lookupboxes\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"modal fade\"");

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(" role=\"dialog\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"modal-dialog\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"modal-content\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"modal-header\"");

WriteLiteral(">\r\n                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span></button>\r\n                            <h4");

WriteLiteral(" class=\"modal-title\"");

WriteLiteral(">Lookup</h4>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"modal-body\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"lookup-content configcontent clearfix\"");

WriteLiteral("></div>\r\n                            <div");

WriteLiteral(" class=\"lookup-content lookupcontent clearfix\"");

WriteLiteral("></div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"modal-footer\"");

WriteLiteral(">\r\n                            <a");

WriteLiteral(" class=\"btn btn-secondary\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(">");

                                                           Write(ALRIMEX.Web.Main.SR.Cancel);

WriteLiteral("</a>\r\n                        </div>\r\n                    </div>\r\n              " +
"  </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" id=\"previewletterarea\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"previewletterarea\"");

WriteLiteral(">\r\n            <!-- /.modal -->\r\n            <div");

WriteLiteral(" class=\"modal fade\"");

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(" role=\"dialog\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"modal-dialog\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"modal-content\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"modal-header\"");

WriteLiteral(">\r\n                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span></button>\r\n                            <h4");

WriteLiteral(" class=\"modal-title\"");

WriteLiteral(">");

                                                 Write(BRADEREX.AccAuthorization.Web.SR.PreviewLetter);

WriteLiteral("</h4>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"modal-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

       Write(Html.TextArea("LetterPreviewContent",
                                                           new { id = previewEditorId, @class = "kendoEditorSection previewLetterEditor" }));

WriteLiteral("\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"modal-footer\"");

WriteLiteral(">\r\n                            <button");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(">");

                                                                     Write(ALRIMEX.Web.Main.SR.Cancel);

WriteLiteral("</button>\r\n                        </div>\r\n                    </div><!-- /.modal-conte" +
"nt -->\r\n                </div><!-- /.modal-dialog -->\r\n            </div>\r\n        </div>\r\n    " +
"</div>\r\n\r\n    <div");

WriteLiteral(" class=\"groupfieldsbox\"");

WriteLiteral(">\r\n        <!-- /.modal -->\r\n        <div");

WriteLiteral(" class=\"modal fade\"");

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(" role=\"dialog\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"modal-dialog\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"modal-content\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"modal-header\"");

WriteLiteral(">\r\n                        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span></button>\r\n                        <h4");

WriteLiteral(" class=\"modal-title\"");

WriteLiteral(">Group fields editor</h4>\r\n                    </div>\r\n                    <div" +
"");

WriteLiteral(" class=\"modal-body\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" id=\"groupFieldsEditor\"");

WriteLiteral(" class=\"fields-editor-field\"");

WriteLiteral(">\r\n                        </div>\r\n                    </div>\r\n                    <" +
"div");

WriteLiteral(" class=\"modal-footer\"");

WriteLiteral(">\r\n                        <button");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(">");

                                                                  Write(ALRIMEX.Web.Main.SR.Cancel);

WriteLiteral("</button>\r\n                        <button");

WriteLiteral(" class=\"btn btn-primary accept-group\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(">");

                                                                                             Write(ALRIMEX.Web.Main.SR.Accept);

WriteLiteral("</button>\r\n                    </div>\r\n                </div><!-- /.modal-content -->" +
"\r\n            </div><!-- /.modal-dialog -->\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

  
    DefineSection("Scripts", () =>
    {

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var tlbPosition = \'external\';\r\n        var letterDetailsUrl = \'");

      Write(Url.Action("GetDetailSection", new RouteValueDictionary {
            {"Area", "BRADEREX"}, {"Controller", "LetterUserTemplate"}}));

WriteLiteral("\';\r\n        var childPrefix = \"");

      Write("Detail");

WriteLiteral("\";\r\n        var previewLetterLink = \'/");

            Write(ViewContext.RouteData.DataTokens["area"]);

WriteLiteral("/");

                                          Write(ViewContext.RouteData.Values["controller"]);

WriteLiteral("/GetLetterPreview\';\r\nvar kendoEditorStyles = [\'");

                              Write(script.GetCssURL("letterFonts"));

WriteLiteral("\'];\r\n    </script>\r\n");

  



        script.Std("card");
        script.Std("letterUserTemplate");
        script.Std("lookupsingle");

        script.AddOnDocumentReadyScript(@"
            window.locale[""kendoEditor""] = {
                    ""modifyGroup"": """ + ALRIMEX.Web.Main.SR.ModifyGroup + @""",
                        ""empty"": """ + ALRIMEX.Web.Main.SR.Empty + @""",
                        ""bold"": """ + MiroLin.Tech.BL.SR.Bold + @""",
                        ""italic"": """ + MiroLin.Tech.BL.SR.Italic + @""",
                        ""underline"": """ + MiroLin.Tech.BL.SR.Underline + @""",
                        ""strikethrough"": """ + ALRIMEX.Web.Main.SR.Strikethrough + @""",
                        ""superscript"": """ + ALRIMEX.Web.Main.SR.Superscript + @""",
                        ""subscript"": """ + ALRIMEX.Web.Main.SR.Subscript + @""",
                        ""justifyCenter"": """ + ALRIMEX.Web.Main.SR.JustifyCenter + @""",
                        ""justifyLeft"": """ + ALRIMEX.Web.Main.SR.JustifyLeft + @""",
                        ""justifyRight"": """ + ALRIMEX.Web.Main.SR.JustifyRight + @""",
                        ""justifyFull"": """ + ALRIMEX.Web.Main.SR.JustifyFull + @""",
                        ""insertUnorderedList"": """ + ALRIMEX.Web.Main.SR.InsertUnorderedList + @""",
                        ""insertOrderedList"": """ + ALRIMEX.Web.Main.SR.InsertOrderedList + @""",
                        ""indent"": """ + ALRIMEX.Web.Main.SR.Indent + @""",
                        ""outdent"": """ + ALRIMEX.Web.Main.SR.Outdent + @""",
                        ""createLink"": """ + ALRIMEX.Web.Main.SR.CreateLink + @""",
                        ""unlink"": """ + ALRIMEX.Web.Main.SR.Unlink + @""",
                        ""insertImage"": """ + ALRIMEX.Web.Main.SR.InsertImage + @""",
                        ""insertHtml"": """ + ALRIMEX.Web.Main.SR.InsertHtml + @""",
                        ""fontName"": """ + ALRIMEX.Web.Main.SR.FontName + @""",
                        ""fontNameInherit"": """ + ALRIMEX.Web.Main.SR.FontNameInherit + @""",
                        ""fontSize"": """ + ALRIMEX.Web.Main.SR.FontSize + @""",
                        ""fontSizeInherit"": """ + ALRIMEX.Web.Main.SR.FontSizeInherit + @""",
                        ""formatBlock"": """ + ALRIMEX.Web.Main.SR.FormatBlock + @""",
                        ""style"": """ + ALRIMEX.Web.Main.SR.Style + @""",
                        ""emptyFolder"": """ + ALRIMEX.Web.Main.SR.EmptyFolder + @""",
                        ""uploadFile"": """ + ALRIMEX.Web.Main.SR.UploadFile + @""",
                        ""orderBy"": """ + ALRIMEX.Web.Main.SR.OrderBy + @""",
                        ""orderBySize"": """ + ALRIMEX.Web.Main.SR.OrderBySize + @""",
                        ""orderByName"": """ + ALRIMEX.Web.Main.SR.OrderByName + @""",
                        ""invalidFileType"": """ + ALRIMEX.Web.Main.SR.InvalidFileType + @""",
                        ""deleteFile"": """ + ALRIMEX.Web.Main.SR.DeleteFile + @""",
                        ""overwriteFile"": """ + ALRIMEX.Web.Main.SR.OverwriteFile + @""",
                        ""directoryNotFound"": """ + ALRIMEX.Web.Main.SR.DirectoryNotFound + @""",
                        ""imageWebAddress"": """ + ALRIMEX.Web.Main.SR.ImageWebAddress + @""",
                        ""imageAltText"": """ + ALRIMEX.Web.Main.SR.ImageAltText + @""",
                        ""linkWebAddress"": """ + ALRIMEX.Web.Main.SR.LinkWebAddress + @""",
                        ""linkText"": """ + ALRIMEX.Web.Main.SR.LinkText + @""",
                        ""linkToolTip"": """ + ALRIMEX.Web.Main.SR.LinkToolTip + @""",
                        ""linkOpenInNewWindow"": """ + ALRIMEX.Web.Main.SR.LinkOpenInNewWindow + @""",
                        ""dialogInsert"": """ + ALRIMEX.Web.Main.SR.DialogInsert + @""",
                        ""dialogButtonSeparator"": """ + ALRIMEX.Web.Main.SR.DialogButtonSeparator + @""",
                        ""dialogCancel"": """ + ALRIMEX.Web.Main.SR.Cancel + @"""
            };
            window.locale.groupByIsRequired = """ + ALRIMEX.Web.Main.SR.GroupByIsRequired + @""";
            var kendoEditors = [""" + headerEditorId + @""", """ + generalSectionEditorId + @""", """ + detailsSectionEditorId + @""", """ + footerEditorId + @""",
                    """ + pageHeaderEditorId + @""", """ + pageFooterEditorId + @""", """ + previewEditorId + @"""];
            $(kendoEditors).each(
                function() {
            var setHeightTemplateId = null;
            if (this == '" + pageHeaderEditorId + @"' || this == '" + pageFooterEditorId + @"') {
                setHeightTemplateId = this;
                    }
                    initKendoEditor('#' + this, false, " + (viewMode ? "true" : "false") + @", setHeightTemplateId);
                    if(setHeightTemplateId) {
                        var initialHeight = 100;
                        var tableEl = $($('#' + this).data('kendoEditor').body).find('table');
                        var htmlHeight = tableEl.attr('height');
                        if (!htmlHeight) {
                            htmlHeight = 100;
                        }
                        $('#' + this + '-height').kendoNumericTextBox({
                            min: 20, max: 400, step: 20, decimals: 0, format:'n0', value: htmlHeight,
                            change: function (e) {
                                var htmlHeight = this.value();
                                var editorData = this.element.closest('table').find('textarea').data('kendoEditor');
                                var tableEl = $(editorData.body).find('table');
                                tableEl.attr('height', htmlHeight);
                            }
                        });
                        var startPage = 1; // default start page
                        if(this == '" + pageHeaderEditorId + @"') {
                            startPage = " + startPagePageHeaderTemplate.ToString() + @" || startPage;
                        }
                        if(this == '" + pageFooterEditorId + @"') {
                            startPage = " + startPagePageFooterTemplate.ToString() + @" || startPage;
                        }
                        var hiddenInputSelector = '#' + this + '-startOnPage';
                        $('#' + this + '-startPage').kendoNumericTextBox({
                            min: 1, decimals: 0, format:'n0', value: startPage,
                            change: function (e) {
                                $(hiddenInputSelector).val(this.value());
                            }
                        });
                    }
                });
            window.braderex.moduleData[""braderex.card""].instance.addFormSubmit();
            initTemplateForm(" + (viewMode ? "true" : "false") + @");
            window.braderex.moduleData[""braderex.card""].instance.initOnReload();
        ");
        ViewHelper.ServerErrorMessagesManagement(Html, ViewBag.ModelState as List<object>, script);
    
WriteLiteral("\r\n\r\n");

    });

}
    }
}
#pragma warning restore 1591
