/*
 * Serves the edit card for balancing transfer templates on top of the generic edit controller. It
 * adds a POST action that the card's script calls to look up a bank account's identifier, and an
 * action that starts a new transfer from a chosen template. GetBankAccountIdentifier reads the
 * isDebAcc flag from the request and dispatches to the debit or credit lookup, which differ only
 * in the flag they echo back. FillActions adds a create-from-template entry to the More submenu,
 * and that entry leads to CreateBySelectedTemplate, which redirects to the transfer entity's
 * controller.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Models.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Core;

namespace BRADEREX.Cash.Web.Controllers
{
    public class BalancingTransferTemplateController :
        BaseEditController<BalancingTransferTemplate, BalancingTransferEntityTemplateVm, int, BalancingTransferTemplateIndexModel, ConfiguredCardModel<BalancingTransferTemplateViewModelConfigurator>, BalancingTransferTemplateRights>
    {
        public BalancingTransferTemplateController(Lazy<IBaseEditControllerHelper<BalancingTransferTemplate, BalancingTransferEntityTemplateVm, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Returns the account's bank identifier as JSON with isDebAcc set to true. When the
        /// account has no identifier, only the flag is sent and the response carries no id or
        /// accNum.
        /// </summary>
        protected JsonResult GetDebitBankAccountIdentifier(long accountId)
        {
            var identifier = PaymentBLHelper.GetAccountIdentifier<BankAccountIdentifierC, Account>(accountId);

            if (identifier == null)
            {
                return Json(new { isDebAcc = true.ToStringInvariant() });
            }
            return Json(new { id = identifier.Id.ToStringInvariant(), isDebAcc = true.ToStringInvariant(), accNum = identifier.Value });
        }

        /// <summary>
        /// Mirrors the debit lookup, except that every response carries isDebAcc as false.
        /// </summary>
        protected JsonResult GetCreditBankAccountIdentifier(long accountId)
        {
            var identifier = PaymentBLHelper.GetAccountIdentifier<BankAccountIdentifierC, Account>(accountId);

            if (identifier == null)
            {
                return Json(new { isDebAcc = false.ToStringInvariant() });
            }
            return Json(new { id = identifier.Id.ToStringInvariant(), isDebAcc = false.ToStringInvariant(), accNum = identifier.Value });
        }

        [HttpPost]
        public JsonResult GetBankAccountIdentifier(long? accountId)
        {
            bool isDebAcc; //Дебетовый счет
            // TryParse leaves isDebAcc false when the value is neither true nor false, so any
            // unparseable value is handled as a credit account.
            bool.TryParse(Request["isDebAcc"].ToLowerInvariant(), out isDebAcc);
            // With no account selected, nothing is looked up and only the flag is echoed back.
            if (accountId == null)
            {
                return Json(new { isDebAcc = isDebAcc.ToString() });
            }
            if (isDebAcc==false) 
            {
                return GetCreditBankAccountIdentifier(accountId.Value);
            }
            return GetDebitBankAccountIdentifier(accountId.Value);
        }

        [DisplayEntityName("CreateBySelectedTemplate", typeof(MiroLin.Web.SR))]
        [ActionTypeActivityLog(ActionType.UpdateEntity)]
        [ReadOnlyContext]
        [AllowFramesFilter]
        public virtual ActionResult CreateBySelectedTemplate(int id)
        {
            // The transfer controller does the actual creation; this action only forwards the
            // template id to it as id.
            return RedirectToAction("CreateBySelectedTemplate", ControllerTools.GetEntityControllerName(typeof(BalancingTransfer)), new { id });
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null) { throw new System.ArgumentNullException("model"); }

            base.FillActions(model);

            // Adds the create-by-template item under More. It applies to a single selected
            // template, sits in the transfer-creation subgroup, and opens a card while keeping the
            // current context.
            model.AddSubmenuAction(() => CreateBySelectedTemplate(0), ActionSelectionType.Single, MiroLin.Web.SR.More,
                controllerNamespace: ControllerNamespace, controllerName: ControllerName)
                .SetSubGroupName(() => SR.TransferCreation)
                .SetIsGoToCard(true).SetKeepCurrentContext(true);
        }
    }
}
