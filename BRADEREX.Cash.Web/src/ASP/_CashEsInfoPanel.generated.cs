#pragma warning disable 1591
namespace ASP
{
    #line hidden
    using System;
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
    
    using System.Linq;
    using BRADEREX.Cash.Web.Models.ManualReconciliation;
    using MiroLin.Web.Controllers.Tools;
    
    using BRADEREX.Cash.BL.Setup;
    
    
    using MiroLin.Web;
    using MiroLin.Web.Controllers;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models.ManualReconciliation;
    
    #line default
    #line hidden
    using System.Dynamic;
    
    
    
    using Newtonsoft.Json;
    
    
    using MiroLin.Tools;
    
    using MiroLin.Web.Controllers.Tools;
    
    using ALRIMEX.Web.Main;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/EntrySearch/_CashEsInfoPanel.cshtml")]
    public class _Views_Cash_EntrySearch__CashEsInfoPanel_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.ManualReconciliation.RcnInfoModel>
    {
        public _Views_Cash_EntrySearch__CashEsInfoPanel_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 4 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
   var rcn = Model as CashEsRcnInfoModel;

    string discrLimit = rcn.Discrepancy.FirstOrDefault()?.DiscrLimitStr;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"well pull-left rcn-info-cont\"");

WriteLiteral("\r\n     data-opposite-direction=\"");

            
            #line 7 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
                                        Write(rcn.IsOppositeDirection.ToStringInvariant().ToLowerInvariant());

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral("\r\n     data-decimals-number=\"");

            
            #line 8 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
                                     Write(rcn.DecimalsNumber.ToStringInvariant());

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral("\r\n     data-refresh-info-url=\"");

            
            #line 9 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
                                       Write(Url.Action((Model.RefreshRoute["action"].ToString()), Model.RefreshRoute));

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(">\r\n\r\n    <a");

WriteLiteral(" class=\"pull-left rcn-info-account\"");

WriteAttribute("title", Tuple.Create(" title=\"", 674), Tuple.Create("\"", 731)
, Tuple.Create(Tuple.Create("", 682), Tuple.Create<System.Object, System.Int32>(BRADEREX.Cash.Web.SR.GoTo
, 682), false)
, Tuple.Create(Tuple.Create(" ", 702), Tuple.Create<System.Object, System.Int32>(BRADEREX.Cash.BL.SR.Account2Cash
, 703), false)
);

WriteAttribute("href", Tuple.Create(" href=\"", 732), Tuple.Create("\"", 852)
            
            #line 12 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
, Tuple.Create(Tuple.Create("", 739), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.Account2CashController>(t => nameof(t.Index), true)
, 739), false)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 13 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
   Write(BRADEREX.Cash.BL.SR.Account);

            
            #line default
            #line hidden

WriteLiteral(":\r\n    </a>\r\n    <div");

WriteLiteral(" class=\"pull-left\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"rcn-info-account-text\"");

WriteLiteral(" style=\"font-weight:bold;\"");

WriteLiteral(">");

            
            #line 15 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
                                                                                   Write(Model.AccountCode);

            
            #line default
            #line hidden

WriteLiteral("</span>\r\n    </div>\r\n    <span");

WriteLiteral(" class=\"glyphicon glyphicon-option-vertical\"");

WriteLiteral("></span>    \r\n    <a");

WriteAttribute("title", Tuple.Create(" title=\"", 1115), Tuple.Create("\"", 1176)
, Tuple.Create(Tuple.Create("", 1123), Tuple.Create<System.Object, System.Int32>(BRADEREX.Cash.Web.SR.GoTo
, 1123), false)
, Tuple.Create(Tuple.Create(" ", 1143), Tuple.Create<System.Object, System.Int32>(BRADEREX.Cash.BL.SR.DiscrepancyLimit
, 1144), false)
);

WriteAttribute("href", Tuple.Create(" href=\"", 1177), Tuple.Create("\"", 1263)
            
            #line 16 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
, Tuple.Create(Tuple.Create("", 1184), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.Controllers.Tools.ControllerTools.GetListTaskLink<BRADEREX.Cash.BL.Setup.CashDiscrepancyLimit>("/")
, 1184), false)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 17 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
   Write(BRADEREX.Cash.BL.SR.DiscrepancyLimit);

            
            #line default
            #line hidden

WriteLiteral(":\r\n    </a>\r\n    <span");

WriteLiteral(" class=\"rcn-info-discr-limit\"");

WriteLiteral(" style=\"font-weight:bold;\"");

WriteLiteral(">");

            
            #line 19 "..\..\Areas\Cash\Views\Cash\EntrySearch\_CashEsInfoPanel.cshtml"
                                                                                Write(discrLimit);

            
            #line default
            #line hidden

WriteLiteral("</span>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
