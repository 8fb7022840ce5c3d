using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using Castle.Core.Logging;
using MiroLin.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using Newtonsoft.Json;
using NHibernate.Util;
using Polly;
using Polly.Retry;
using MiroLin.Tech.BL.FCS;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    /// <summary>
    /// Base class for Data transfer calls, that requires authentication from different services
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <typeparam name="TError"></typeparam>
    internal abstract class DTServiceAuthCommunicationBase<T, TResult, TError> : DisposableBase where T : PaymentTransferBase, new()
                                                                                                where TResult : class, IResultBase<TError>
                                                                                                where TError : ErrorBase
    {
        #region Fields

        /// <summary>
        /// The HTTP client
        /// </summary>
        protected readonly HttpClient _httpClient;
        /// <summary>
        /// The communication context
        /// </summary>
        private readonly SCServeceCommunicationContext _communicationContext;
        /// <summary>
        /// The log
        /// </summary>
        protected readonly ILogger _log;
        /// <summary>
        /// Services settings
        /// </summary>
        protected readonly Lazy<SCServiceSettings> _scsServiceSettings;
        /// <summary>
        /// Object used for lock in authentication
        /// </summary>
        private readonly object _lockObjAuth = new object();
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the DTS service settings.
        /// </summary>
        /// <value>
        /// The SCS service settings.
        /// </value>
        protected SCServiceSettings SCSrvSettings => _scsServiceSettings.Value;

        /// <summary>
        /// SCAS token
        /// </summary>
        protected internal string Token { get; protected set; }

        /// <summary>
        /// Error message
        /// </summary>
        protected internal string ErrorMessage { get; protected set; }

        /// <summary>
        /// The payment transfer repository
        /// </summary>
        public Lazy<IRepository<PaymentTransferBase, long>> PayTrnRepo { get; set; }
        /// <summary>
        /// Gets the payment transaction repository.
        /// </summary>
        /// <value>
        /// The payment transaction repository.
        /// </value>
        protected IRepository<PaymentTransferBase, long> PayTransferRepository => PayTrnRepo.Value;

        /// <summary>
        /// The trn repo
        /// </summary>
        public Lazy<IRepository<T, long>> TrnRepo { get; set; }
        /// <summary>
        /// Gets the transaction repo.
        /// </summary>
        /// <value>
        /// The transaction repository.
        /// </value>
        protected IRepository<T, long> TransferRepository => TrnRepo.Value;

        /// <summary>
        /// The batch repo
        /// </summary>
        public Lazy<IRepository<BankingBatch, long>> BatchRepo { get; set; }
        /// <summary>
        /// Gets the batch repository.
        /// </summary>
        protected IRepository<BankingBatch, long> BatchRepository => BatchRepo.Value;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DTServiceAuthCommunicationBase{T, TResult, TError}"/> class.
        /// </summary>
        /// <param name="httpClient">The HTTP client.</param>
        protected DTServiceAuthCommunicationBase(HttpClient httpClient, Lazy<SCServiceSettings> scsSettings, SCServeceCommunicationContext ctx, ILogger log)
        {
            _httpClient = httpClient;
            _scsServiceSettings = scsSettings;
            _communicationContext = ctx;
            _log = log;
        }

        #endregion Constructor

        /// <summary>
        /// Prepares the data for the service call.
        /// </summary>
        /// <param name="ids">The transfer ids.</param>
        /// <param name="dataCount">The count of the transfers to send.</param>
        /// <returns></returns>
        protected abstract bool TryPrepareDataForCommunication(IReadOnlyCollection<long> ids, out int dataCount);

        /// <summary>
        /// Performs the service call.
        /// </summary>
        /// <returns>Response message</returns>
        protected abstract HttpResponseMessage DoDTScall();

        /// <summary>
        /// Processes the successful results.
        /// </summary>
        /// <param name="result">The result.</param>
        protected abstract void ProcessResults(TResult result);

        /// <summary>
        /// Processes the failed results.
        /// </summary>
        /// <param name="result">The result.</param>
        protected abstract void ProcessErrResults(TResult result);

        protected override void DisposeManaged()
        {
            // release the dependencies
            if (TrnRepo.IsValueCreated)
            {
                TrnRepo = null;
            }

            if (PayTrnRepo.IsValueCreated)
            {
                PayTrnRepo = null;
            }

            if (BatchRepo.IsValueCreated)
            {
                BatchRepo = null;
            }
        }

        /// <summary>
        /// for test purposes only - Sets the token.
        /// </summary>
        /// <param name="token">The token.</param>
        internal void SetToken(string token)
        {
            Token = token;
        }

        /// <summary>
        /// Performs the DTS call.
        /// </summary>
        /// <param name="ids">The transfer ids.</param>
        /// <returns></returns>
        public virtual bool TryPerformDTScall(IReadOnlyCollection<long> ids)
        {
            // prepare the data for the service call
            int calltrnCount;
            if (!TryPrepareDataForCommunication(ids, out calltrnCount))
            {
                return false;
            }

            // check if there are any transfers to send
            if (calltrnCount == 0)
            {
                // success
                return true;
            }

            var httpService = DoDTScall();
            if (httpService == null)
            {
                return false;
            }

            // the call stores the banking batches and files itself: their create and update, always denied to a user, are the program's
            var rights = IocContainer.Get<IFunctionalRightProcessor>();
            using var batches = rights.TemporaryEnableRightsFor<BankingBatch>(SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst);
            using var files = rights.TemporaryEnableRightsFor<BankingFile>(SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst);
            // try to read the response 
            TResult result;
            bool hasResult;
            using (httpService)
            {
                hasResult = TryGetResultFromResponse(httpService, out result);
            }

            if (!hasResult)
            {
                // update the transfer for failure - with details
                ProcessErrResults(result);
                return false;
            }

            // update the transfer as sent - with details
            ProcessResults(result);
            return true;
        }

        /// <summary>
        /// Tries the get result from response.
        /// </summary>
        /// <param name="httpResponse">The HTTP response.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        internal bool TryGetResultFromResponse(HttpResponseMessage httpResponse, out TResult result)
        {
            string errorMessage;
            var hasResult = TryGetServiceResult<TResult, TError>(httpResponse, out result, out errorMessage);
            ErrorMessage = errorMessage;
            return hasResult;
        }

        /// <summary>
        /// Gets the service result.
        /// </summary>
        /// <typeparam name="TSrvResult">The type of the srv result.</typeparam>
        /// <typeparam name="TSrvError">The type of the srv error.</typeparam>
        /// <param name="httpResponse">The HTTP response.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private bool TryGetServiceResult<TSrvResult, TSrvError>(HttpResponseMessage httpResponse, out TSrvResult result, out string errorMessage)
                                            where TSrvResult : class, IResultBase<TSrvError>
                                            where TSrvError : ErrorBase
        {
            result = default(TSrvResult);
            // the content read anew for the log (the deserializer closes its stream); the login answer holds the token and is not logged
            string ResponseForLog() => typeof(TSrvResult) == typeof(LoginResult) ? null : httpResponse.Content.ReadAsStringAsync().Result;
            var stream = httpResponse.Content.ReadAsStreamAsync();
            Stream responseStram;
            if (!httpResponse.IsSuccessStatusCode)
            {
                errorMessage = SR.ErrWebResponseWasNotSuccessful + " StatusCode: " + httpResponse.StatusCode.ToStringEnumVal() + ": " + httpResponse.ReasonPhrase;
                if (_log.IsDebugEnabled && XCServiceCommunicationUtility.IsDebugMode())
                {
                    using (var reader = new StreamReader(stream.Result))
                    {
                        XCServiceCommunicationUtility.LogDebug(_log, "StatusCode: " + httpResponse.StatusCode.ToStringEnumVal() + ": " + reader.ReadToEnd());
                    }
                }

                return false;
            }

            responseStram = stream.Result;
            try
            {
                result = XCServiceCommunicationUtility.DeserializeObject<TSrvResult>(responseStram);

                // the login result holds the authorization token and is not logged
                if (_log.IsDebugEnabled && XCServiceCommunicationUtility.IsDebugMode() && !(result is LoginResult))
                {
                    XCServiceCommunicationUtility.LogDebug(_log, "response: " + JsonConvert.SerializeObject(result, Formatting.Indented));
                }
            }
            catch (AggregateException ex)
            {
                errorMessage = SR.ErrServiceResponseFormatIsNotCorrect;
                if (XCServiceCommunicationUtility.IsDebugMode())
                {
                    XCServiceCommunicationUtility.LogInfo(_log, string.Format("for JSON: {0}", ResponseForLog()));
                    XCServiceCommunicationUtility.LogDebug(_log, "Response parse fail with exception", ex.InnerException);
                }

                return false;
            }
            catch (Exception ex)
            {
                errorMessage = SR.ErrServiceResponseFormatIsNotCorrect;
                if (XCServiceCommunicationUtility.IsDebugMode())
                {
                    XCServiceCommunicationUtility.LogInfo(_log, string.Format("for JSON: {0}", ResponseForLog()));
                    XCServiceCommunicationUtility.LogDebug(_log, "Response parse fail with exception", ex);
                }

                return false;
            }

            var errNumber = result.Error.Number;
            if (errNumber != 0)
            {
                errorMessage = XCServiceCommunicationUtility.GetDTSmessage(SR.ServiceResponse + " " + result.Error.Description);
                XCServiceCommunicationUtility.LogError(_log, "Service call return error!");
                XCServiceCommunicationUtility.LogWarn(_log, "Service call error: " + (errNumber.HasValue ? errNumber.Value.ToStringInvariant() : null) + "; description: " + errorMessage);
                return false;
            }

            XCServiceCommunicationUtility.LogInfo(_log, "Service call successful!");
            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Posts the request.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="content">The content.</param>
        /// <returns>Response message</returns>
        /// <exception cref="System.ArgumentException"></exception>
        protected HttpResponseMessage PostRequest(string url, object content, ILogger log)
        {
            return XCServiceCommunicationUtility.PostRequest(_httpClient, url, Token, content, log, SCSrvSettings.XCSUserName.ToUpperInvariant(), SCSrvSettings.XCSPayFormatWorkgroup);
        }

        /// <summary>
        /// Save the transaction send failure details.
        /// </summary>
        /// <param name="trns">The trns.</param>
        /// <param name="errorStatus">The error status.</param>
        protected void SaveTrnOnFailure(IEnumerable<T> trns, PaymentTransactionStatus? errorStatus)
        {
            XCServiceCommunicationUtility.SaveTrnOnFailure(TransferRepository, trns, errorStatus, _communicationContext, ErrorMessage);
        }

        /// <summary>
        /// Service authentication call
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="workgroup">The pay workgroup.</param>
        /// <returns>
        /// Response message
        /// </returns>
        protected HttpResponseMessage Authenticate(string url, string userName, string password, string workgroup)
        {
            XCServiceCommunicationUtility.LogInfo(_log, "Authenticating");
            password = Convert.ToBase64String(Encoding.UTF8.GetBytes(password));
            var content = new
            {
                AuthClass = "STANDARD_AUTH",
                UserName = userName,
                Password = password,
                Workgroup = workgroup,
                UserType = "SXA"
            };

            // specific setting source
            return XCServiceCommunicationUtility.PostRequest(_httpClient, url + "/login", content, _log, null);
        }

        /// <summary>
        /// Try to perform authentication.
        /// </summary>
        /// <param name="scasUrl">The scas URL.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="workgroup">The workgroup.</param>
        /// <param name="result">The token or the error message.</param>
        /// <returns></returns>
        protected bool TryAuthenticate(string scasUrl, string userName, string password, string workgroup, out string result)
        {
            lock (_lockObjAuth)
            {
                try
                {
                    // check if token is not cashed
                    var pass = DTSServiceAuthData.GetPassword();
                    string token;
                    if (String.CompareOrdinal(password, pass) == 0 && DTSServiceAuthData.TryGetAuthToken(userName, scasUrl, out token))
                    {
                        result = token;
                        return true;
                    }

                    // authenticate
                    LoginResult authResult;
                    try
                    {
                        using (var httpService = Authenticate(scasUrl, userName, pass, workgroup))
                        {
                            // read the response 
                            XCServiceCommunicationUtility.LogInfo(_log, "Geting Sage service Authentication result");
                            if (!TryGetServiceResult<LoginResult, Error>(httpService, out authResult, out result))
                            {
                                return false;
                            }
                        }
                    }
                    catch (AggregateException ex)
                        when (ex.InnerException is WebException)
                    {
                        var webEx = ex.InnerException as WebException;
                        result = webEx.Message;
                        XCServiceCommunicationUtility.ProcessWebException(webEx, _log);
                        return false;
                    }
                    catch (WebException ex)
                    {
                        result = ex.Message;
                        XCServiceCommunicationUtility.ProcessWebException(ex, _log);
                        return false;
                    }

                    result = authResult.Authorization;

                    // save the token
                    DTSServiceAuthData.SetToken(userName, result);
                }
                finally
                {
                    // reset the authanticated user
                    DTSServiceAuthData.AuthanticationData.ClearCachedUser();
                    DTSServiceAuthData.ReleaseToken();
                }
            }

            return true;
        }

        /// <summary>
        /// Try to get token by SCSsettings
        /// </summary>
        /// <returns>
        ///   <c>true</c> if token is retrieved from DTS; otherwise, <c>false</c>.
        /// </returns>
        private bool TryGetTokenByOverridenSettings(out string resultMessage)
        {
            var userName = SCSrvSettings.XCSUserName;
            var password = SCSrvSettings.XCSUserPassword;
            var workGroup = SCSrvSettings.XCSPayFormatWorkgroup;
            var url = SCSrvSettings.SCAServicePath;
            try
            {
                return TryAuthenticate(url, userName, password, workGroup, out resultMessage);
            }
            // inner exceptions only are accepted from the repository calls
            catch (AggregateException ex)
            {
                resultMessage = ex.InnerException?.Message ?? ex.Message;
                XCServiceCommunicationUtility.LogFatal(_log, "Sage services communication failed!");
                if (XCServiceCommunicationUtility.IsDebugMode())
                {
                    XCServiceCommunicationUtility.LogDebug(_log, "Sage services communication error", ex);
                }

                return false;
            }
            catch (Exception ex)
            {
                resultMessage = ex.Message;
                XCServiceCommunicationUtility.LogFatal(_log, "Sage services communication failed!");
                if (XCServiceCommunicationUtility.IsDebugMode())
                {
                    XCServiceCommunicationUtility.LogDebug(_log, "Sage services communication error", ex);
                }

                return false;
            }
        }

        /// <summary>
        /// Try to get token by FCSsettings
        /// </summary>
        /// <returns>
        ///   <c>true</c> if token is retrieved from DTS; otherwise, <c>false</c>.
        /// </returns>
        private bool TryGetTokenByDefaultSettings(out string token)
        {
            var userName = SCSrvSettings.XCSUserName;
            var scasUrl = SCSrvSettings.SCAServicePath;

            lock (_lockObjAuth)
            {
                try
                {
                    // check if valid token is cashed
                    if (DTSServiceAuthData.TryGetAuthToken(userName, scasUrl, out token))
                    {
                        return true;
                    }

                    var fcs5Client = FCS5Client.GetNewClient(ConfigProvider.TenantsConfig.FCSWorkgroup);
                    token = fcs5Client.LoggedUserToken;
                    DTSServiceAuthData.SetToken(userName, token);
                    return true;
                }
                finally
                {
                    // reset the authanticated user
                    DTSServiceAuthData.AuthanticationData.ClearCachedUser();
                    DTSServiceAuthData.ReleaseToken();
                }
            }
        }

        /// <summary>
        /// Try to get authentication from SCAS
        /// </summary>
        /// <throws>
        /// WebException, DbException, ConfigurationException, ArgumentException - depending on the method
        /// implementation
        /// </throws>
        /// <returns>
        ///   <c>true</c> if token is set; otherwise, <c>false</c> - means, that the transaction is sent by
        ///   Offline mode
        /// </returns>
        protected bool TryGetAuthentication(out string resultMessage)
        {
            bool isDefaultSCSAuthentication = FCS5Client.IsUsed && !SCSrvSettings.IsOverrideDefault;
            var validSCSSettings = IsAppSettingsValid(isDefaultSCSAuthentication, out resultMessage);
            if (validSCSSettings == false)
            {
                return false;
            }

            if (!isDefaultSCSAuthentication)
            {
                return TryGetTokenByOverridenSettings(out resultMessage);
            }

            return TryGetTokenByDefaultSettings(out resultMessage);
        }

        /// <summary>
        /// Are user settings ok
        /// </summary>
        /// <returns>
        ///   <c>true</c> if user settings OK; otherwise, <c>false</c> - means, that the transaction is sent
        ///   by Offline mode
        /// </returns>
        private bool IsAppSettingsValid(bool isDefaultSCSAuthentication, out string resultMessage)
        {
            var userName = SCSrvSettings.XCSUserName;
            var password = isDefaultSCSAuthentication ? null : SCSrvSettings.XCSUserPassword;
            var workGroup = SCSrvSettings.XCSPayFormatWorkgroup;
            var sageServicesPath = SCSrvSettings.SCAServicePath;
            var dtServicesPath = SCSrvSettings.SCDTServicePath;

            if (string.IsNullOrWhiteSpace(userName) ||
                    (!isDefaultSCSAuthentication && string.IsNullOrWhiteSpace(password)) ||
                    string.IsNullOrWhiteSpace(workGroup) ||
                    string.IsNullOrWhiteSpace(sageServicesPath) ||
                    string.IsNullOrWhiteSpace(dtServicesPath))
            {
                resultMessage = SR.ErrXSCServiceSettingsAreWrong;
                return false;
            }

            resultMessage = null;
            return true;
        }

        /// <summary>
        /// Does authenticated action impl.
        /// </summary>
        /// <param name="trnList">The trn list.</param>
        /// <param name="authErrorStatus">The auth error status.</param>
        /// <param name="errorStatus">The error status.</param>
        /// <param name="action">The action.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">action</exception>
        private HttpResponseMessage DoTryAuthenticatedActionImpl(IReadOnlyCollection<T> trnList, PaymentTransactionStatus? authErrorStatus, PaymentTransactionStatus? errorStatus, Func<HttpResponseMessage> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            ErrorMessage = null;
            string resultMessage;
            try
            {
                // check for existing authorized user
                var hasStoredUser = DTSServiceAuthData.IsTokenSet();
                if (hasStoredUser && !string.IsNullOrWhiteSpace(Token))
                {
                    return action.Invoke();
                }

                // check for existing authentication in FCS
                // web service authentication
                if (TryGetAuthentication(out resultMessage))
                {
                    Token = resultMessage;
                    return action.Invoke();
                }

                ErrorMessage = resultMessage;
                XCServiceCommunicationUtility.SaveTrnOnFailure(TransferRepository, trnList, authErrorStatus, _communicationContext, ErrorMessage);
            }
            // inner exceptions only are accepted from the repository calls
            catch (AggregateException ex)
                when (ex.InnerException is WebException)
            {
                var webEx = ex.InnerException as WebException;
                ErrorMessage = webEx.Message;
                XCServiceCommunicationUtility.SaveTrnOnFailure(TransferRepository, trnList, errorStatus, _communicationContext, ErrorMessage);
                XCServiceCommunicationUtility.ProcessWebException(webEx, _log);
                return null;
            }
            // other exceptions are accepted, if it's webexception - mark the transactions
            catch (WebException ex)
            {
                ErrorMessage = ex.Message;
                XCServiceCommunicationUtility.SaveTrnOnFailure(TransferRepository, trnList, errorStatus, _communicationContext, ErrorMessage);
                XCServiceCommunicationUtility.ProcessWebException(ex, _log);
                return null;
            }

            return null;
        }

        /// <summary>
        /// Communication with retry strategy
        /// </summary>
        /// <param name="trnList">The trns to be send</param>
        /// <param name="authErrorStatus">The authentication error status.</param>
        /// <param name="errorStatus">The error status.</param>
        /// <param name="action">The dts web service call function</param>
        /// <returns>response message</returns>
        /// <exception cref="System.ArgumentNullException">action</exception>
        protected HttpResponseMessage DoTryAuthenticatedAction(IReadOnlyCollection<T> trnList, PaymentTransactionStatus? authErrorStatus, PaymentTransactionStatus? errorStatus, Func<HttpResponseMessage> action, string logString)
        {
            var retryPolicy = ServicePolicies.GetServiceAuthPolicy();

            Func<Context, HttpResponseMessage> action2 = _ => DoTryAuthenticatedActionImpl(trnList, authErrorStatus, errorStatus, action);

            var pollyContext = new Context();
            pollyContext.Add("UserName", SCSrvSettings.XCSUserName);
            pollyContext.Add("FirstBatchTransactionId", trnList.First().GeneralInfo.TrnNumber);
            return retryPolicy.Execute(action2, pollyContext.WithLogger(_log, logString));
        }
    }
}
