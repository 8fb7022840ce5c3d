/*
 * Binds the shared filter helper to cash flows keyed by long, filtered through CashGridFilter and
 * CashQFModel.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashGrid;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace BRADEREX.Cash.Web.Models.GridConfiguration
{
    public class CashGridFilterControllerHelper : BaseFilterControllerHelper<CashFlow, long, CashGridFilter, CashQFModel>
    {
        /// <summary>
        /// Dependencies pass through unchanged as Lazy wrappers, so each is created only when its
        /// Value is first read.
        /// </summary>
        public CashGridFilterControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage)
            : base(sessionHelper, mvcSessionStorage)
        {
        }  
        
    }
}
