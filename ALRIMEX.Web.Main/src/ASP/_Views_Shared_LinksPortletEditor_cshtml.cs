#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models.DashboardModels;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/LinksPortletEditor.cshtml")]
    public class _Views_Shared_LinksPortletEditor_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.DashboardModels.ListTasksByModules>
    {
        public _Views_Shared_LinksPortletEditor_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 1 "..\..\Views\Shared\LinksPortletEditor.cshtml"
  
    string containerId = "userTasks" + Guid.NewGuid().ToString();

#line default
#line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(@">
    function onPortletLookupSSLGridDataBound() { }
</script>
<div");

WriteAttribute("id", Tuple.Create(" id=\"", 280), Tuple.Create("\"", 297)
            
            #line 5 "..\..\Views\Shared\LinksPortletEditor.cshtml"
, Tuple.Create(Tuple.Create("", 285), Tuple.Create<System.Object, System.Int32>(containerId
            
            #line 5 "..\..\Views\Shared\LinksPortletEditor.cshtml"
          , 285), false)
);

WriteAttribute("name", Tuple.Create(" name=\"", 298), Tuple.Create("\"", 317)
            
            #line 5 "..\..\Views\Shared\LinksPortletEditor.cshtml"
    , Tuple.Create(Tuple.Create("", 305), Tuple.Create<System.Object, System.Int32>(containerId
            
            #line 5 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                 , 305), false)
);

WriteLiteral(" class=\"list-portlet-editor list-portlet-editor-nolinks\"");

WriteLiteral(">\r\n");

            
            #line 6 "..\..\Views\Shared\LinksPortletEditor.cshtml"
     foreach (DashboardModuleInfo m in Model.Modules)
    {

#line default
#line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"well well-sm module-title\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"checkbox\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"moduleSelectCheckbox\"");

WriteAttribute("value", Tuple.Create(" value=\"", 610), Tuple.Create("\"", 635)
            
            #line 9 "..\..\Views\Shared\LinksPortletEditor.cshtml"
        , Tuple.Create(Tuple.Create("", 618), Tuple.Create<System.Object, System.Int32>(m.Name
            
            #line 9 "..\..\Views\Shared\LinksPortletEditor.cshtml"
               , 618), false)
);

WriteLiteral(" style=\"margin-right:5px\"");

WriteLiteral(" />\r\n                <span");

WriteLiteral(" class=\"custom-checkmark\"");

WriteLiteral("></span>\r\n                <span>");

            
            #line 11 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                 Write(m.NameLocalized);

#line default
#line hidden
WriteLiteral("</span>\r\n            </span>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"tasks-list-area\"");

WriteLiteral(">\r\n");

            
            #line 18 "..\..\Views\Shared\LinksPortletEditor.cshtml"
         foreach (var justTask in m.Tasks)
        {

#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"task-link-group-editor\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"portlet-link-item portlet-link-editor\"");

WriteLiteral("\r\n                         data-create-task-link=\"");

            
            #line 21 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                            Write(justTask.GetCreateTaskLink());

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                         data-module-name=\"");

            
            #line 22 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                      Write(m.Name);

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                         data-menu-id=\"");

            
            #line 23 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                    Write(justTask.MenuId);

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"container-fluid\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"col-sm-5\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"task-link-editor\"");

WriteLiteral(">\r\n                                        <span");

WriteLiteral(" class=\"checkbox\"");

WriteLiteral(">\r\n                                            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"taskSelectCheckbox\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1628), Tuple.Create("\"", 1651)
                        
                        #line 28 "..\..\Views\Shared\LinksPortletEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1636), Tuple.Create<System.Object, System.Int32>(justTask.RefTaskId
                        
                        #line 28 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                          , 1636), false)
);

WriteLiteral(" data-module=\"");

            
            #line 28 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                                     Write(m.Name);

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral(" style=\"margin-right:5px\"");

WriteLiteral(">\r\n                                            <span");

WriteLiteral(" class=\"custom-checkmark\"");

WriteLiteral("></span>\r\n                                        </span>\r\n                           " +
"             <span");

WriteLiteral(" class=\"link-name\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1908), Tuple.Create("\"", 1940)
                                       
                                       #line 30 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                               , Tuple.Create(Tuple.Create("", 1916), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.SR.EditName
                                       
                                       #line 30 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                            , 1916), false)
);

