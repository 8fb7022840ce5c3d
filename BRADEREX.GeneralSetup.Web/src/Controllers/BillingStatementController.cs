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

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// Контроллер сущности "Выписка клиента"
    /// </summary>
    public class BillingStatementController
        : BaseReadOnlyWithExtentionsController<
            BillingStatement, long,
            BillingStatementIndexModel,
            ConfiguredCardModel<ViewModelConfigurator<BillingStatement, long>>,
            BillingStatementRights>
    {
        #region Constructors

        /// <exception cref="ArgumentNullException"></exception>
        public BillingStatementController(Lazy<IBaseGridControllerHelper<BillingStatement, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion Constructors
    }
}
