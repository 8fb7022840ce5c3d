namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.ExportImport;
    using ALRIMEX.Web.Main.Controllers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/Shared/RejectReimportCard.cshtml")]
    public partial class _Views_Common_Shared_RejectReimportCard_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.GeneralSetup.Web.Models.ImportExport.ImportRejectReimportModel> {
        public _Views_Common_Shared_RejectReimportCard_cshtml() {
        }
    }
}
#pragma warning restore 1591