WriteLiteral(">");

            
            #line 30 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                            Write(justTask.Name);

#line default
#line hidden
WriteLiteral("</span>\r\n                                        <input");

WriteLiteral(" class=\"clickedit form-control\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" />\r\n                                    </div>\r\n                                </div>" +
"\r\n                                <div");

WriteLiteral(" class=\"col-sm-3 task-link-control\"");

WriteLiteral(">\r\n");

            
            #line 34 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                     if (justTask.Filters != null)
                                    {

#line default
#line hidden
WriteLiteral("                                        <select");

WriteLiteral(" class=\"select-task-link-filter\"");

WriteLiteral(">\r\n");

            
            #line 36 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                             foreach (var filter in justTask.Filters)
                                            {

#line default
#line hidden
WriteLiteral("                                                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2601), Tuple.Create("\"", 2614)
                                            
                                            #line 38 "..\..\Views\Shared\LinksPortletEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2609), Tuple.Create<System.Object, System.Int32>(filter.Id
                                            
                                            #line 38 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                            , 2609), false)
);

WriteLiteral(">");

            
            #line 38 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                                        Write(filter.GetDisplayName());

#line default
#line hidden
WriteLiteral("</option>\r\n");

            
            #line 39 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                            }

#line default
#line hidden
WriteLiteral("                                        </select>\r\n");

WriteLiteral("                                        <span");

WriteLiteral(" class=\"selected-portlet-task-link-filter-name\"");

WriteLiteral(">[");

            
            #line 41 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                                                                Write(justTask.Filters.First().Name);

#line default
#line hidden
WriteLiteral("]</span>\r\n");

            
            #line 42 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                    }

#line default
#line hidden
WriteLiteral("                                </div>\r\n                                <div");

WriteLiteral(" class=\"col-sm-3 task-link-control\"");

WriteLiteral(">\r\n");

            
            #line 45 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                     if (justTask.Layouts != null)
                                    {

#line default
#line hidden
WriteLiteral("                                        <select");

WriteLiteral(" class=\"select-task-link-layout\"");

WriteLiteral(">\r\n");

            
            #line 47 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                             foreach (var layout in justTask.Layouts)
                                            {

#line default
#line hidden
WriteLiteral("                                                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3392), Tuple.Create("\"", 3405)
                                            
                                            #line 49 "..\..\Views\Shared\LinksPortletEditor.cshtml"
, Tuple.Create(Tuple.Create("", 3400), Tuple.Create<System.Object, System.Int32>(layout.Id
                                            
                                            #line 49 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                             , 3400), false)
);

WriteLiteral(">");

            
            #line 49 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                                         Write(layout.GetDisplayName());

#line default
#line hidden
WriteLiteral("</option>\r\n");

            
            #line 50 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                            }

#line default
#line hidden
WriteLiteral("                                        </select>\r\n");

WriteLiteral("                                        <span");

WriteLiteral(" class=\"selected-portlet-task-link-layout-name\"");

WriteLiteral(">[");

            
            #line 52 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                                                                  Write(justTask.Layouts.First().Name);

#line default
#line hidden
WriteLiteral("]</span>\r\n");

            
            #line 53 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                    }

#line default
#line hidden
WriteLiteral("                                </div>\r\n                            </div>\r\n         " +
"               </div>\r\n                        <input");

WriteLiteral(" class=\"task-link-url\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3864), Tuple.Create("\"", 3885)
, Tuple.Create(Tuple.Create("", 3872), Tuple.Create<System.Object, System.Int32>(justTask.GridUrl
, 3872), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" />\r\n                        <input");

WriteLiteral(" class=\"task-link-id\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3956), Tuple.Create("\"", 3979)
            
            #line 56 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                          , Tuple.Create(Tuple.Create("", 3964), Tuple.Create<System.Object, System.Int32>(justTask.RefTaskId
            
            #line 56 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                            , 3964), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n");

            
            #line 59 "..\..\Views\Shared\LinksPortletEditor.cshtml"
        }

#line default
#line hidden
WriteLiteral("        </div>\r\n");

            
            #line 63 "..\..\Views\Shared\LinksPortletEditor.cshtml"
    }

#line default
#line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"links-editor-dialog-buttons\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" class=\"btn btn-secondary btn-sm edit-links-portlet-button\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4223), Tuple.Create("\"", 4263)
            
            #line 65 "..\..\Views\Shared\LinksPortletEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4231), Tuple.Create<System.Object, System.Int32>(SR.LinksPortletEdit
            
            #line 65 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                       , 4231), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" class=\"btn btn-default btn-sm cancel-links-portlet-button\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4376), Tuple.Create("\"", 4418)
            
            #line 66 "..\..\Views\Shared\LinksPortletEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4384), Tuple.Create<System.Object, System.Int32>(SR.LinksPortletCancel
            
            #line 66 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                         , 4384), false)
);

WriteLiteral(">\r\n        <input");

WriteLiteral(" class=\"btn btn-primary btn-sm save-links-portlet-button\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4507), Tuple.Create("\"", 4547)
            
            #line 67 "..\..\Views\Shared\LinksPortletEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4515), Tuple.Create<System.Object, System.Int32>(SR.LinksPortletSave
            
            #line 67 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                     , 4515), false)
);

