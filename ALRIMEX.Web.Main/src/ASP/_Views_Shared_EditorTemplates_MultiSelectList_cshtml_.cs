#pragma warning disable 1591

namespace ASP
{
    #line 2 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
    
    #line default
    #line hidden
    using System.Collections.Generic;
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
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using Kendo.Mvc;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
    using MiroLin.Web.ViewModelConfiguration;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/MultiSelectList.cshtml")]
    public class _Views_Shared_EditorTemplates_MultiSelectList_cshtml_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 6 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
  
    ModelMetadata metadata = ViewData.ModelMetadata;
    var model = Html.ViewData.Model;
    var modelType = ViewData.ModelMetadata.ModelType;
    string template = metadata.TemplateHint;
    if (metadata.AdditionalValues.ContainsKey(template))
    {
        ISelectListEntity entity = metadata.AdditionalValues[template] as ISelectListEntity;
        if (entity != null)
        {
            IList<SelectListItem> items = entity.SelectList;
            object currentValue = model;
            var currentValues = currentValue as System.Collections.IEnumerable;
            List<string> selectedValues = (currentValues != null && !(currentValue is string))
                ? currentValues.Cast<object>().Where(v => v != null).Select(v => MiroLin.Web.ViewModelConfiguration.Metadata.Extensions.ObjectExtensions.GetListIdPropertyName(v) is string idName ? System.Convert.ToString(v.GetType().GetProperty(idName).GetValue(v, null)) : v.ToString()).ToList()
                : (currentValue != null ? new List<string> { currentValue.ToString() } : new List<string>());
            items.ToList().ForEach(item => item.Selected = selectedValues.Contains(item.Value));
            string name = string.Empty;

            

            #line default
            #line hidden
            
            #line 19 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
      Write(Html.ListBox(name, items, new { @class = "list-box tri-state editor-field" }));

            
            #line default
            #line hidden
            
            #line 19 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
                                                                                             
        }
    }
    else
    {

        
        #line default
        #line hidden
        
        #line 24 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
   Write(Html.ListBox(
                              "MultiSelectListBox",
                              new List<SelectListItem>
                                              { new SelectListItem { Text = string.Empty, Value = string.Empty } }));

        
        #line default
        #line hidden
        
        #line 27 "..\..\Views\Shared\EditorTemplates\MultiSelectList.cshtml"
                                                                                                                  
    }

        }
    }
}

#pragma warning restore 1591
