/*
 * Real-account controller for BankAccount records with attachments in AccFileStore. It uses a
 * common account card configured by BankAccountViewModelConfigurator and BankAccountRights, and
 * adds no behaviour of its own.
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
    /// The task category attribute places this controller in HiddenCategory with
    /// EntityUsage.AllPossible, not in a setup category.
    /// </summary>
    [ControllerTaskCategory(
        typeof(MiroLin.Web.Modularity.HiddenCategory),
        MiroLin.BL.EntityUsage.EntityUsage.AllPossible)]
    public class BankAccountController : RealAccountController<BankAccount, BankAccount, BankAccountIndexModel, CommonAccountCardModel<BankAccountViewModelConfigurator>, AccFileStore, BankAccountRights, BankAccountIdentifierB>
    {
        #region Constructors

        public BankAccountController(Lazy<IEntityWithAttachmentsControllerHelper<BankAccount, BankAccount, long, AccFileStore>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion
    }
}
