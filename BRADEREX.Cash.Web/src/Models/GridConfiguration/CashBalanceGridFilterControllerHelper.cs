/*
 * Binds the shared filter helper to cash flows keyed by long, filtered through CashGridFilter and
 * the balance query model.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.Balances;
using BRADEREX.Cash.Web.Models.GridConfiguration;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace BRADEREX.Cash.Web.Models.GridConfiguration
{
    public class CashBalanceGridFilterControllerHelper : BaseFilterControllerHelper<CashFlow, long, CashGridFilter, CashBalanceQFModel>
    {
        /// <summary>
        /// Both dependencies arrive as Lazy wrappers and pass straight to the base, so neither is
        /// created until its Value is read.
        /// </summary>
        public CashBalanceGridFilterControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage)
            : base(sessionHelper, mvcSessionStorage)
        {
        }
    }
}