WriteLiteral(">\r\n    </div>\r\n</div>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    (function addModelData() {\r\n        var model = ");

            
            #line 71 "..\..\Views\Shared\LinksPortletEditor.cshtml"
              Write(Html.Raw(MiroLin.BL.Serialization.JSON.ToJson(Model, true, true, 10)));

#line default
#line hidden
WriteLiteral(";\r\n        model.ExistingLinks = ");

            
            #line 72 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                           Write(Html.Raw(MiroLin.BL.Serialization.JSON.ToJson(Model.GetExistingLinks(true), true, true, 10)));

#line default
#line hidden
WriteLiteral(";\r\n        $(\'#");

            
            #line 73 "..\..\Views\Shared\LinksPortletEditor.cshtml"
         Write(containerId);

#line default
#line hidden
WriteLiteral("\').data(\'model\', model);\r\n        window.locale = window.locale || {};\r\n        w" +
"indow.locale.portletEditor = window.locale.portletEditor || {};\r\n        window." +
"locale.portletEditor.removeTaskLink = \'");

            
            #line 76 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                           Write(SR.LinksPortletRemoveTaskLink);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.addNewEntity = \'");

            
            #line 77 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                              Write(SR.LinksPortletAddNewEntity);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.toLedgerAction = \'");

            
            #line 78 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                Write(SR.LinksPortletToLedgerAction);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.cancel = \'");

            
            #line 79 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                         Write(SR.LinksPortletCancel);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.selectEntity = \'");

            
            #line 80 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                            Write(SR.LinksPortletSelectEntity);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.card = \'");

            
            #line 81 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                       Write(SR.LinksPortletCard);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.toEntityCard = \'");

            
            #line 82 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                             Write(SR.LinksPortletToEntityCard);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.toSameTask = \'");

            
            #line 83 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                           Write(SR.LinksPortletToSameTask);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.addAdditionalLink = \'");

            
            #line 84 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                                 Write(SR.LinksPortletAddAdditionalLink);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.addNewTask = \'");

            
            #line 85 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                          Write(SR.LinksPortletAddNewTask);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.removeLink = \'");

            
            #line 86 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                          Write(SR.LinksPortletRemoveLink);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.save = \'");

            
            #line 87 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                      Write(SR.LinksPortletSave);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.cancel = \'");

            
            #line 88 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                         Write(SR.LinksPortletCancel);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.edit = \'");

            
            #line 89 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                      Write(SR.LinksPortletEdit);

#line default
#line hidden
WriteLiteral("\';\r\n        window.locale.portletEditor.addNew = \'");

            
            #line 90 "..\..\Views\Shared\LinksPortletEditor.cshtml"
                                       Write(SR.LinksPortletAddEntity);

#line default
#line hidden
WriteLiteral("\';\r\n    })();\r\n</script>");

        }
    }
}
#pragma warning restore 1591
