/*
 * Supplies the filter controller helper for reconciliation result statistics, binding
 * RcnBnkFlowResult rows keyed by Int64 to the cash statistics filter and its model, with all
 * behaviour coming from the base.
 */
using System;
using System.Resources;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web.Models.Validation;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.Web.Controllers.Tools;

namespace BRADEREX.Cash.Web.Controllers
{
    public class CashRcnResultStatsControllerHelper :
        BaseFilterControllerHelper<RcnBnkFlowResult, Int64, CashRcnResultStatsFilter, CashRcnResultStatsFilterModel>
    {
        /// <summary>
        /// Takes the session helper and MVC session storage as Lazy wrappers and hands them to the
        /// base unchanged, so neither is created until first accessed through Value.
        /// </summary>
        public CashRcnResultStatsControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage)
            : base(sessionHelper, mvcSessionStorage)
        {
        }
    }
}
