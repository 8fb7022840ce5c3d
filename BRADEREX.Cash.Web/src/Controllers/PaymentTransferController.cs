/*
 * Serves the counterparty payment transfer list and card. The base controller supplies the shared
 * actions, and this class fills in the credit account identifier answer, recognises the send and
 * status batch jobs, and adds saving as a template. SaveAsTemplate clears the model state, saves
 * the template in a transaction, turns any exception into model errors, and evicts the posted
 * entity from the session. It then answers JSON built from whatever errors were recorded.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Handlers;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.Web.Models.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Payment transfer to a counterparty (list and card), as <see cref="BalancingTransferController"/> for the
    /// company-to-company transfer; the card's "save as template" action saves a <see cref="PaymentTransferTemplate"/>.
    /// </summary>
    [PrincipalEntityController]
    public class PaymentTransferController :
        PaymentTransferBaseController<PaymentTransfer, PaymentTransferVM, PaymentTransferParticipants, PaymentTransferProperties,
            CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP, PaymentTransferIndexModel, PaymentTransferViewModelConfigurator, PaymentTransferRights>
    {
        /// <summary>
        /// The edit helper is passed straight to the base controller.
        /// </summary>
        public PaymentTransferController(Lazy<IBaseEditControllerHelper<PaymentTransfer, PaymentTransferVM, long>> controllerHelper) : base(controllerHelper) { }

        protected override JsonResult GetCreditBankAccountIdentifier(long accountId)
        {
            // The helper returns (null, null) when the account has no identifier.
            var identifierData = GetBankAccountIdentifierData(accountId);
            // IsP2R is always the string "False". For an identifier with Id 5 and Value "X", the
            // answer is {IdentifierSSLId: "5", IsP2R: "False", Value: "X"}, and with no identifier
            // only IsP2R is sent.
            return !identifierData.Id.HasValue
                ? Json(new { IsP2R = false.ToString() })
                : Json(new { IdentifierSSLId = identifierData.Id.ToString(), IsP2R = false.ToString(), identifierData.Value });
        }

        /// <summary>
        /// The is test also matches types derived from the handler.
        /// </summary>
        protected override bool IsSendBatchTask(IJobHandler jobH) => jobH is SCServiceSendPaymentTransfersHandlerMulti;

        protected override bool IsGetTransfersTask(IJobHandler jobH) => jobH is SCServiceGetPaymentTransfersStatusHandlerSingle;

        /// <summary>Saves the posted card as a payment transfer template; an empty JSON string answers success, else the errors.</summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.DataChange)]
        [AllowFramesFilter]
        public JsonResult SaveAsTemplate(EntityWithExtenders<PaymentTransferVM, long> entityWithExtenders, [Bind(Prefix = "Entity.EntityTemplateIdentification.Code")] string templateCode
                                        , [Bind(Prefix = "Entity.EntityTemplateIdentification.Description")] string templateDescription, [Bind(Prefix = "Entity.EntityTemplateIdentification.IsPublic")] bool isPublic = false
                                        , [Bind(Prefix = "Entity.EntityTemplateIdentification.IsDefault")] bool isDefault = false, [Bind(Prefix = "Entity.EntityTemplateIdentification.IsOverwriteExistingTemplate")] bool isOverwriteExistingTemplate = false
                                        , [Bind(Prefix = "isReadOnly")] bool isReadOnly = false)
        {
            // The binding errors on the posted card are dropped first, so only errors added during
            // the save decide the answer.
            ModelState.Clear();
            TryDoActionWithoutRedirect(nameof(SaveAsTemplate), entityWithExtenders, ent => ControllerHelper.DoInTransaction(() =>
            {
                try
                {
                    // The business entity is built from the posted view model, then saved as a
                    // PaymentTransferTemplate (int id) of PaymentTransfer (long id) with the bound
                    // template options.
                    EntityCreatedByTemplateControllerHelper.SaveAsTemplate<PaymentTransfer, long, PaymentTransferTemplate, int>(ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders),
                        templateCode, templateDescription, isPublic, isDefault, isOverwriteExistingTemplate, isReadOnly);
                }
                catch (ValidationException exc)
                {
                    // Each validation result of each invalid entity becomes an error keyed by its
                    // property name, or by the empty key when it has none. A blank message falls
                    // back to the exception's message.
                    foreach (var invalidObj in exc.InvalidEntities)
                        foreach (var validRes in invalidObj.Value)
                            ModelState.AddModelError(validRes.PropertyName ?? string.Empty, string.IsNullOrWhiteSpace(validRes.Message) ? exc.Message : validRes.Message);
                }
                catch (Exception exc)
                {
                    // Any other exception becomes one error under the empty key and is not
                    // rethrown from the transaction lambda.
                    ModelState.AddModelError(string.Empty, exc.Message);
                }
                // This follows both catch blocks, so the posted entity is evicted after success
                // and after failure.
                IocContainer.Get<ISessionHelper>().Evict(entityWithExtenders);
            }), id => { });
            // Because the state was cleared at the start, a nonzero count comes from entries added
            // after that, such as the errors above. An empty JSON string means success.
            return ModelState.Count == 0 ? Json(string.Empty) : Json(GetErrorsFromModelState());
        }
    }
}
