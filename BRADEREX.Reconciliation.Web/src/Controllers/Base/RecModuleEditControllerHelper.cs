/*
 * Extends the base module edit helper so that an index page also gets the reconciliation grid
 * script and a small inline script that hands the expense and income direction symbols to the
 * browser. The constructor passes its lazy dependencies to the base unchanged, and all added
 * behaviour lives in the index-script override.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.WindsorTools;
using MiroLin.Web;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System.Web.Mvc;


namespace BRADEREX.Reconciliation.Web.Controllers.Base
{
    public class RecModuleEditControllerHelper<TEntity, TVMEntity, TId> : BaseModuleEditControllerHelper<TEntity, TVMEntity, TId>
        where TEntity : class, IEntity<TId>, new()
        where TVMEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
    {
        public RecModuleEditControllerHelper(
            Lazy<ISessionHelper> sessionHelper,
            Lazy<IMvcSessionStorage> mvcSessionStorage,
            Lazy<IRepository<TEntity, TId>> repository,
            Lazy<IViewRepository<TVMEntity, TId>> viewRepository)
            : base(sessionHelper, mvcSessionStorage, repository, viewRepository)
        {

        }
        public override void InitializeScriptsForIndex(ViewDataDictionary viewData)
        {
            // The base registration runs first, then the module's own scripts are added on top of
            // it.
            base.InitializeScriptsForIndex(viewData);
            JavascriptHelper.AddGridScript(viewData, "rcnGrid");
            // The converter is resolved from the container on each call rather than injected
            // through the constructor.
            var directionConverter = IocContainer.Get<IReconciliationDirectionConverter>();
            // The script maps a boolean direction to a symbol: locale.direction.true is the
            // expense symbol and .false the income one. The doubled braces are escapes for literal
            // braces in the interpolated string, and the "||" guards keep any locale objects that
            // earlier scripts have already created.
            JavascriptHelper.AddCustomGridScript(viewData, "direction", $@"
 window.locale = window.locale || {{ }};
 window.locale.direction = window.locale.direction || {{ }};
 window.locale.direction.true = '{directionConverter.GetDirectionExpenseSymbol()}';
 window.locale.direction.false = '{directionConverter.GetDirectionIncomeSymbol()}';
 ");
        }
    }
}
