using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Net.Http;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using BRADEREX.Cash.BL.Setup.Payment;
using Castle.Core.Logging;
using Castle.MicroKernel;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    /// <summary>
    /// Sends transfers to the Sage DTS service in a new banking batch. After a failed send (isAnyTransactionWrong) the
    /// service is first asked which of the failed transfers it already has: their batches come back in SentBatch and
    /// only the others are sent again. The batch is stored once the service has taken it (a batch holds its job id).
    /// </summary>
    internal class DTSsendTransactions<T, TParticipants, TProperties> : DTServiceAuthCommunicationBase<T, SendResult, Error>
        where T : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, IEntityWithWarnings, new()
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        private const string SCDT_SERVICE_SEND_BATCH = "sendbatch";

        private readonly bool _isAnyTransactionWrong;
        private readonly SCServeceCommunicationContext _ctx;
        private BankingBatch _batch;
        private List<T> _toSend;

        public DTSsendTransactions(HttpClient httpClient, Lazy<SCServiceSettings> scsSettings,
                                   SCServeceCommunicationContext ctx, ILogger log, bool isAnyTransactionWrong)
            : base(httpClient, scsSettings, ctx, log)
        {
            _ctx = ctx;
            _isAnyTransactionWrong = isAnyTransactionWrong;
        }

        /// <summary>The transfers put in the batch to send (saved by the caller).</summary>
        internal IList<T> Transactions { get; private set; } = ImmutableList<T>.Empty;

        /// <summary>Batches of the transfers the service already had; null when none.</summary>
        internal IList<BankingBatch> SentBatch { get; private set; }

        protected override bool TryPrepareDataForCommunication(IReadOnlyCollection<long> ids, out int dataCount)
        {
            dataCount = 0;
            List<T> toSend;
            if (_isAnyTransactionWrong)
            {
                var ctorParams = new Arguments { { "httpClient", _httpClient }, { "scsSettings", _scsServiceSettings }, { "ctx", _ctx }, { "log", _log } };
                using (var check = IocContainer.Instance.Resolve<DTSalreadySentTrnCheck<T>>(ctorParams))
                {
                    var ok = check.TryPerformDTScall(ids);
                    ErrorMessage = check.ErrorMessage;
                    if (!ok) return false;
                    SentBatch = check.GetSentBankingBatches();
                    toSend = check.Transactions.Select(e => e.Entity).ToList();
                }
            }
            else
            {
                var transfers = TransferRepository.GetWithExtenders(ids, EagerLoadingMode.FirstLevelRelations).Select(e => e.Entity).ToList();
                toSend = transfers.Where(t => t.LifecycleStatus == PaymentTransactionStatus.Ready && !t.HasWarnings).ToList();
                foreach (var t in transfers.Except(toSend)) // refused as they are: their state stays
                    ErrorMessage = t.HasWarnings ? SR.ErrTransferWithWarningsCannotBeSentToBank : SR.ErrTransferHasWrongStatusToBeSentToBank;
                if (transfers.Count < ids.Count)
                    ErrorMessage += SR.ErrTransferDoesNotHaveEnoghRights;
            }

            if (toSend.Count == 0)
                return ErrorMessage == null;

            _batch = BatchRepository.CreateNewTemplate();
            _batch.Status = BankingBatchStatus.Generated;
            _batch.Number = IocContainer.Get<BRADEREX.GeneralSetup.BL.IEntityEnumeratorBL>().GetEntityNumber<BankingBatch>(BankingBatch.NUM_CODE, "yyyyMMdd"); // as its repository numbers it
            foreach (var t in toSend)
                t.LifecycleStatus = PaymentTransactionStatus.Sending;
            _toSend = toSend;
            Transactions = toSend;
            dataCount = toSend.Count;
            return true;
        }

        protected override HttpResponseMessage DoDTScall()
        {
            var trnList = _toSend.AsReadOnlyCollection();
            return DoTryAuthenticatedAction(trnList, PaymentTransactionStatus.SendError, PaymentTransactionStatus.SendError, () =>
            {
                XCServiceCommunicationUtility.LogInfo(_log, "Sending transactions to Sage DTS service");
                // Each transfer goes in the JSON form its mapping profile gives it.
                var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
                var jsonType = mapper.ConfigurationProvider.GetAllTypeMaps()
                    .First(m => m.SourceType == typeof(T) && typeof(PaymentTransferBaseJson).IsAssignableFrom(m.DestinationType)).DestinationType;
                var content = new { batchTransactionNumber = _batch.Number, SXA = trnList.Select(t => mapper.Map(t, typeof(T), jsonType)).ToList() };
                return PostRequest(SCSrvSettings.SCDTServicePath + "/" + SCDT_SERVICE_SEND_BATCH, content, _log);
            }, "'Send transactions'");
        }

        /// <summary>The service took the batch: it is stored with its job id and its transfers, for following its banking status.</summary>
        protected override void ProcessResults(SendResult result)
        {
            foreach (var t in _toSend)
            {
                _batch.Transfers.Add(t);
                // Send time is stored in UTC, and the sender is the user of the current session, as for a transfer the service already had.
                t.SendingDateTime = DateTimeHelper.UtcNow;
                t.SentBy = IocContainer.Get<IUserRepository>().GetProxy(IocContainer.Get<IUserSession>().CurrentUserId);
            }
            _batch.IdServiceJob = result.IdJob;
            _batch = BatchRepository.Update(_batch);
            using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit"))
            using (MiroLin.BL.ActionContext.ActionAggregator.NotifyObserver(typeof(T), SCServeceCommunicationContext.Send))
                PayTransferRepository.Update(_toSend);
        }

        /// <summary>The service took nothing: the transfers keep the error, and no batch is stored.</summary>
        protected override void ProcessErrResults(SendResult result)
        {
            foreach (var t in _toSend)
            {
                t.LifecycleStatus = PaymentTransactionStatus.SendError;
                t.Warnings = XCServiceCommunicationUtility.GetErrorMessageToStore(ErrorMessage);
            }
        }
    }
}
