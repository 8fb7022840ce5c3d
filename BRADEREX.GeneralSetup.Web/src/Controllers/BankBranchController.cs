/*
 * Edit controller for BankBranch records keyed by int, with a ConfiguredCardModel over
 * BankBranchViewModelConfigurator and BankBranchRights. Its only code forwards the lazily supplied
 * helper to BaseEditController.
 */
#region using

using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.BankBranch;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    public class BankBranchController : BaseEditController<BankBranch, BankBranch, int,
        BankBranchIndexModel, ConfiguredCardModel<BankBranchViewModelConfigurator>,
        BankBranchRights>
    {
        #region Constructors

        public BankBranchController(Lazy<IBaseEditControllerHelper<BankBranch, BankBranch, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion constructors
    }
}
