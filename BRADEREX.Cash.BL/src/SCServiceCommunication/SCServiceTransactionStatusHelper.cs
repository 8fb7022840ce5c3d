/*
 * Answers whether a banking batch has a status in the DTS service, either by batch id or through a
 * transaction's batch, and can poll until the batch stops being in progress. Each status request
 * runs inside a session transaction and goes through a DTSgetBankingStatus processor resolved from
 * the container. Polling runs under the wait-and-retry policy from ServicePolicies, whose retry
 * callback writes "RetryNumber" into the shared Context that this helper reads.
 */
using Castle.Core.Logging;
using Castle.MicroKernel;
using NHibernate;
using MiroLin.BL;
using MiroLin.Tools;
using Polly;
using System;
using System.Linq;
using System.Net.Http;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    public class SCServiceTransactionStatusHelper<T, TParticipants, TProperties> : BaseSCServiceCommunicationHelper<T, TParticipants, TProperties>,
        ISCServiceTransactionStatusHelper<T, TParticipants, TProperties>
        where T : PaymentTransferBase<TParticipants, TProperties>, new()
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        /// <summary>
        /// A missing transaction or one without a banking batch gives batch id 0, which is still
        /// passed on to the status call.
        /// </summary>
        public bool TryGetBankingStatusByTrn(long trnId, string token, out string errorMessage) =>
            TryGetBankingStatus(TrnRepo.Value.Get(trnId, EagerLoadingMode.None)?.BankingBatch?.Id ?? 0, token, out errorMessage);

        /// <summary>
        /// True only when the processor call succeeded and returned a batch state.
        /// </summary>
        public bool TryGetBankingStatus(long batchId, string token, out string errorMessage) =>
            GetBankingBatchState(batchId, token, out errorMessage) != null;

        /// <summary>
        /// Returns true when the last status call left no error message. It returns false when the
        /// policy runs out of retries while the service still reports "IN PROGRESS".
        /// </summary>
        public bool TryGetBankingStatusEx(long batchId, string batchNumber, string token, out string errorMessage)
        {
            string errMessage = null;
            ISyncPolicy<BankingBatchStatusResult> policy = ServicePolicies.GetTrnStatusResultPolicy();
            Context policyContext = new Context();
            // This literal must match ServicePolicies.RETRY_IDENTIFIER, because the retry callback
            // reads the key with the indexer and throws if it is missing.
            policyContext.Add("FirstBatchTransactionId", batchNumber);
            policy.Execute(context =>
                {
                    // The key is only added by the policy's retry callback. The first run skips
                    // the call and reports in progress, so the first real request comes after the
                    // 10-second wait. At most five requests follow, with about 30 seconds of
                    // waiting in total.
                    if (!context.TryGetValue("RetryNumber", out _))
                    {
                        // First call don't make DTS call
                        return new BankingBatchStatusResult { IsInProgress = true };
                    }

                    BankingBatchState bankingBatchState = GetBankingBatchState(batchId, token, out errMessage);
                    // Polling continues while any transaction's status does not contain "error" in
                    // any letter case and is not "TrnGenerated". For example, ["TrnGenerated",
                    // "Sent"] keeps polling, while ["TrnGenerated", "Error x"] stops.
                    return new BankingBatchStatusResult
                    {
                        IsInProgress = string.CompareOrdinal(errMessage, "IN PROGRESS") == 0 || (bankingBatchState?.trn_list.Any(t =>
                            t.BankingStatus.ToLowerInvariant().IndexOf("error", StringComparison.InvariantCulture) < 0
                            && string.CompareOrdinal(t.BankingStatus, "TrnGenerated") != 0
                        ) ?? false)
                    };
                }, 
                policyContext.WithLogger(Log, "'Send and get transaction status'"));
            // After the policy finishes, errMessage holds the message from the last request only.
            errorMessage = errMessage;
            return string.IsNullOrWhiteSpace(errorMessage);
        }

        /// <summary>
        /// The lambda cannot assign out parameters, so it writes to captured locals that are copied
        /// out after the transaction.
        /// </summary>
        private BankingBatchState GetBankingBatchState(long batchId, string token, out string errorMessage)
        {
            BankingBatchState bankingBatchState = null;
            string errMessage = null;
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                // The named Arguments are matched to the processor's constructor parameters by
                // name when the container resolves it.
                var arguments = new Arguments {{"httpClient", HttpClient}, {"scsSettings", SCSrvSettings}, {"ctx", SCServeceCommunicationContext.GettingStatus}, {"log", Log}};
                using DTSgetBankingStatus<T> processor = IocContainer.Instance.Resolve<DTSgetBankingStatus<T>>(arguments);
                processor.SetToken(token);
                if (processor.TryPerformDTScall(new[] { batchId }))
                {
                    bankingBatchState = processor.BankingBatchState;
                }
                // The error message is copied whether or not the call succeeded, while the state
                // is kept only on success.
                errMessage = processor.ErrorMessage;
            });
            errorMessage = errMessage;
            return bankingBatchState;
        }
    }
}
