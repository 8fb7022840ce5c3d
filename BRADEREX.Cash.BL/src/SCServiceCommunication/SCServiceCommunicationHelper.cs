using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tools;
using Newtonsoft.Json;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    /// <summary>
    /// Sending transfers of one type to the bank and following their banking status, by ids or by the parameters of a
    /// batch task (BatchTasksParams: Id of a banking batch, Ids of transfers).
    /// </summary>
    public class SCServiceCommunicationHelper<T, TParticipants, TProperties> : BaseSCServiceCommunicationHelper<T, TParticipants, TProperties>,
        ISCServiceCommunicationHelper<T, TParticipants, TProperties>
        where T : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, IEntityWithWarnings, new()
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        public Lazy<IRepository<BankingBatch, long>> BatchRepo { get; set; }

        /// <summary>Ready transfers are sent; transfers whose sending failed are sent again.</summary>
        public bool IsStatusValidSendToBank(T transaction) =>
            transaction.LifecycleStatus.In(PaymentTransactionStatus.Ready, PaymentTransactionStatus.SendError, PaymentTransactionStatus.SendingError);

        public bool TrySendTrasactionsToBank(IList<long> ids, out IList<(long, string)> errors)
        {
            var idList = ids.ToList();
            var transfers = TransferRepository.Queryable.Where(t => idList.Contains(t.Id)).ToList();
            // A transfer in a state that is not sent (one the bank has) is refused as it is; the others are sent.
            var refused = transfers.Where(t => !IsStatusValidSendToBank(t)).Select(t => t.Id).ToList();
            idList = idList.Except(refused).ToList();
            errors = refused.Select(id => (id, SR.ErrTransferHasWrongStatusToBeSentToBank)).ToList();
            if (idList.Count == 0)
                return false;
            // A transfer whose sending failed before makes this a retry: the service is asked first what it already has.
            var isAnyTransactionWrong = transfers.Any(t => t.LifecycleStatus.In(PaymentTransactionStatus.SendError, PaymentTransactionStatus.SendingError));
            using (var sender = IocContainer.Get<ISCServiceSendTransactionsHelper<T, TParticipants, TProperties>>())
            {
                var res = sender.TrySendToBank(idList, isAnyTransactionWrong, out var errMessage);
                if (!res)
                    errors = errors.Concat(idList.Select(id => (id, errMessage))).ToList();
                return res && refused.Count == 0;
            }
        }

        public bool TrySendTrasactionsToBank(string handlerType, string taskParamsJson, out IList<(long, string)> errors) =>
            TrySendTrasactionsToBank(GetParams(taskParamsJson).Ids, out errors);

        /// <summary>Sends again the transfers of the banking batch the parameters name.</summary>
        public bool TrySendBankingBatchToBank(Type handlerType, string taskParamsJson, out IList<(long, string)> errors) =>
            TrySendTrasactionsToBank(BatchRepo.Value.Get(GetParams(taskParamsJson).Id).Transfers.OfType<T>().Select(t => t.Id).ToList(), out errors);

        public void GetBankingBatchStatus(Type hType, string taskParamsJson) => GetBankingStatusFor(GetParams(taskParamsJson).Id, hType);

        public void GetBankingStatusFor(long batchId, Type serviceType)
        {
            using (var statusHelper = IocContainer.Get<ISCServiceTransactionStatusHelper<T, TParticipants, TProperties>>())
            {
                if (!statusHelper.TryGetBankingStatus(batchId, null, out var errMessage))
                    throw new BLException(errMessage);
            }
        }

        private static BatchTasksParams<long> GetParams(string taskParamsJson) => JsonConvert.DeserializeObject<BatchTasksParams<long>>(taskParamsJson);
    }
}
