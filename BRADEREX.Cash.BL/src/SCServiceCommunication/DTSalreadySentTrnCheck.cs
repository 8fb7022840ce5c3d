/*
 * Loads payment transfers by id, keeps those in SendError or SendingError status that have no
 * warnings, and marks every other loaded transfer as SendingError with a stored message. The
 * SendError subset is posted by transfer number to a remote service, which reports which of them
 * it already holds. Each one reported as found is removed from the candidate list, attached to a
 * banking batch keyed by the service job id, marked Sent and saved. TryPrepareDataForCommunication
 * fills the fields that DoDTScall and the two result handlers read, so it has to run before them.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using Newtonsoft.Json;
using System.Collections.Immutable;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    /// <summary>
    /// The new() constraint and PaymentTransferBase give access to the lifecycle status, warnings,
    /// transfer number and batch link used throughout.
    /// </summary>
    internal class DTSalreadySentTrnCheck<T> : DTServiceAuthCommunicationBase<T, CheckTrnRefResult, ErrorBase>
        where T : PaymentTransferBase, new()
    {
        #region Constants
        /// <summary>
        /// Appended to the configured service path to form the request URL.
        /// </summary>
        private const string SCDT_CHECK_TRN_IF_SENT = "checktrnref";
        #endregion Constants

        #region Fields

        /// <summary>
        /// Only the valid transfers in SendError status; these are the ones sent to the service.
        /// </summary>
        private IList<T> _trnToBeChecked;
        /// <summary>
        /// Maps each service result item reported as found to its local transfer; stays null until
        /// ProcessResults runs.
        /// </summary>
        private Dictionary<TransactionData, T> _sentTrn;
        /// <summary>
        /// Valid transfers from preparation; ProcessResults removes the ones found as already sent,
        /// leaving those not yet sent.
        /// </summary>
        private IList<EntityWithExtenders<T, long>> _transactions;

        #endregion Fields

		#region Constructors

		public DTSalreadySentTrnCheck([NotNull] HttpClient httpClient,
            [NotNull] Lazy<SCServiceSettings> scsSettings, [NotNull] SCServeceCommunicationContext ctx, Castle.Core.Logging.ILogger log) :
            base(httpClient, scsSettings, ctx, log)
        {
            // Starts empty so the Transactions getter returns an empty list before preparation.
            _transactions = ImmutableList<EntityWithExtenders<T, long>>.Empty;
        }

        #endregion Constructors

        internal List<EntityWithExtenders<T, long>> Transactions
        {
            get
            {
                // Returns a copy, so callers cannot change the internal list.
                return new List<EntityWithExtenders<T, long>>(_transactions);
            }
            private set
            {
                _transactions = value;
            }
        }

        internal List<BankingBatch> GetSentBankingBatches()
        {
            // Null when results were not processed or no transfer was found as sent.
            if (_sentTrn != null && _sentTrn.Count > 0)
            {
                // Distinct because several transfers with the same job id share one batch object.
                return new List<BankingBatch>(_sentTrn.Select(t => t.Value.BankingBatch).Distinct());
            }
            return null;
        }

        protected override bool TryPrepareDataForCommunication(IReadOnlyCollection<long> ids, out int dataCount)
        {
            if (ids == null)
            {
                throw new ArgumentNullException(nameof(ids));
            }
            dataCount = 0;
            var transactions = TransferRepository.GetWithExtenders(ids.AsReadOnlyCollection(), EagerLoadingMode.FirstLevelRelations);
            string errMessage;
            // Rejected transfers have their status and warnings changed in memory only, so they
            // are saved below.
            var trnToBeChecked = GetValidTransactionsToBeSent(transactions, out errMessage);
            // A message means at least one transfer was rejected; for example, with ids 1, 2 and 3
            // where 2 has warnings, 1 and 3 stay valid and only 2 is updated.
            if (!string.IsNullOrWhiteSpace(errMessage))
            {
                var validIds = trnToBeChecked.Select(ewe => ewe.Entity.Id);
                using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit"))
                {
                    TransferRepository.Update(transactions.Where(t => !validIds.Contains(t.Entity.Id)));
                }
            }
            // Ids the repository did not return get the rights message appended once, after any
            // status message.
            var datatowork = transactions.Select(x => x.Entity.Id).ToList();
            foreach (long id in ids)
            {
                if (!datatowork.Contains(id))
                {
                    errMessage = (errMessage ?? string.Empty) + SR.ErrTransferDoesNotHaveEnoghRights;
                    break;
                }
            }
            ErrorMessage = errMessage;
            // False when no transfer passed validation, so no call is made.
            if (trnToBeChecked.Count == 0)
            {
                return false;
            }
            // Valid transfers in SendingError stay in Transactions but are not queried, so
            // dataCount can be zero while the method returns true.
            _trnToBeChecked = trnToBeChecked.Where(t => t.Entity.LifecycleStatus == PaymentTransactionStatus.SendError)
                .Select(ewe => ewe.Entity).ToList();
            Transactions = trnToBeChecked;
            dataCount = _trnToBeChecked.Count;
            return true;
        }

        /// <summary>
        /// Keeps transfers in SendError or SendingError without warnings; each other non-null
        /// entity is set to SendingError with a message. errMessage holds the message of the last
        /// rejected entry, or null if none was rejected.
        /// </summary>
        private static List<EntityWithExtenders<T, long>> GetValidTransactionsToBeSent(IReadOnlyList<EntityWithExtenders<T, long>> eweList, out string errMessage)
        {
            var validTrn = new List<EntityWithExtenders<T, long>>(eweList.Count);
            errMessage = null;
            string errMsgForEntityCreation = SR.ErrTransferHasWrongStatusToBeSentToBank;
            string errMsgForEntityCreationWithWarnings = SR.ErrTransferWithWarningsCannotBeSentToBank;
            foreach (var ewe in eweList)
            {
                T entity = ewe.Entity;
                // A null entity skips this branch, sets the message below and is not added.
                if (entity != null && entity.LifecycleStatus.In(PaymentTransactionStatus.SendError, PaymentTransactionStatus.SendingError))
                {
                    if (entity.HasWarnings)
                    {
                        errMessage = errMsgForEntityCreationWithWarnings;
                        // Allowed status but with warnings: rejected, and the warning text is
                        // replaced by the stored message.
                        entity.LifecycleStatus = PaymentTransactionStatus.SendingError;
                        entity.Warnings = XCServiceCommunicationUtility.GetSXAmessageToStore(errMessage);
                    }
                    else
                    {
                        validTrn.Add(ewe);
                    }
                    continue;
                }
                errMessage = errMsgForEntityCreation;
                if (entity != null)
                {
                    if (entity.HasWarnings)
                    {
                        errMessage = errMsgForEntityCreationWithWarnings;
                    }
                    entity.LifecycleStatus = PaymentTransactionStatus.SendingError;
                    entity.Warnings = XCServiceCommunicationUtility.GetSXAmessageToStore(errMessage);
                }
            }
            return validTrn;
        }

        protected override HttpResponseMessage DoDTScall()
        {
            // The checked transfers and the request lambda are passed to the authenticated
            // wrapper, which returns the response.
            var result = DoTryAuthenticatedAction(_trnToBeChecked.AsReadOnlyCollection(), null, null,
                () => CheckIfTrnAlreadySent(_trnToBeChecked), "'Check if transactions are already sent'");
            XCServiceCommunicationUtility.LogInfo(_log, "Getting Sage DTS service checking if transactions are sent result");
            return result;
        }

        private HttpResponseMessage CheckIfTrnAlreadySent(IEnumerable<T> trnList)
        {
            XCServiceCommunicationUtility.LogInfo(_log, $"Checking if transactions are sent to bank with Sage DTS service");
            // Body is an object whose SXA member is an array of { TrnNumber } items.
            return PostRequest(SCSrvSettings.SCDTServicePath + "/" + SCDT_CHECK_TRN_IF_SENT,
                new { SXA = from t in trnList select new { t.GeneralInfo.TrnNumber } }, _log);
        }

        protected override void ProcessErrResults(CheckTrnRefResult result)
        {
            // The checked transfers are saved back in SendError, and Transactions is cleared so
            // none is treated as unsent.
            SaveTrnOnFailure(_trnToBeChecked.AsReadOnlyCollection(), PaymentTransactionStatus.SendError);
            XCServiceCommunicationUtility.LogInfo(_log, $"Fail to get Sage DTS service checking if transactions are sent result: {ErrorMessage}");
            _transactions = ImmutableList<EntityWithExtenders<T, long>>.Empty;
        }

        protected override void ProcessResults(CheckTrnRefResult result)
        {
            _sentTrn = new Dictionary<TransactionData, T>();
            foreach (var item in result.TransactionReferenceList)
            {
                if (item.TransactionFound)
                {
                    // Ordinal comparison of the returned reference with the transfer number; only
                    // the first match is used.
                    var alreadySentTrn = _transactions.FirstOrDefault(t => String.CompareOrdinal(item.TransactionReference, t.Entity.GeneralInfo.TrnNumber) == 0);
                    if (alreadySentTrn != null)
                    {
                        _sentTrn.Add(item, alreadySentTrn.Entity);
                        // Removing the match leaves Transactions holding only transfers the
                        // service did not report.
                        _transactions.Remove(alreadySentTrn);
                    }
                }
            }
            if (_sentTrn.Values.Count > 0)
            {
                XCServiceCommunicationUtility.LogInfo(_log, $"Already sent transactions: ({XCServiceCommunicationUtility.GetTransactionsForLog(_sentTrn.Values.ToList(), _log)})");
            }
            ProcessAlreadySentTransactions(_sentTrn);
            // Both the logger level and the utility's debug check must pass before the result is
            // serialized.
            if (_log.IsDebugEnabled)
            {
                if (XCServiceCommunicationUtility.IsDebugMode())
                {
                    XCServiceCommunicationUtility.LogDebug(_log, $"CheckTrnRef Result: {JsonConvert.SerializeObject(result, Formatting.Indented)}");
                }
            }
        }

        private void ProcessAlreadySentTransactions(Dictionary<TransactionData, T> trnList)
        {
            var batchs = new List<BankingBatch>();
            foreach (var item in trnList)
            {
                // The job id comes from the first entry of the item's transaction list and keys
                // the batch.
                string idJob = item.Key.TransactionList[0].IdJob;
                // A batch from this call is reused first, then one stored with that job id,
                // otherwise a new template is created.
                BankingBatch batch = batchs.FirstOrDefault(b => b.IdServiceJob == idJob)
                    ?? BatchRepository.Queryable.FirstOrDefault(b => b.IdServiceJob == idJob)
                    ?? BatchRepository.CreateNewTemplate();
                batch.IdServiceJob = idJob;
                batch.TransactionType = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(T));
                batch.Status = BankingBatchStatus.Sent;
                // Each batch object is added to the list only once, however many transfers point
                // to it.
                if (!batchs.Contains(batch))
                    batchs.Add(batch);

                T transaction = item.Value;
                transaction.BankingBatch = batch;
                transaction.LifecycleStatus = PaymentTransactionStatus.Sent;
                // Sending time is taken in UTC, and the current session user is recorded as the
                // sender.
                transaction.SendingDateTime = DateTimeHelper.UtcNow;
                transaction.SentBy = IocContainer.Get<IUserRepository>().GetProxy(IocContainer.Get<IUserSession>().CurrentUserId);
            }

            // Batches are saved before the transfers that reference them; the transfers and
            // SendError status are passed to the utility with the update.
            XCServiceCommunicationUtility.DoTryUpdateBankingBatchs(() =>
            {
                BatchRepository.Update(batchs);
            }, trnList.Values, PaymentTransactionStatus.SendError);

            // Same operation context as used for the status update during preparation.
            using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit"))
            {
                using (MiroLin.BL.ActionContext.ActionAggregator.NotifyObserver(typeof(T), SCServeceCommunicationContext.Send))
                {
                    PayTransferRepository.Update(trnList.Values);
                }
            }
        }

    }
}
