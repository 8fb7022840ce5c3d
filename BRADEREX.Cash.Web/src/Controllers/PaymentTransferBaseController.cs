/*
 * Declares an edit controller for PaymentTransferBase entities with long ids, which the same type
 * serves as view model; it sits in the hidden task category for all entity usages, uses AllRights
 * as its rights type, and takes all its behaviour from the base edit controller.
 */
using System;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Models.Payment;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Modularity;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Hidden category, so this controller does not appear in menus for any process.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible)]
    public class PaymentTransferBaseController :
        BaseEditController<PaymentTransferBase, PaymentTransferBase, long, PaymentTransferBaseIndexModel, ConfiguredCardModel<PaymentTransferBaseVMConfigurator>, AllRights>
    {
        /// <summary>
        /// The helper goes straight to the base controller unchanged; this controller adds no logic
        /// of its own.
        /// </summary>
        public PaymentTransferBaseController(Lazy<IBaseEditControllerHelper<PaymentTransferBase, PaymentTransferBase, long>> controllerHelper)
            : base(controllerHelper)
        {

        }
    }
}
