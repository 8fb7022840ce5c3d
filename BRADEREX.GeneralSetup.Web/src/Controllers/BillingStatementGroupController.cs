/*
 * Read-only controller for BillingStatementGroup records keyed by long, with a configured card and
 * BillingStatementGroupRights. It adds the same small inline script to both the grid page and the
 * card page, under the keys importIncomingFileGridScript and importIncomingFileCardScript. The
 * script makes sure a window.locale.import object exists on the client.
 */
#region using

using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.Web.Models.BankArea;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;
using MiroLin.Web.Models;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web;
using System.Text;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// Контроллер сущности "Группа выписок"
    /// </summary>
    public class BillingStatementGroupController
        : BaseReadOnlyWithExtentionsController<
            BillingStatementGroup, long,
            BillingStatementGroupIndexModel,
            ConfiguredCardModel<BillingStatementGroupViewModelConfigurator>,
            BillingStatementGroupRights>
    {
        #region Constructors

        /// <exception cref="ArgumentNullException"></exception>
        public BillingStatementGroupController(Lazy<IBaseGridControllerHelper<BillingStatementGroup, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion Constructors

        #region Protected virtual methods

        protected override void InitializeScriptsForIndex()
        {
            // The base scripts go in first and the custom script after them; the details override
            // below keeps the same order.
            base.InitializeScriptsForIndex();
            JavascriptHelper.AddCustomGridScript(ViewData, "importIncomingFileGridScript", GetImportLocalizationScript());
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            JavascriptHelper.AddCustomCardScript(ViewData, "importIncomingFileCardScript", GetImportLocalizationScript());
        }

        private static string GetImportLocalizationScript()
        {
            // The builder comes from a pool with a requested capacity of 512 and is handed back by
            // GetStringAndRelease, which also yields the finished string.
            StringBuilder builder = PooledStringBuilder.Get(512);
            // The || {} keeps any existing window.locale.import and creates an empty object only
            // when it is missing. window.locale itself must already exist, or reading import from
            // undefined throws in the browser.
            builder.Append("window.locale.import = window.locale.import || {};");

            return PooledStringBuilder.GetStringAndRelease(builder);
        }

        #endregion Protected virtual methods

    }
}
