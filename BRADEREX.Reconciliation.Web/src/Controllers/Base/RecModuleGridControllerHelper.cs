/*
 * Extends the base read-only grid helper so reconciliation grid index pages also register the
 * rcnGrid script, passing the lazy session dependencies through unchanged.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.WindsorTools;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;



namespace BRADEREX.Reconciliation.Web.Controllers.Base
{
    /// <summary>
    /// Read-only grid counterpart of the edit helper; it adds only the rcnGrid script, with no
    /// direction symbols.
    /// </summary>
    public class RecModuleGridControllerHelper<TEntity, TId> : BaseGridControllerHelper<TEntity, TId>
        where TEntity : Entity<TId>
        where TId : IEquatable<TId>
    {
        public RecModuleGridControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage)
            : base(sessionHelper, mvcSessionStorage)
        {

        }
        public override void InitializeScriptsForIndex(ViewDataDictionary viewData)
        {
            // The base scripts are initialized first, so rcnGrid goes into view data after them.
            base.InitializeScriptsForIndex(viewData);
            // Unlike the edit helper, no direction converter is resolved here.
            JavascriptHelper.AddGridScript(viewData, "rcnGrid");
        }
    }
}
