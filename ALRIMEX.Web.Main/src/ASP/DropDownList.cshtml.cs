namespace ASP {
    using MiroLin.Tools;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.Extenders;
    using MiroLin.Web;
    using MiroLin.BL.EntityConfiguration.Attributes;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Microsoft.Extensions.Options;
    using Castle.Core;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using Newtonsoft.Json;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DropDownList.cshtml")]
    public class _Views_Shared_EditorTemplates_DropDownList_cshtml_ : System.Web.Mvc.WebViewPage<object> {
        public _Views_Shared_EditorTemplates_DropDownList_cshtml_() {
        }
        public override void Execute() {
WriteLiteral("\r\n");


  
    ModelMetadata meta = Html.ViewData.ModelMetadata;
    var parent = Html.ViewData.Model;
    Type type = Html.ViewData.ModelMetadata.ModelType;
    string configName = meta.TemplateHint;
    string cssClass = ViewData.ModelMetadata.AdditionalValues.ContainsKey("cssClass")
                          ? ViewData.ModelMetadata.AdditionalValues["cssClass"].ToString()
                          : string.Empty;

    if(meta.AdditionalValues.ContainsKey(configName))
    {
        var selectLst = meta.AdditionalValues[configName] as ISelectListEntity;

        if(selectLst != null)
        {
            var list = selectLst.SelectList;
            var result = list.ToList<SelectListItem>();

            result.ForEach(item => { item.Selected = false; });

            string propertyId = type.GetListIdPropertyName();
            var value = propertyId != null && parent != null ? type.GetPropertyOrRaise(propertyId).GetValue(parent)?.ToString() : null;
            var selectedItem = result.SingleOrDefault(item => string.Compare(item.Value, value, StringComparison.OrdinalIgnoreCase) == 0);

            if (selectedItem != null)
            {
                selectedItem.Selected = true;
            }
            else
            {
                selectedItem = result.SingleOrDefault(item => string.Compare(item.Value, null, StringComparison.OrdinalIgnoreCase) == 0);

                if (selectedItem != null)
                {
                    selectedItem.Selected = true;
                }
            }

 Write(Html.DropDownList(propertyId, list, new {@class = "list-box tri-state editor-field " + cssClass}));

 
        }
    }
    else
    {
 Write(Html.DropDownList("DropDownList", new List<SelectListItem>()
                            {
                                new SelectListItem()
                                    {
                                        Text = string.Empty,
                                        Value = string.Empty
                                    }
                            }));
    }
    
    
    

        }
    }
}
#pragma warning restore 1591
