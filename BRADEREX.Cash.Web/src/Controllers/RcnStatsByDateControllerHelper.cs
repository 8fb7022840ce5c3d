/*
 * Binds the generic filter controller helper to the cash reconciliation statistics-by-date types:
 * the RcnBnkFlowResult result, a long type argument, and the filter and filter model. The
 * constructor forwards its lazily resolved session helper and MVC session storage to the base
 * unchanged.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
    public class RcnStatsByDateControllerHelper : BaseFilterControllerHelper< RcnBnkFlowResult, long, CashRcnStatsByDateFilter, CashRcnStatsByDateFilterModel >
    {
        public RcnStatsByDateControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage) : base(sessionHelper, mvcSessionStorage)
        {
        }
    }
}
