#pragma warning disable 1591

namespace ASP
{
    #line 2 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
    using System;
    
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
    
    #line 1 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using Kendo.Mvc;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
    using MiroLin.Tools;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
    using MiroLin.Web.ViewModelConfiguration;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    
    #line default
    #line hidden
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/ListBox.cshtml")]
    public class _Views_Shared_EditorTemplates_ListBox_cshtml_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_Shared_EditorTemplates_ListBox_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 7 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
  
    ModelMetadata metadata = ViewData.ModelMetadata;
    string template = metadata.TemplateHint;
    var model = Html.ViewData.Model;
    Type modelType = ViewData.ModelMetadata.ModelType;
    string value;
    if (metadata.AdditionalValues.ContainsKey(template))
    {
        ISelectListEntity entity = metadata.AdditionalValues[template] as ISelectListEntity;
        if (entity != null)
        {
            IList<SelectListItem> items = entity.SelectList;
            var list = items.ToList();
            list.ForEach(item => item.Selected = false);

            // define the name of the property used in lists to get id
            string idPropertyName = modelType.GetListIdPropertyName();

            // get the value of this property
            value = (idPropertyName != null && model != null) ? modelType.GetPropertyOrRaise(idPropertyName).GetValue(model, null)?.ToString() : null;

            var matchingItem = list.SingleOrDefault(item => string.Compare(item.Value, value, StringComparison.OrdinalIgnoreCase) == 0);
            if (matchingItem != null)
            {
                matchingItem.Selected = true;
            }
            else
            {
                matchingItem = list.SingleOrDefault(item => string.Compare(item.Value, null, StringComparison.OrdinalIgnoreCase) == 0);
                if (matchingItem != null)
                {
                    matchingItem.Selected = true;
                }
            }

            

            #line default
            #line hidden
            
            #line 41 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
      // Posted as <property>.<id property>, as the DropDownList editor posts its reference (an empty name: no view data value
      // is looked up, which a list box would need to be a list).
      var fieldPrefix = ViewData.TemplateInfo.HtmlFieldPrefix;
      ViewData.TemplateInfo.HtmlFieldPrefix = ViewData.TemplateInfo.GetFullHtmlFieldName(idPropertyName);
      Write(Html.ListBox(string.Empty, items, new { style = "border: thin solid;" }));
      ViewData.TemplateInfo.HtmlFieldPrefix = fieldPrefix;

            
            #line default
            #line hidden
            
            #line 41 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
                                                                                             
        }
    }
    else
    {

        
        #line default
        #line hidden
        
        #line 46 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
   Write(Html.ListBox(
                              "ListBox",
                              new List<SelectListItem>
                                       { new SelectListItem { Text = string.Empty, Value = string.Empty } }));

        
        #line default
        #line hidden
        
        #line 49 "..\..\Views\Shared\EditorTemplates\ListBox.cshtml"
                                                                                                           
    }

        }
    }
}

#pragma warning restore 1591
