/*
 * Edit controller for BankBranchContact records keyed by long. Its card is a ConfiguredCardModel
 * driven by BankBranchContactViewModelConfigurator, and all behaviour comes from
 * BaseEditController.
 */
#region using

using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.BankBranchContact;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// The rights type is BankBranchRights, shared with the bank branch controller.
    /// </summary>
    public class BankBranchContactController : BaseEditController<BankBranchContact,
        BankBranchContact, long, BankBranchContactIndexModel, ConfiguredCardModel<BankBranchContactViewModelConfigurator>,
        BankBranchRights>
    {
        #region Constructors

        public BankBranchContactController(Lazy<IBaseEditControllerHelper<BankBranchContact, BankBranchContact, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion constructors
    }
}
