using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.Cash.Web.Models.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Edit controller shared by the payment transfers (list, card) with the actions their card
    /// scripts call: the bank account identifier of the chosen account, the cash flows recalculation and the sending to the bank.
    /// </summary>
    public abstract class PaymentTransferBaseController<TEntity, TViewModel, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier, TIndexModel, TViewModelConfigurator, TRights> :
        BaseEditController<TEntity, TViewModel, long, TIndexModel, ConfiguredCardModel<TViewModelConfigurator>, TRights>,
        IPaymentTransferBaseController<TEntity, TViewModel, TParticipants, TProperties>
        where TEntity : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, new()
        where TViewModel : TEntity, IViewModel<TEntity>, IPaymentTransferBaseVM, IPaymentTransferPropertiesBase, IEditableCashFlowsGeneratorVM, IPaymentTransferBaseOriginVM, new()
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
        where TCreditAccIdentifier : class, IBankAccountIdentifierBase, IEntity<long>
        where TIndexModel : BaseReadOnlyModel<TViewModel, long>
        where TViewModelConfigurator : ViewModelConfigurator<TViewModel, long>, new()
        where TRights : FunctionalRightsContainer, ICRUDRights
    {
        protected PaymentTransferBaseController(Lazy<IBaseEditControllerHelper<TEntity, TViewModel, long>> controllerHelper) : base(controllerHelper) { }

        /// <summary>Answer for the credited account (the side the transfer names its identifier for).</summary>
        protected abstract JsonResult GetCreditBankAccountIdentifier(long accountId);

        /// <summary>Batch jobs that send this kind of transfer to the bank.</summary>
        protected abstract bool IsSendBatchTask(IJobHandler jobH);

        /// <summary>Batch jobs that fetch this kind of transfer's banking status.</summary>
        protected abstract bool IsGetTransfersTask(IJobHandler jobH);

        protected virtual Type GetControllerType() => GetType();

        /// <summary>
        /// The account's main identifier (id and value), or none; the identifier's own account type
        /// (BankAccountIdentifierBase&lt;TIdentifier, TAccount&gt;) closes PaymentBLHelper.GetAccountIdentifier.
        /// </summary>
        protected (long? Id, string Value) GetBankAccountIdentifierData(long accountId)
        {
            var identifier = (TCreditAccIdentifier)typeof(PaymentBLHelper).GetMethod(nameof(PaymentBLHelper.GetAccountIdentifier))
                .MakeGenericMethod(typeof(TCreditAccIdentifier), typeof(TCreditAccIdentifier).BaseType.GetGenericArguments()[1])
                .Invoke(null, new object[] { (long?)accountId });
            return identifier == null ? (null, null) : (identifier.Id, identifier.Value);
        }

        /// <summary>
        /// Identifier of the account chosen on the card; isDebAcc tells the debited side, which is
        /// answered as the credit one here since both are looked up the same way.
        /// </summary>
        [HttpPost]
        public virtual JsonResult GetBankAccountIdentifier(long? accountId)
        {
            return accountId == null ? Json(new { }) : GetCreditBankAccountIdentifier(accountId.Value);
        }

        /// <summary>Saves the posted card (as Apply does), then sends the transfer to the bank (<see cref="SendTransferToBank"/>).</summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult SaveAndSendTransferToBank(EntityWithExtenders<TViewModel, long> entityWithExtenders)
        {
            if (!TryPrepareSaveAndAction(entityWithExtenders, "Save and send to bank on " + GetAHrefForReferer(nameof(SaveAndSendTransferToBank)), SR.SaveAndSendTransferToBank, out var failureResult))
                return failureResult;
            return SendTransferToBank((long)entityWithExtenders.Entity.Owner.Id);
        }

        /// <summary>Sends the saved transfer to the bank through the banking service, as the send job does; the service's answer in a toast.</summary>
        [HttpPost]
        [ActionTypeActivityLog(ActionType.DataChange)]
        public virtual ActionResult SendTransferToBank(long id)
        {
            using (var helper = IocContainer.Get<ISCServiceCommunicationHelper<TEntity, TParticipants, TProperties>>())
            {
                var sent = helper.TrySendTrasactionsToBank(new List<long> { id }, out var errors);
                IocContainer.Get<IToastrHelper>().AddToast(sent ? typeof(TEntity).GetEntityCaption() + " " + BL.SR.SendToBankSuccessfully : BL.SR.SendTransferToBank,
                    errors.Select(e => e.Item2), sent ? ToastrType.Success : ToastrType.Error);
            }
            return RedirectTo(GetRedirect());
        }

        /// <summary>Cash flows of the posted card, recalculated (the flows grid, as IntercoPaymentController answers); or its validation errors.</summary>
        [HttpPost]
        public virtual ActionResult RecalculateFlows(EntityWithExtenders<TViewModel, long> entityWithExtenders)
        {
            if (entityWithExtenders == null) throw new ArgumentNullException(nameof(entityWithExtenders));
            if (!ModelState.IsValid)
            {
                return Json(new { status = "failed", errors = string.Join("," + Environment.NewLine, GetModelStateErrorList()) });
            }
            var gridModel = new TrnCashFlowsGridModel
            {
                Flows = CashFlowsGeneratorControllerHelper.RecalculateFlows<TEntity, TViewModel>(entityWithExtenders).ToList(),
                GridId = HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath((EntityWithExtenders<TViewModel, long> ent) => ent.Entity.CashFlowsModel)) + "_Grid",
                DetailTemplateId = "flowsDetailTemplate"
            };
            return PartialView("_CashFlowsGrid", gridModel);
        }
    }
}
