/*
 * Edit controller for AccountFormat records keyed by short. It uses AccountFormatIndexModel for
 * the grid, AccountFormatCardModel for the card and AccountFormatRights for access, and all its
 * behaviour comes from BaseEditController.
 */
#region using

using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.AccountFormat;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    public class AccountFormatController : BaseEditController<AccountFormat, AccountFormat, short,
        AccountFormatIndexModel, AccountFormatCardModel, AccountFormatRights>
    {
        #region Constructors

        /// <summary>
        /// The lazily supplied helper is handed to the base unchanged.
        /// </summary>
        public AccountFormatController(Lazy<IBaseEditControllerHelper<AccountFormat, AccountFormat, short>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion
    }
}
