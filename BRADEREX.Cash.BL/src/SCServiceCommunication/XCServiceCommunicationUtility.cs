/*
 * Shared helpers for the service communication layer. They prefix and truncate messages for
 * storage, mark payment transfers as failed and persist them, and log with a fixed tag. They also
 * move JSON through streams and send a blocking HTTP POST that turns transport failures into
 * WebException. Detailed debug output, covering request bodies and web error details, appears only
 * when the logger has debug enabled and IsDebugMode matches today. DoTryUpdateBankingBatchs runs a
 * caller's action and, if it throws, resets the affected transfers in memory.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using Castle.Core.Logging;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    internal static class XCServiceCommunicationUtility
    {
        internal const string LOG_PREFIX_TAG = "[SCServiceCommunication] ";

        /// <summary>
        /// IsDebugMode reads the same key through an identical string literal, so renaming the key
        /// means changing both places.
        /// </summary>
        private const string XSC_SRVICE_COMMUNICATION_DEBUG = "XSCsrviceCommunicationDebug";

        private const string DTS_MSG_PREFIX_TAG = "[DTS] ";

        private const string SXA_MSG_PREFIX_TAG = "[SXA] ";

        /// <summary>
        /// Caps stored text at 500 characters, and a null message returns null. For example, a
        /// 620-character message keeps its first 500 characters, while a 40-character one comes
        /// back whole.
        /// </summary>
        internal static string GetErrorMessageToStore(string message)
        {
            return message?.Substring(0, Math.Min(message.Length, 500));
        }

        /// <summary>
        /// The prefix is added before truncating, so its characters count toward the 500-character
        /// limit.
        /// </summary>
        internal static string GetSXAmessageToStore(string message)
        {
            return GetErrorMessageToStore(GetSXAmessage(message));
        }

        internal static string GetSXAmessage(string message)
        {
            // A null, empty or whitespace message is returned unchanged with no tag, so a missing
            // message stays missing.
            return string.IsNullOrWhiteSpace(message) ? message : SXA_MSG_PREFIX_TAG + message;
        }

        internal static string GetDTSmessage(string message)
        {
            return string.IsNullOrWhiteSpace(message) ? message : DTS_MSG_PREFIX_TAG + message;
        }

        /// <summary>
        /// Works on a materialized list and does nothing for null or empty input. Status is
        /// overwritten only when errorStatus has a value, while every item gets the same truncated,
        /// tagged warning. The single Update call runs inside a "TransactionStatusEdit" operation
        /// context and an observer notification scope for T, and both are disposed only after the
        /// update finishes.
        /// </summary>
        internal static void SaveTrnOnFailure<T>(IRepository<T, long> transferRepository, IEnumerable<T> trns, PaymentTransactionStatus? errorStatus, SCServeceCommunicationContext ctx, string errorMessage) where T : PaymentTransferBase
        {
            List<T> list = ((trns != null) ? trns.ToList() : null);
            if (list == null || list.Count == 0)
            {
                return;
            }
            foreach (T item in list)
            {
                if (errorStatus.HasValue)
                {
                    item.LifecycleStatus = errorStatus.Value;
                }
                item.Warnings = GetSXAmessageToStore(errorMessage);
            }
            Type typeTransaction = typeof(T);
            using (IocContainer.Get<IOprnContext>().AddContext<string>("TransactionStatusEdit", false, null))
            {
                using (MiroLin.BL.ActionContext.ActionAggregator.NotifyObserver(typeTransaction, ctx))
                {
                    transferRepository.Update(list);
                }
            }
        }

        /// <summary>
        /// A null exception is rejected. The fatal line is always written, but the exception and
        /// HTTP status details are logged only in debug mode.
        /// </summary>
        internal static void ProcessWebException(WebException ex, ILogger log)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }
            log.LogFatal("Sage services communication failed!");
            if (!log.IsDebugEnabled || !IsDebugMode())
            {
                return;
            }
            log.LogDebug("Sage services communication error", ex);
            HttpWebResponse httpWebResponse = (HttpWebResponse)ex.Response;
            // The response is null when no HTTP reply arrived, for example on a connect failure,
            // so the status code and description fall back to null.
            log.LogDebug("Sage services communication error: status " + EnumExtensions.ToStringEnum(ex.Status) + " status code: " + (httpWebResponse != null ? EnumExtensions.ToStringEnum(httpWebResponse.StatusCode) : null) + "; status description " + httpWebResponse?.StatusDescription);
        }

        /// <summary>
        /// Returns an empty string without enumerating when info logging is off. Otherwise it joins
        /// transaction numbers with ", ", so three transfers give "A, B, C", and an empty list
        /// gives an empty string.
        /// </summary>
        internal static string GetTransactionsForLog<T>(IEnumerable<T> trnList, ILogger log) where T : PaymentTransferBase
        {
            if (!log.IsInfoEnabled)
            {
                return string.Empty;
            }
            StringBuilder stringBuilder = PooledStringBuilder.Get(512);
            foreach (T trn in trnList)
            {
                stringBuilder.Append(trn.GeneralInfo.TrnNumber).Append(", ");
            }
            // Drops the trailing ", " left by the last item. The length check skips this step when
            // nothing was appended.
            if (stringBuilder.Length >= 2)
            {
                stringBuilder.Length -= 2;
            }
            return PooledStringBuilder.GetStringAndRelease(stringBuilder);
        }

        /// <summary>
        /// The setting must parse as an integer equal to today's day of month from
        /// DateTimeHelper.UtcToday. A value of "17" turns debugging on only on the 17th and again
        /// on the 17th of later months. A missing or non-numeric value always gives false.
        /// </summary>
        internal static bool IsDebugMode()
        {
            string text = ConfigurationManager.AppSettings["XSCsrviceCommunicationDebug"];
            if (!string.IsNullOrWhiteSpace(text) && int.TryParse(text, out var result))
            {
                return result == DateTimeHelper.UtcToday.Day;
            }
            return false;
        }

        /// <summary>
        /// These extension methods add the "[SCServiceCommunication] " tag to every message sent
        /// through them.
        /// </summary>
        internal static void LogInfo(this ILogger log, string message)
        {
            log.Info("[SCServiceCommunication] " + message);
        }

        internal static void LogFatal(this ILogger log, string message)
        {
            log.Fatal("[SCServiceCommunication] " + message);
        }

        internal static void LogDebug(this ILogger log, string message)
        {
            log.Debug("[SCServiceCommunication] " + message);
        }

        internal static void LogDebug(this ILogger log, string message, Exception exception)
        {
            log.Debug("[SCServiceCommunication] " + message, exception);
        }

        internal static void LogWarn(this ILogger log, string message)
        {
            log.Warn("[SCServiceCommunication] " + message);
        }

        internal static void LogError(this ILogger log, string message)
        {
            log.Error("[SCServiceCommunication] " + message);
        }

        internal static void SerializeJsonObjectToStream(object content, Stream stream)
        {
            // Writes UTF-8 without a byte order mark. The writer leaves the stream open so the
            // caller can rewind and send it, and disposing the writer flushes the JSON into the
            // stream.
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, leaveOpen: true))
            {
                using JsonTextWriter jsonWriter = new JsonTextWriter(writer);
                new JsonSerializer().Serialize(jsonWriter, content);
            }
        }

        /// <summary>
        /// Disposing the readers also closes the supplied stream, so it cannot be used after this
        /// call.
        /// </summary>
        internal static TJSONobject DeserializeObject<TJSONobject>(Stream stream)
        {
            using StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            using JsonTextReader jsonReader = new JsonTextReader(reader);
            return new JsonSerializer().Deserialize<TJSONobject>(jsonReader);
        }

        /// <summary>
        /// Serializes the body into memory and sends it synchronously, and logs the full body only
        /// in debug mode. Because the call blocks, failures arrive wrapped in AggregateException.
        /// The catch turns known transport failures into WebException, so callers can handle them
        /// through ProcessWebException.
        /// </summary>
        internal static HttpResponseMessage PostRequest(HttpClient httpClient, string url, object content, ILogger log, Action<HttpContentHeaders> setHeaders = null)
        {
            if (log.IsDebugEnabled && IsDebugMode())
            {
                log.LogDebug("Post request: " + JsonConvert.SerializeObject(content, Formatting.Indented));
            }
            using HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, url);
            // This stream is not disposed here. It is handed to StreamContent, which disposes it
            // along with itself.
            MemoryStream memoryStream = new MemoryStream();
            SerializeJsonObjectToStream(content, memoryStream);
            // Rewinds the stream after writing; without this the content would be read from the
            // end and send an empty body.
            memoryStream.Seek(0L, SeekOrigin.Begin);
            using StreamContent streamContent = new StreamContent(memoryStream);
            streamContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The JSON content type is set first, so the callback can add headers or replace it.
            setHeaders?.Invoke(streamContent.Headers);
            httpRequestMessage.Content = streamContent;
            try
            {
                return httpClient.SendAsync(httpRequestMessage).Result;
            }
            catch (AggregateException ex)
            {
                log.LogDebug("Send async http request failed: ", ex);
                if (ex.InnerException is HttpRequestException { InnerException: WebException innerException })
                {
                    throw innerException;
                }
                // Mono's client reports a refused or failed connection by its socket error instead.
                if (ex.InnerException is HttpRequestException { InnerException: System.Net.Sockets.SocketException socketException })
                {
                    throw new WebException(socketException.Message, socketException, WebExceptionStatus.ConnectFailure, null);
                }
                // Only a cancellation whose token reports a request is reported as a timeout. Any
                // other TaskCanceledException falls through to the plain rethrow.
                if (ex.InnerException is TaskCanceledException ex2 && ex2.CancellationToken.IsCancellationRequested)
                {
                    throw new WebException(SR.ErrNetworkProblemRequestTimedOut, WebExceptionStatus.Timeout);
                }
                // Keeps the original AggregateException for failures that have no mapping.
                throw;
            }
            catch (Exception ex)
            {
                log.LogDebug("Send async http request failed: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Sends the token, user name and workgroup as content headers through the general
        /// overload.
        /// </summary>
        internal static HttpResponseMessage PostRequest(HttpClient httpClient, string url, string token, object content, ILogger log, string userName, string workgroup)
        {
            return PostRequest(httpClient, url, content, log, delegate (HttpContentHeaders headers)
            {
                headers.Add("SageAuth", token);
                headers.Add("SageUser", userName);
                headers.Add("SageWkGrp", workgroup);
            });
        }

        /// <summary>
        /// Returns true when the action completes. If it throws, every transfer in the list loses
        /// its BankingBatch, takes trnStatus and gets the tagged, truncated error as its warning.
        /// These changes are made only in memory, and the method returns false unless
        /// doRaiseException rethrows the original exception. A null list is rejected before the
        /// action runs.
        /// </summary>
        internal static bool DoTryUpdateBankingBatchs(Action action, IReadOnlyCollection<PaymentTransferBase> trnList, PaymentTransactionStatus trnStatus, bool doRaiseException = false)
        {
            if (trnList == null)
            {
                throw new ArgumentNullException("trnList");
            }
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                foreach (PaymentTransferBase item in trnList)
                {
                    item.BankingBatch = null;
                    item.LifecycleStatus = trnStatus;
                    item.Warnings = GetSXAmessageToStore(ex.Message);
                }
                if (doRaiseException)
                {
                    throw;
                }
            }
            return false;
        }
    }
}
