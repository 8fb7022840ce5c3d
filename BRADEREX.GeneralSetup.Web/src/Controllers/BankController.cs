/*
 * Edit controller for Bank records keyed by int, with BankIndexModel for the grid, a
 * ConfiguredCardModel over BankViewModelConfigurator and BankRights. It adds nothing beyond
 * passing the helper to BaseEditController.
 */
#region using

using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Bank;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    public class BankController : BaseEditController<Bank, Bank, int,
        BankIndexModel, ConfiguredCardModel<BankViewModelConfigurator>,
        BankRights>
    {
        #region Constructors

        public BankController(Lazy<IBaseEditControllerHelper<Bank, Bank, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion constructors
    }
}
