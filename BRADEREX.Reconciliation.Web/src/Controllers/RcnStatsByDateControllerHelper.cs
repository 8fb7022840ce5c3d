/*
 * Binds the base filter controller helper to RcnBnkGlResult rows keyed by long and to the
 * stats-by-date filter types, adding no behaviour of its own.
 */
using System;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
namespace BRADEREX.Reconciliation.Web.Controllers
{
    public class RcnStatsByDateControllerHelper
        : BaseFilterControllerHelper<RcnBnkGlResult, long, RcnStatsByDateFilter, RcnStatsByDateFilterModel>
    {
        /// <summary>
        /// Both dependencies go to the base still wrapped in Lazy, so neither is created here.
        /// </summary>
        public RcnStatsByDateControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage) : base(sessionHelper, mvcSessionStorage)
        {

        }

    }
}
