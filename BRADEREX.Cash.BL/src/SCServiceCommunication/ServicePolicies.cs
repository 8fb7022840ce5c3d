/*
 * Builds the Polly policies used for DTS calls: a one-time retry after a 403 response, and a
 * wait-and-retry for polling batch status. Both callbacks log through the logger stored in the
 * Context by ContextExtensions. The status policy writes the retry number into the Context so that
 * the polled delegate can tell its first run from later ones.
 */
using MiroLin.Tools;
using Polly;
using System;
using System.Net;
using System.Net.Http;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    internal static class ServicePolicies
    {
        public const string USER_NAME = "UserName";
        public const string RETRY_NUMBER = "RetryNumber";
        public const string RETRY_IDENTIFIER = "FirstBatchTransactionId";

        /// <summary>
        /// The entry for retry n is at index n-1, so the array needs at least as many entries as
        /// the retry count of 5.
        /// </summary>
        public static readonly TimeSpan[] _statusGettingWaitTimeArr =
        {
            TimeSpan.FromSeconds(10.0), 
            TimeSpan.FromSeconds(5.0), 
            TimeSpan.FromSeconds(5.0), 
            TimeSpan.FromSeconds(5.0), 
            TimeSpan.FromSeconds(5.0),
        };

        /// <summary>
        /// Serializes clearing the token and the cached user when several calls get 403 at the same
        /// time.
        /// </summary>
        private static readonly object _lockObj = new object();

        /// <summary>
        /// A null response is not handled, because its status compares as not equal to Forbidden.
        /// </summary>
        public static ISyncPolicy<HttpResponseMessage> GetServiceAuthPolicy() =>
            Policy.HandleResult<HttpResponseMessage>(r => r?.StatusCode == HttpStatusCode.Forbidden)
            .Retry(1, (_, __, context) => {
                lock(_lockObj)
                {
                    // The Context must already hold USER_NAME; the indexer throws if the key is
                    // missing. The stored token is set to null before the single retry runs.
                    DTSServiceAuthData.SetToken(context[USER_NAME].ToString(), null);
                    DTSServiceAuthData.AuthanticationData.ClearCachedUser();
                }
                context.TryGetValue(RETRY_IDENTIFIER, out object reporter);
                context.GetLogger()?.Warn($"Authentication retry for {context.GetLoggedAction()} action of batch starting with '{reporter ?? string.Empty}' transaction.");
            });


        /// <summary>
        /// Polly runs this callback before each retry delegate, so RETRY_NUMBER is 1 to 5 when the
        /// delegate reads it.
        /// </summary>
        public static ISyncPolicy<BankingBatchStatusResult> GetTrnStatusResultPolicy() => 
            Policy.HandleResult<BankingBatchStatusResult>(r => r.IsInProgress)
            .WaitAndRetry(5, retryAttempt => _statusGettingWaitTimeArr[retryAttempt - 1], (_, timeSpan, retryNumber, context) =>
            {
                context[RETRY_NUMBER] = retryNumber;
                // The indexer throws if RETRY_IDENTIFIER was never added; the ?? only covers a
                // null value.
                context.GetLogger()?.Warn($"Get '{context[RETRY_IDENTIFIER] ?? string.Empty}' banking batch transactions Status retry number {retryNumber.ToStringInvariant()} ({timeSpan.ToString()} waiting time) for {context.GetLoggedAction()} action.");
            });
    }
}
