/*
 * Real-account controller for BankBranchAccount records with attachments in AccFileStore. It uses
 * a common account card configured by BankBranchAccountViewModelConfigurator and
 * BankBranchAccountRights. It has the same shape as the bank account controller with branch types
 * and adds no behaviour.
 */
#region using

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Account;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using System;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// Like the bank account controller, it is registered in HiddenCategory with
    /// EntityUsage.AllPossible.
    /// </summary>
    [ControllerTaskCategory(
        typeof(MiroLin.Web.Modularity.HiddenCategory),
        MiroLin.BL.EntityUsage.EntityUsage.AllPossible)]
    public class BankBranchAccountController : RealAccountController<BankBranchAccount, BankBranchAccount, BankBranchAccountIndexModel, CommonAccountCardModel<BankBranchAccountViewModelConfigurator>, AccFileStore, BankBranchAccountRights, BankAccountIdentifierBB>
    {
        #region Constructors

        public BankBranchAccountController(Lazy<IEntityWithAttachmentsControllerHelper<BankBranchAccount, BankBranchAccount, long, AccFileStore>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion
    }
}
