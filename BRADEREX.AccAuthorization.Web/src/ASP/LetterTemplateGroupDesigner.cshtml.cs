#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 3 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
    using System.Collections;
    
    #line default
    #line hidden
    using System.Net.Http;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using System.Web.UI.WebControls;
    using System.Web.Script.Serialization;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using BRADEREX.AccAuthorization.BL;
    using BRADEREX.AccAuthorization.BL.Delegation;
    using BRADEREX.AccAuthorization.BL.Letters;
    using Kendo.Mvc.Extensions;
    
    #line 28 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
    using BRADEREX.AccAuthorization.BL.Delegation;
    
    #line default
    #line hidden
    
    #line 29 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
    using BRADEREX.AccAuthorization.BL.Letters;
    
    #line default
    #line hidden
    using System.Reflection;
    using System.Collections.Generic;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/LetterUserTemplate/LetterTemplateGroupDesigner.cshtml")]
    
    public class _Views_BRADEREX_LetterUserTemplate_LetterTemplateGroupDesigner_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_BRADEREX_LetterUserTemplate_LetterTemplateGroupDesigner_cshtml()
        {
        }
        
        #line default
        #line hidden
        
        
        public override void Execute()
        {
    WriteLiteral("\r\n\r\n");

    
    #line 8 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
  
    Type currentType = (Type)ViewData["sectionType"];
    var editorId = ViewData["editorId"].ToString();
    var fieldClass = ViewData["fieldClass"].ToString();
    foreach (var itemInfo in currentType.GetProperties())
    {
        Type propertyType = itemInfo.PropertyType;
        Type[] arguments = propertyType.GetGenericArguments();
        if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(IEnumerable<>) && arguments[0] == typeof(AccAuth))
        {

            continue;
        }
        if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() ==
            typeof(LetterItemCollection<>) && !arguments[0].IsPrimitive && arguments[0] != typeof(string)
            && arguments[0].GetProperties().Any())
        {
            
    
    #line default
    #line hidden
    WriteLiteral("            <label");

WriteAttribute("class", Tuple.Create(" class=\"", 887), Tuple.Create("\"", 908)
, Tuple.Create(Tuple.Create("", 895), Tuple.Create<System.Object, System.Int32>(fieldClass
, 895), false)
);

WriteLiteral(" data-property-name=\"");

    
    #line 13 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                 Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(" data-is-group = \"data-is-group\">[[");

    
    #line 13 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                                            Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("]]</label>\r\n");

    
    #line 14 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
            foreach (var propertyInfo in arguments[0].GetProperties())
            {
                if (propertyInfo.Name == "UDFs")
                {
                    string ex = string.Format("[[{0}.{1}(!!type_udf_code_here)]]", itemInfo.Name, propertyInfo.Name);
                    
    
    #line default
    #line hidden
    WriteLiteral("<label");

WriteLiteral(" class=\"fieldseditor-field\"");

WriteLiteral(" data-editor-id=\"");

    
    #line 19 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                Write(editorId);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(" data-group-name=\"");

    
    #line 19 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                            Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(" data-property-name=\"");

    
    #line 19 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                              Write(propertyInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(">");

    
    #line 19 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                                                    Write(ex);

    
    #line default
    #line hidden
WriteLiteral("</label>\r\n");

    
    #line 20 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                }
                else
                {
                    
    
    #line default
    #line hidden
    WriteLiteral("                    <label");

WriteLiteral(" class=\"fieldseditor-field\"");

WriteLiteral(" data-editor-id=\"");

    
    #line 23 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                Write(editorId);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(" data-group-name=\"");

    
    #line 23 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                            Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(" data-property-name=\"");

    
    #line 23 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                              Write(propertyInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(">[[");

    
    #line 23 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                                                                 Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral(".");

    
    #line 23 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                                                                                 Write(propertyInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("]]</label>\r\n");

    
    #line 24 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                }
            }
        }
        else if(LetterToBankModelByAccounts.IsUdfField(itemInfo.Name))
        {
            string udf = string.Format("[[{0}(!!type_udf_code_here)]]", itemInfo.Name);
            
    
    #line default
    #line hidden
    WriteLiteral("<label");

WriteAttribute("class", Tuple.Create(" class=\"", 1945), Tuple.Create("\"", 1966)
, Tuple.Create(Tuple.Create("", 1953), Tuple.Create<System.Object, System.Int32>(fieldClass
, 1953), false)
);

WriteLiteral(" data-property-name=\"");

    
    #line 29 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(">");

    
    #line 29 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                              Write(udf);

    
    #line default
    #line hidden
WriteLiteral("</label>\r\n");

    
    #line 30 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"                
        }
        else
        {
            
    
    #line default
    #line hidden
    WriteLiteral("            <label");

WriteAttribute("class", Tuple.Create(" class=\"", 2074), Tuple.Create("\"", 2095)
, Tuple.Create(Tuple.Create("", 2082), Tuple.Create<System.Object, System.Int32>(fieldClass
, 2082), false)
);

WriteLiteral(" data-property-name=\"");

    
    #line 32 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                        Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("\"");

WriteLiteral(">[[");

    
    #line 32 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
                                                                           Write(itemInfo.Name);

    
    #line default
    #line hidden
WriteLiteral("]]</label>\r\n");

    
    #line 33 "..\..\Views\BRADEREX\LetterUserTemplate\LetterTemplateGroupDesigner.cshtml"
        }
    }

    
    #line default
    #line hidden
WriteLiteral(" ");

    }
    }
}
#pragma warning restore 1591
