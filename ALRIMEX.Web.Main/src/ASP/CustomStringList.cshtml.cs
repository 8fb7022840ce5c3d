#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.ComponentModel.DataAnnotations;
    using Kendo.Mvc.UI;
    using System.Web.UI.WebControls;
    using MiroLin.Tools;
    using NHibernate.Envers;
    using NHibernate.Envers.Tools;
    using NHibernate;
    using NHibernate.Criterion;
    using NHibernate.Proxy;
    using MiroLin.Web;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.Models;
    using MiroLin.Tech.BL.Localization;
    using Newtonsoft.Json;
    using NHibernate.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/CustomStringList.cshtml")]
    public class _Views_Shared_DisplayTemplates_CustomStringList_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_DisplayTemplates_CustomStringList_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


    var metadata = Html.ViewData.ModelMetadata;
    var customListData = metadata.AdditionalValues.ContainsKey("CustomListData") ? metadata.AdditionalValues["CustomListData"] as IList<CustomStringListItem> : null;
    if (customListData != null)
    {
        var modelValue = Model == null ? string.Empty : Model.ToString();
        var dropDownListData = new List<SelectListItem>();
        var groups = new List<SelectListGroup>();
        foreach (var item in customListData)
        {
            var group = groups.FirstOrDefault(x => x.Name == item.Group);
            if (group == null && !string.IsNullOrEmpty(item.Group))
    {
                group = new SelectListGroup
                {
                    Name = item.Group
                };
                groups.Add(group);
            }

            dropDownListData.Add(new SelectListItem
            {
                Text = item.Name,
                Value = item.Value,
                Group = group
            });
        }
        var selectedItem = dropDownListData.SingleOrDefault(item => string.Compare(item.Value, modelValue, StringComparison.Ordinal) == 0);
        if(selectedItem != null)
        {
            selectedItem.Selected = true;
        }
        
Write(Html.DropDownList(string.Empty, dropDownListData, new { @class = "listBox state editor field", disabled = "disabled" }));

                          
    }
    else
    {
        

Write(Html.DropDownList("DropDownList", new List<SelectListItem>
        {
            new SelectListItem
            {
                Text = string.Empty,
                Value = string.Empty
            }
        }));

                           
    }
    
    JavascriptHelper.Create(this).Std("dropDownList");
    

WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
