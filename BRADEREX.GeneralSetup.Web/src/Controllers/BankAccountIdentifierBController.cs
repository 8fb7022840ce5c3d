/*
 * Edit controller for BankAccountIdentifierB records keyed by long, using a plain DefaultCardModel
 * for the card. Everything it does is inherited from BaseEditController.
 */
#region using

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Account;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;

#endregion

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    #region BankAccountIdentifierBController

    /// <summary>
    /// It is registered in HiddenCategory for EntityUsage.AllPossible. Its rights type argument is
    /// BankBranchRights, the same one the bank branch and branch contact controllers use, not a
    /// rights class of its own.
    /// </summary>
    [ControllerTaskCategory(
        typeof(MiroLin.Web.Modularity.HiddenCategory),
        MiroLin.BL.EntityUsage.EntityUsage.AllPossible)]
    public class BankAccountIdentifierBController : BaseEditController<BankAccountIdentifierB, BankAccountIdentifierB,
        long, BankAccountIdentifierBIndexModel, DefaultCardModel<BankAccountIdentifierB, long>, BankBranchRights>
    {
        #region Constructors

        public BankAccountIdentifierBController(
            Lazy<IBaseEditControllerHelper<BankAccountIdentifierB, BankAccountIdentifierB, long>> controllerHelper
        ) : base(controllerHelper)
        {
        }

        #endregion
    }

    #endregion BankAccountIdentifierBController
}
