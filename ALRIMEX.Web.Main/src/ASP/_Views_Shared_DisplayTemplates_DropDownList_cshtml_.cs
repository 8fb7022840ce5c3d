namespace ASP
{
    using MiroLin.Tools;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using System;
    using System.Collections.Generic;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/DropDownList.cshtml")]
    public class _Views_Shared_DisplayTemplates_DropDownList_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_DisplayTemplates_DropDownList_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

 
    var metadata = Html.ViewData.ModelMetadata;
    var value = Html.ViewData.Model;
    var modelType = Html.ViewData.ModelMetadata.ModelType;
    var key = metadata.TemplateHint;

    if (metadata.AdditionalValues.ContainsKey(key))
    {
        var additionalData = metadata.AdditionalValues[key] as ISelectListEntity;

        if (additionalData != null)
        {
            var selectList = additionalData.SelectList;
            var items = selectList.ToList();

            items.ForEach(item => { item.Selected = false; });

            var idPropertyName = TypeExtensions.GetListIdPropertyName(modelType);
            var idValue = idPropertyName != null && value != null ? TypeReflection.GetPropertyOrRaise(modelType, idPropertyName).GetValue(value, null) : null;
            var entityValue = idValue != null ? idValue.ToString() : null;

            var selectedValue = items.SingleOrDefault(item => string.Compare(item.Value, entityValue, StringComparison.OrdinalIgnoreCase) == 0);
            if (selectedValue != null)
            {
                selectedValue.Selected = true;
            }
            else
            {
                selectedValue = items.SingleOrDefault(item => string.Compare(item.Value, null, StringComparison.OrdinalIgnoreCase) == 0);
                if (selectedValue != null)
                {
                    selectedValue.Selected = true;
                }
            }

            Write(Html.DropDownList(idPropertyName, selectList, new { @class = "list-box tri-state editor-field", disabled = "disabled" }));
        }
    }
    else
    {
        Write(Html.DropDownList("DropDownList", new List<SelectListItem> { new SelectListItem { Text = string.Empty, Value = string.Empty } }, new { disabled = "disabled" }));
    }
}
}
}
