/*
 * Specialises the shared filter controller helper for bank statements keyed by long, with the rec
 * summary portlet filter and filter model, and adds no behaviour of its own.
 */
using System.Web.Mvc;
using MiroLin.BL;
using BRADEREX.Reconciliation.BL.Data;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL;
using MiroLin.BL.WindsorTools;
using System;
using System.Dynamic;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
    public class RecSummaryPortletControllerHelper : BaseFilterControllerHelper<BnkStatement, long, RecSummaryPortletFilter, RecSummaryPortletFilterModel>
    {
        /// <summary>
        /// Both session services arrive as Lazy wrappers and go straight to the base.
        /// </summary>
        public RecSummaryPortletControllerHelper(
              Lazy<ISessionHelper> sessionHelper
            , Lazy<IMvcSessionStorage> mvcSessionStorage
        ) : base(sessionHelper, mvcSessionStorage) { }			
    }
}
