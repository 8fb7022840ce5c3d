#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Linq;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.ComponentModel.DataAnnotations;
        using Kendo.Mvc.UI;
    using System.Web.UI.WebControls;
    using Core.Tools;
    using DBSchemaInfo;
    using NHibernate.Envers;
    using NHibernate.Envers.Tools;
    using NHibernate;
    using NHibernate.Criterion;
    using NHibernate.Proxy;
    using Core.Impl.Extenders;
    using Core.Web.JsEmbedded;
    using MiroLin.Web.Configuration;
    using MiroLin.Web;
    using MiroLin.Web.BootstrapSupport;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.Html5;
    using MiroLin.Web.KendoSupport;
    using MiroLin.Web.JsSupport;
    using MiroLin.Web.Navigation.Models;
    using MiroLin.Web.Navigation.Models.ResultModels;
    using MiroLin.Web.Navigation.Models.NavigationModels;
    using MiroLin.Web.ViewModelConfiguration.CrudServices;
    using MiroLin.Web.ViewModelConfiguration.CrudServices.MembershipExtensions;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Web.Membership.ViewModels;
    using Entities.IQueryableHelpers;
    using Entities.Modules.Transportation.Orders;
    using Entities.Modules.Transportation.Truck;
    using Entities.Modules.Transportation.Trailer;
    using Entities.Modules.Transportation.Terminal;
    using Entities.Modules.Transportation.Driver;
    using Entities.Modules.Transportation.Dispatch;
    using Entities.Modules.Transportation.Cases;
    using Entities.Modules.Operations.Fuel.DEF;
    using Entities.Modules.Operations.Fuel.Fuel;
    using Entities.Modules.Operations.Fuel.Reefer;
    using Entities.Modules.Transportation.Client;
    using Settlements.Core.Domain.Pay;
    using Settlements.Client.Web.ViewModels.Validation;
    using Settlements.Client.Web.ViewModels.TripSheetTotalLimitations;
    using Settlements.Client.Web.ViewModels.Pay;
    using Settlements.Client.Web.ViewModels.Summary;
    using Settlements.Client.Web.ViewModels.Invoicing;
    using Settlements.Client.Web.ViewModels.AutoFill;
    using Settlements.Landenia.Edi.Logic;
    using Settlements.Core.Domain.CACore;
    using Settlements.Core.Domain.IFTA;
    using Settlements.Core.Domain.Invoicing;
    using MiroLin.Web.Navigation.Models;
    using DBSchemaInfo.Configuration;
    using Core.Tech.BL.Localization;
    using Core.Impl;
    using CrudServices;
    using DataSources;
    using Domain.Dictionary;
    using Entities;
    using Entities.Dispatch;
    using Entities.Modules.Accounting;
    using Entities.Modules.Reports;
    using Entities.Modules.Reports.HazmatLog;
    using HtmlExtensions;
    using Integration;
    using Membership;
    using Models;
    using Navigation;
    using Newtonsoft.Json;
    using NHibernate.Linq;
    using Settlements.Client.CrudServices;
    using Settlements.Client.CrudServices.Invoicing;
    using Settlements.Client.CrudServices.Jobs;
    using Settlements.Client.CrudServices.Receivable;
    using Telematics.Integration.MassActions;
    using Telematics.Integration.Samsara;
    using Telematics.Integration.Axon.SAFE;
    using Telematics.Integration.ForeignSystem.DriverAssist;
    using Tools;
    using Web;
    using Web.Backgrounds;
    using Web.jpg;
    using Web.RequestPipeline;
    using Web.Services;
    using Web.Services.Diagnostic;
    using Web.Services.E2E;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/CardWoTabbs.cshtml")]
    public class _Views_Shared_DisplayTemplates_CardWoTabbs_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_DisplayTemplates_CardWoTabbs_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

  
    // All Card derivatives should use special extension methods rather than this 'generic' template

    var htmlFieldPrefix = Html.ViewData["HtmlFieldPrefix"] as string;

    if (Html.ViewData.Keys.Contains("hidePrefix") && (bool)Html.ViewData["hidePrefix"])
    {
        Html.ViewData.TemplateInfo.HtmlFieldPrefix = string.Empty;

    }

	

WriteLiteral("\r\n");


 Write(Html.EntityTableCardFor(false, htmlFieldPrefix));

            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\Shared\DisplayTemplates\CardWoTabbs.cshtml"
                      

            
            #line default
            #line hidden
WriteLiteral(" \r\n\r\n");


        }
    }
}
#pragma warning restore 1591
