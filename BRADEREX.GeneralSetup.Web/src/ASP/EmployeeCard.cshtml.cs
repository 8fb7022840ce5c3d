using System;
using System.CodeDom.Compiler;
using System.Web.WebPages;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

namespace ASP
{
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/Common/Employee/EmployeeCard.cshtml")]
    public class _Views_Common_Employee_EmployeeCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM, int>>
    {
        public _Views_Common_Employee_EmployeeCard_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

              if ((string)ViewData["Title"] == "")
              {
                  ViewData["Title"] = BRADEREX.GeneralSetup.BL.SR.Employee;
              }
              bool IsViewMode = ViewData["ViewMode"] != null;
              string picClass = "empl-card-pic " + (IsViewMode ? "empl-card-pic-view" : "empl-card-pic-edit");
              string altPicTitle = ViewData["altPictureTitle"] as string;
              string picTitle = string.IsNullOrEmpty(altPicTitle) ? "no picture" : altPicTitle;
              string pictureIdString = ViewData["pictureIdString"] as string ?? string.Empty;

            
WriteLiteral("\r\n\r\n    <link");

WriteAttribute("href", Tuple.Create(" href=\"", 746), Tuple.Create("\"", 808)
, Tuple.Create(Tuple.Create("", 753), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Areas/Common/EmployeeCard.css")
, 753), false)
);

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class='", 857), Tuple.Create("'", 877)
, Tuple.Create(Tuple.Create("", 865), Tuple.Create<System.Object, System.Int32>(picClass
, 865), false)
);

WriteLiteral(">  ");

WriteLiteral("\r\n        <img");

WriteLiteral(" id=\"employeePhoto\"");

WriteLiteral(" class=\"empl-photo\"");

WriteAttribute("src", Tuple.Create(" src=\"", 965), Tuple.Create("\"", 1023)
, Tuple.Create(Tuple.Create("", 971), Tuple.Create("/Common/employee/LoadAttachedPicture?picId=", 971), true)
, Tuple.Create(Tuple.Create("", 1014), Tuple.Create<System.Object, System.Int32>(pictureIdString
, 1014), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1024), Tuple.Create("\"", 1034)
, Tuple.Create(Tuple.Create("", 1030), Tuple.Create<System.Object, System.Int32>(picTitle
, 1030), false)
);

WriteLiteral(" />\r\n    </div>\r\n");

WriteLiteral("    ");

               Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, !IsViewMode,
                   default(MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.HorizontalAlignment),
                   default(MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.HorizontalAlignment),
                   false));

WriteLiteral("\r\n\r\n");

           var hlp = MiroLin.Web.JavascriptHelper.Create(this);
            hlp.Std("employeeCard");
            MiroLin.Web.JavascriptHelper.RegisterCardScripts(ViewData, hlp);

WriteLiteral("\r\n");
        }
    }
}
