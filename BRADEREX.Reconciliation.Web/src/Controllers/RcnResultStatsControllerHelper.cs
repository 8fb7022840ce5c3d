/*
 * Binds the generic filter controller helper to RcnBnkGlResult entities keyed by long, using
 * RcnResultStatsFilter and its filter model, and adds no behavior of its own.
 */
using System;
using MiroLin.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    public class RcnResultStatsControllerHelper : BaseFilterControllerHelper<RcnBnkGlResult, long, RcnResultStatsFilter, RcnResultStatsFilterModel>
    {
        /// <summary>
        /// Both dependencies are lazy and are handed to the base unchanged.
        /// </summary>
        public RcnResultStatsControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<MiroLin.BL.WindsorTools.IMvcSessionStorage> mvcSessionStorage) : base(sessionHelper, mvcSessionStorage)
        {
        }
    }
}
