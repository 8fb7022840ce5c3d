namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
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
    using MiroLin.Web.Models;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CustomStringList.cshtml")]
    public class _Views_Shared_EditorTemplates_CustomStringList_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_CustomStringList_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 4 "..\..\Views\Shared\EditorTemplates\CustomStringList.cshtml"
  
    var metadata = ViewData.ModelMetadata;
    var dataAdditionalKey = "CustomListData";

    IList<CustomStringListItem> customList = metadata.AdditionalValues.ContainsKey(dataAdditionalKey)
                                     ? metadata.AdditionalValues[dataAdditionalKey] as IList<CustomStringListItem>
                                     : null;

    if (customList != null)
    {
        var editValRaw = Model == null ? string.Empty : Model.ToString();
        var groups = new List<SelectListGroup>();
        var items = new List<SelectListItem>();
        SelectListItem def;

        foreach (var item in customList)
        {
            var group = groups.FirstOrDefault(x => x.Name == item.Group);
            if (group == null && !string.IsNullOrEmpty(item.Group))
            {
                group = new SelectListGroup { Name = item.Group };
                groups.Add(group);
            }

            items.Add(new SelectListItem() { Text = item.Name, Value = item.Value, Group = group });
        }

        def = items.SingleOrDefault(item => string.Compare(item.Value, editValRaw, StringComparison.Ordinal) == 0);
        if (def != null)
        {
            def.Selected = true;
        }

            
            #line default
            #line hidden


            
            #line 42 "..\..\Views\Shared\EditorTemplates\CustomStringList.cshtml"
    Write(Html.DropDownList(string.Empty, items, new { @class = "listBox state editor field", style = "width: 100%;" }));

            
            #line default
            #line hidden

            
            #line 42 "..\..\Views\Shared\EditorTemplates\CustomStringList.cshtml"
                                                                                                           
    }
    else
    {

            
            #line default
            #line hidden


            
            #line 47 "..\..\Views\Shared\EditorTemplates\CustomStringList.cshtml"
    Write(Html.DropDownList("DropDownList", new List<SelectListItem> { new SelectListItem { Text = string.Empty, Value = string.Empty } }));

            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\Shared\EditorTemplates\CustomStringList.cshtml"

    }

    JavascriptHelper js = JavascriptHelper.Create(this);

            
            #line default
            #line hidden
            
            #line 51 "..\..\Views\Shared\EditorTemplates\CustomStringList.cshtml"
js.Std("dropDownList");

            
            #line default
            #line hidden


WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
