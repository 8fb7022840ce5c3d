namespace ASP
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.UI;
    using MiroLin.BL;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.Models;
    using MiroLin.Tools;
    using MiroLin.BL;
    using ALRIMEX.Web.Main.Controllers;
    using ALRIMEX.Web.Main.Models.ManualReconciliation;
    
#line 1 "..\..\Views\Shared\ManualRcnLedger.cshtml"
    
#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/ManualRcnLedger.cshtml")]
    public partial class _Views_Shared_ManualRcnLedger_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.ManualReconciliation.ManualRcnLedgerModel>
    {
        public _Views_Shared_ManualRcnLedger_cshtml()
        {
        }

        bool IsRowButton(MiroLin.Web.Models.UserActionDescriptor button)
        {
            return button.ButtonType == ButtonType.RowButton;
        }

        bool IsToolBarButton(MiroLin.Web.Models.UserActionDescriptor button)
        {
            return button.ButtonType == ButtonType.ToolBarButton;
        }

        bool IsContextMenuButton(MiroLin.Web.Models.UserActionDescriptor button)
        {
            return button.ButtonType == ButtonType.ContextMenuButton;
        }

        bool HasSubMenu(MiroLin.Web.Models.UserActionDescriptor item)
        {
            return !String.IsNullOrEmpty(item.SubMenuName);
        }

        bool RequiresEntityProvider(MiroLin.Web.Models.UserActionDescriptor item)
        {
            return item.SelectionType == ActionSelectionType.RequiresEntityProvider;
        }

        MiroLin.Web.Models.ActionSelectionType[] suitableSelectionType;
        bool IsSuitableSelectionType(MiroLin.Web.Models.UserActionDescriptor item)
        {
            return suitableSelectionType.Contains(item.SelectionType);
        }

        bool isQfMode;
        bool isBigFilterMode;
        bool IsActionForAllGrids(MiroLin.Web.Models.UserActionDescriptor b)
        {
            return b.ActionForGrid == ActionForGrid.All;
        }

        bool IsActionForSelectedGrid(MiroLin.Web.Models.UserActionDescriptor b)
        {
            return b.ActionForGrid == ActionForGrid.Selected;
        }

        ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.GridFilterModel filterModel;

        void RenderScriptsSection()
        {
WriteLiteral("\r\n");


MiroLin.Web.JavascriptHelper scripts = MiroLin.Web.JavascriptHelper.Create(this);

scripts.Std("configuration");
scripts.Std("u2Filtering");
scripts.Std("gridOptions");
scripts.Std("slidingDate");
scripts.Std("lookupsingle");
scripts.Std("lookupmulti");
scripts.Std("comments");
scripts.Std("rcnResult");
scripts.Std("rcnModal");
scripts.Std("manualRcn");

#line 61 "..\..\Views\Shared\ManualRcnLedger.cshtml"
 if (isQfMode | isBigFilterMode) {
	Write(Html.Partial("_FilterConfigurationTabScripts", filterModel));
}

#line default
#line hidden
MiroLin.Web.JavascriptHelper.RegisterGridScripts(ViewData, scripts);

WriteLiteral("\r\n");
WriteLiteral("    ");
Write(MiroLin.Web.Extenders.JsHelper.GetGridConstants(Html));
WriteLiteral(" \r\n\r\n    <script");
WriteLiteral(" type=\"text/javascript\"");
WriteLiteral(">\r\n        window.configurationMode = false;\r\n        window.getLookupValuesUrl = '");
Write(Url.Action(Model.GetLookupValuesPath["action"].ToString(), Model.GetLookupValuesPath));
WriteLiteral("';\r\n        window.showApprovalMessageForReconciliation = ");
Write(MiroLin.Tools.StringExtentions.ToStringInvariant(Model.ShowApprovalMessageForReconciliation).ToLowerInvariant());
WriteLiteral(";\r\n        window.showApprovalMessageForPreRecChanges = ");
Write(MiroLin.Tools.StringExtentions.ToStringInvariant(Model.ShowApprovalMessageForChangePreRec).ToLowerInvariant());
WriteLiteral(";\r\n        window.filterRequired = ");
Write(MiroLin.Tools.StringExtentions.ToStringInvariant(Model.IsFilterRequired() || Model.IsConfigurationMode).ToLowerInvariant());
WriteLiteral(";\r\n        window.validation = {};\r\n        window.validation.trnDateValidationUrl = '");
Write(Url.Action("ValidateInputedTransactionDate", "ManualRcn"));
WriteLiteral("';\r\n         \r\n        window.locale.rcn = window.locale.rcn || {};\r\n        window.locale.rcn.reconcile = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.ReconcileAction))));
WriteLiteral(";\r\n        window.locale.rcn.prereconcile = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.PreReconcileAction))));
WriteLiteral(";\r\n        window.locale.rcn.addToSelection = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.AddToSelectionAction))));
WriteLiteral(";\r\n        window.locale.rcn.addToPreRcn = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.AddToPreReconcileAction))));
WriteLiteral(";\r\n        window.locale.rcn.actionDialog = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.ManualRcnActionDialog))));
WriteLiteral(";\r\n        window.locale.rcn.showSelected = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.ShowSelected))));
WriteLiteral(";\r\n        window.locale.rcn.hideSelected = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.HideSelected))));
WriteLiteral(";\r\n        window.locale.rcn.removeFromSelected = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.RemoveFromSelected))));
WriteLiteral(";\r\n        window.locale.rcn.newPreRcnDialog = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.ManualRcnNewPreRcnDialog))));
WriteLiteral(";\r\n        //window.locale.rcn.showPreRcn = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(Model.InfoModel.ShowRecResultBtnText))));
WriteLiteral(";\r\n        //window.locale.rcn.hidePreRcn = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(Model.InfoModel.HideRecResultBtnText))));
WriteLiteral(";\r\n        window.locale.rcn.recByCreationDialog = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.AreYouSureYouWantToReconcileByCreation))));
WriteLiteral(";\r\n        window.locale.rcn.recStatements = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.ManualRcnDialog))));
WriteLiteral(";\r\n        window.locale.rcn.recDateIsMandatory = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.RcnDateMandatory))));
WriteLiteral(";\r\n        //window.locale.rcn.showRcnResultDetailDescription = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.ShowRcnResultDetailDescription))));
WriteLiteral(";\r\n        //window.locale.rcn.hideRcnResultDetailDescription = ");
Write(Html.Raw(HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(ALRIMEX.Web.Main.SR.HideRcnResultDetailDescription))));
WriteLiteral(";\r\n");
if (!isQfMode) {
    Write(Html.Raw("window.showHideUserActionsOnDocReady = true;"));
}
WriteLiteral("    </script>\r\n");
}
}
}
