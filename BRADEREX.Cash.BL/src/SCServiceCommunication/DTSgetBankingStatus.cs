/*
 * Asks a remote DTS service for the state of one banking batch and writes that state back onto the
 * batch, its transfers and its banking files. TryPrepareDataForCommunication loads the batch into
 * _batch, which every later step reads. DoDTScall posts the follow-batch request, and
 * ProcessResults or ProcessErrResults handles the reply. A successful reply carries a base64,
 * gzip-compressed JSON state that is decoded into BankingBatchState and applied in a fixed order:
 * banking files are saved first, then the batch, then the transfers. Save failures become statuses
 * and warnings on the transfers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Castle.Core.Logging;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.ActionContext;
using MiroLin.Tech.BL.XEye;
using Newtonsoft.Json;
using System.IO;
using System.IO.Compression;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
   /// <summary>
   /// T selects which transfers of the batch are sent with the request and is the type reported to
   /// observers when transfers are saved.
   /// </summary>
   internal class DTSgetBankingStatus<T> : DTServiceAuthCommunicationBase<T, StatusResult, Error>
                                                    where T: PaymentTransferBase, new()
   {
      #region Constants
      /// <summary>
      /// Appended to the configured service path to form the request URL.
      /// </summary>
      private const string SCDT_SERVICE_FOLLOW_BATCH = "followbatch";
      #endregion Constants

      /// <summary>
      /// Loaded in TryPrepareDataForCommunication; every later method dereferences it without a
      /// null check.
      /// </summary>
      BankingBatch _batch;
      /// <summary>
      /// Set by UpdateBankingFiles; when true, TrySetBankingStatus returns false even though the
      /// batch and transfers were still saved.
      /// </summary>
      bool _bankingFilesFailed;

      /// <summary>
      /// Must be assigned before the first banking file lookup; the repository is created on first
      /// access through BankingFileRepository.
      /// </summary>
      public Lazy<IRepository<BankingFile, long>> BankingFileRepo { get; set; }
      protected IRepository<BankingFile, long> BankingFileRepository
      {
         get { return BankingFileRepo.Value; }
      }

      #region Ctor & Dispose
      public DTSgetBankingStatus(HttpClient httpClient, Lazy<SCServiceSettings> scsSettings,
                                                  SCServeceCommunicationContext ctx, ILogger log) 
            : base(httpClient, scsSettings, ctx, log) { }
      protected override void DisposeManaged()
      {
         base.DisposeManaged();
         // Drops the reference only when the repository was actually created.
         if (BankingFileRepo.IsValueCreated) { BankingFileRepo = null; }
      }
      #endregion Ctor & Dispose


      /// <summary>
      /// Decoded service state; reset to null when applying it fails, so a non-null value means it
      /// was applied.
      /// </summary>
      public BankingBatchState BankingBatchState { get; private set; }

      /// <summary>
      /// Only the first id is used, and an empty collection makes ElementAt throw. dataCount is the
      /// batch's transfer count, so a batch of 3 transfers yields 3. A missing or empty batch
      /// returns false with ErrorMessage set.
      /// </summary>
      protected override bool TryPrepareDataForCommunication(IReadOnlyCollection<long> ids, out int dataCount)
      {
         dataCount = 0;
         long id = ids.ElementAt(0);

         // First-level eager loading makes Transfers available to all later steps.
         _batch = BatchRepository.Get(id, EagerLoadingMode.FirstLevelRelations);
         if (_batch == null)
         {
            ErrorMessage = SR.ErrBankingBatchWithSelectedIdDoesNotExist;
            return false;
         }

         dataCount = _batch.Transfers.Count;
         if (dataCount == 0)
         {
            ErrorMessage = SR.ErrBankingBatchIsEmpty;
            return false;
         }

         return true;
      }

      protected override HttpResponseMessage DoDTScall()
      {
         // OfType drops transfers that are not T, so a batch with mixed transfer types sends only
         // the T entries.
         var trnList = _batch.Transfers.OfType<T>().AsReadOnlyCollection();
         return DoTryAuthenticatedAction(trnList, null, 
                                        PaymentTransactionStatus.GetBankingStatusError, () =>
         {
            XCServiceCommunicationUtility.LogInfo(_log, "Getting transactions status from Sage DTS service");

            string cmd = SCSrvSettings.SCDTServicePath + "/" + SCDT_SERVICE_FOLLOW_BATCH;
            // The batch is identified to the service by IdServiceJob; the token is a fixed value.
            var content = new { batchTransactionNumber = _batch.IdServiceJob,
                                verificationToken = "SXA" };
            return PostRequest(cmd, content, _log);

         }, "'Get banking status'");
      }

      /// <summary>
      /// Marks the batch as Error and picks its warning. Example: Error.Number is 0 and two of
      /// three transfers are SendError, so the warning says at least one transaction failed. If all
      /// three are SendError, or the number is non-zero, or result or Error is null, the warning
      /// says all are wrong.
      /// </summary>
      protected override void ProcessErrResults(StatusResult result)
      {
         var trnList = _batch.Transfers.ToArray();

         _batch.Status = BankingBatchStatus.Error;
         _batch.Warnings = result?.Error?.Number == 0 && !trnList.All(t => t.LifecycleStatus == PaymentTransactionStatus.SendError)
                                                       ? SR.ErrAtLeastOneTransactionHasError : SR.ErrAllTransactionsAreWrong;

         // If saving the batch fails, its transfers were already detached and stamped by
         // DoTryUpdateBankingBatchs, so only they are saved.
         if (!TryUpdateBankingBatch(_batch, trnList, PaymentTransactionStatus.GetBankingStatusError))
         {
            using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit", false))
            using (ActionAggregator.NotifyObserver(typeof (T), SCServeceCommunicationContext.GettingStatus))
               PayTransferRepository.Update(trnList);
            return;
         }

         // A null result or Error compares unequal to 0, so it takes this branch: every transfer
         // gets GetBankingStatusError and the current ErrorMessage.
         if (result?.Error?.Number != 0)
         {
            foreach (var t in trnList)
            {
               t.LifecycleStatus = PaymentTransactionStatus.GetBankingStatusError;
               t.Warnings = XCServiceCommunicationUtility.GetErrorMessageToStore(ErrorMessage);
            }

            using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit", false))
            using (ActionAggregator.NotifyObserver(typeof (T), SCServeceCommunicationContext.GettingStatus))
               PayTransferRepository.Update(trnList);
            return;
         }

         // With error number 0, only the transfer warnings change, and nothing is saved here.
         UpdateLifecycleMessages(trnList);
      }

      /// <summary>
      /// Saves the batch through DoTryUpdateBankingBatchs, which handles a failed save by resetting
      /// the given transfers.
      /// </summary>
      protected bool TryUpdateBankingBatch(BankingBatch bbatch, IReadOnlyCollection<PaymentTransferBase> trnList,
                                                         PaymentTransactionStatus trnStatus, bool doRaiseException = false)
      {
         return DoTryUpdateBankingBatchs(() =>
                                    {
                                       // (re)store changed agregated BatchStatus section ...
                                       BatchRepository.Update(bbatch);
                                    },
                                    trnList, trnStatus, doRaiseException);
      }
      /// <summary>
      /// Runs the save action and returns true. On any exception, every transfer is detached from
      /// its batch and given trnStatus and the exception message, then false is returned. When
      /// doRaiseException is set, the exception is rethrown instead. A null list throws before the
      /// action runs.
      /// </summary>
      static bool DoTryUpdateBankingBatchs(Action action, IReadOnlyCollection<PaymentTransferBase> trnList,
                                                         PaymentTransactionStatus trnStatus, bool doRaiseException = false)
      {
         if (trnList == null) throw new ArgumentNullException(nameof(trnList));

         try
         {
            action();
            return true;
         }
         catch (Exception ex)
         {
            foreach (var t in trnList)
            {
               t.BankingBatch = null;
               t.LifecycleStatus = trnStatus;
               t.Warnings = XCServiceCommunicationUtility.GetSXAmessageToStore(ex.Message);
            }

            // A bare throw keeps the original stack trace.
            if(doRaiseException) throw;
         }
         return false;
      }

      /// <summary>
      /// Overwrites the warning on every transfer with the formatted ErrorMessage. Nothing is saved
      /// here, and a null or empty list is left alone.
      /// </summary>
      protected void UpdateLifecycleMessages(IReadOnlyCollection<PaymentTransferBase> list)
      {
         if (list == null || list.Count == 0) return;

         var sxMessage = XCServiceCommunicationUtility.GetSXAmessageToStore(ErrorMessage);
         foreach (var t in list)
         {
            t.Warnings = sxMessage;
         }
      }

      protected override void ProcessResults(StatusResult result)
      {
         var trnList = _batch.Transfers.ToArray();
         // An empty or whitespace File means no state to apply: the batch is marked Sent and the
         // service message becomes both the batch warning and ErrorMessage. When File is present,
         // decoding runs outside any try, so malformed base64 or gzip data throws out of this
         // method.
         if (string.IsNullOrWhiteSpace(result.File))
         {
            _batch.Status = BankingBatchStatus.Sent;
            _batch.Warnings = result.Message;
            ErrorMessage = result.Message;

            // Transfers are saved here only when the batch save failed, so the statuses reset by
            // that failure are persisted.
            if (!TryUpdateBankingBatch(_batch, trnList, PaymentTransactionStatus.GetBankingStatusError))
            {
               using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit", false))
               using (ActionAggregator.NotifyObserver(typeof (T), SCServeceCommunicationContext.GettingStatus))
                  PayTransferRepository.Update(trnList);
            }
            return;
         }

         //  R E S U L T S 

         // Decompressed banking batch state:
         BankingBatchState = GetDecopressedJsonObject<BankingBatchState>(result.File);

         // Any failure while applying the state clears BankingBatchState.
         using (IocContainer.Get<IOprnContext>().AddContext<XEyeTicketStatus>(0, false))
         {
            if (!TrySetBankingStatus()) BankingBatchState = null;
         }
      }

      /// <summary>
      /// Applies the decoded state in order: build the file entities, update the transfers and
      /// batch status, then save files, batch and transfers. Returns false when there is no state,
      /// when an exception is caught, or when the file save failed.
      /// </summary>
      bool TrySetBankingStatus()
      {
         // Stamps ErrorMessage onto the transfer warnings and logs. Exception details are logged
         // only in debug mode.
         void ProcessException(Exception ex)
         {
            var trnList = _batch.Transfers.AsReadOnlyCollection();
            UpdateLifecycleMessages(trnList);

            XCServiceCommunicationUtility.LogFatal(_log, "Sage services communication failed!");
            if (XCServiceCommunicationUtility.IsDebugMode())
            {
               XCServiceCommunicationUtility.LogDebug(_log, "Sage services communication error", ex);
            }
         }

         if (BankingBatchState == null) return false;

         try
         {
            // Serializing the whole state is costly, so it runs only when both debug switches are
            // on.
            if (_log.IsDebugEnabled && XCServiceCommunicationUtility.IsDebugMode())
               XCServiceCommunicationUtility.LogDebug(_log, "Decopressed object: " +
                               JsonConvert.SerializeObject(BankingBatchState, Formatting.Indented));

            // Firstly, try to update BankingFiles (we would like to have a reference even if update the whole batch crashes):
            var fileList = InitFileList();

            // Secondly, update transactions, banking statuses and possible references to BankingFile:
            InitBankingBatch(fileList);

            // Eventually, update all statuses:
            var trnList = _batch.Transfers.ToArray();
            // A failed file save detaches every transfer from its file but does not stop the batch
            // and transfer saves that follow.
            UpdateBankingFiles(fileList, trnList, PaymentTransactionStatus.GetBankingStatusError);
            // The result is ignored: a failed batch save has already reset the transfers, and the
            // next statement saves them.
            TryUpdateBankingBatch(_batch, trnList, PaymentTransactionStatus.GetBankingStatusError);
            using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit", false))
            using (ActionAggregator.NotifyObserver(typeof (T), SCServeceCommunicationContext.GettingStatus))
               PayTransferRepository.Update(_batch.Transfers);            
         }
         catch (AggregateException aex)
         {
            // The inner exception's message is preferred because an AggregateException's own
            // message is generic.
            ErrorMessage = aex.InnerException?.Message ?? aex.Message;
            ProcessException(aex.InnerException); // better details only ...
            return false;
         }
         catch (Exception ex)
         {
            ErrorMessage = ex.Message;
            ProcessException(ex);
            return false;
         }

         return !_bankingFilesFailed;
      }

      /// <summary>
      /// For each file state, loads the persisted BankingFile with the same FileId or creates a new
      /// template. It then copies date, status and message onto the entity. Nothing is saved here.
      /// </summary>
      List<BankingFile> InitFileList()
      {
         var fileList = new List<BankingFile>(BankingBatchState.trn_list.Count);
         foreach (var fs in BankingBatchState.file_list)
         {
            var fileId = fs.FileId;
            var file = BankingFileRepository.Queryable.FirstOrDefault(f => f.FileId == fileId);
            if (file == null)
            {
               file = BankingFileRepository.CreateNewTemplate();
               file.FileId = fileId.Value;
            }

            file.StateDate = fs.StateDate;
            file.FileStatus = fs.FileStatus;
            // Blank messages are kept as they are; others are formatted by GetDTSmessage.
            file.ErrorMessage = string.IsNullOrWhiteSpace(fs.ErrorMessage)
                                                   ? fs.ErrorMessage : XCServiceCommunicationUtility.GetDTSmessage(fs.ErrorMessage);
            fileList.Add(file);
         }
         return fileList;
      }

      /// <summary>
      /// Copies each reported transaction onto the transfer with the same number. Unmatched and
      /// SendingCanceled transfers are skipped. Any reported error clears isBatchFullySent.
      /// </summary>
      void InitBankingBatch(List<BankingFile> fileList)
      {
         bool isBatchFullySent = true;
         var transfers = _batch.Transfers;
         foreach (var trn in BankingBatchState.trn_list)
         {
            var trnNumber = trn.TransactionNumber;
            // Ordinal comparison is case-sensitive, and with duplicate numbers the first transfer
            // wins.
            var t = transfers.FirstOrDefault(x => string.CompareOrdinal(trnNumber, x.GeneralInfo.TrnNumber) == 0);
            if (t == null || t.LifecycleStatus == PaymentTransactionStatus.SendingCanceled)
               continue;

            t.BankingStatus = trn.BankingStatus;

            var fileId = trn.FileId;
            // A FileId of 0 or less means no file link, and the transfer's BankingFile is left as
            // it was.
            if (fileId > 0)
            {
               // Files from this reply are searched first, then persisted ones.
               t.BankingFile = fileList.Find(f => f.FileId == fileId) ??
                                         BankingFileRepository.Queryable.FirstOrDefault(f => f.FileId == fileId);
               // The file error is copied onto the transaction so it is handled as an error below.
               // Truncation happens after the copy, so a 300-character message stays whole on the
               // transfer while the file keeps 255 characters.
               if(!string.IsNullOrEmpty(t.BankingFile?.ErrorMessage))
               {
                  trn.ErrorMessage = t.BankingFile.ErrorMessage;
                  if (t.BankingFile.ErrorMessage.Length > 255)
                     t.BankingFile.ErrorMessage = t.BankingFile.ErrorMessage.Substring(0, 255);
               }                  
            }               

            // A missing file only sets a warning; the status is unchanged and the batch still
            // counts as fully sent.
            if (string.IsNullOrWhiteSpace(trn.ErrorMessage))
            {
               if (fileId > 0 && t.BankingFile == null)
               {
                  t.Warnings = XCServiceCommunicationUtility.GetSXAmessageToStore(SR.ErrNonExistingFileId + ": " + fileId);
               }
               else
               {
                  t.Warnings = null;
                  t.LifecycleStatus = PaymentTransactionStatus.Sent;
               }
            }
            else
            {
               t.LifecycleStatus = PaymentTransactionStatus.BankingStatusError;
               isBatchFullySent = false;

               // Example: state date D and error E give the text "D: E" before formatting.
               string message = XCServiceCommunicationUtility.GetDTSmessage(trn.StateDate + ": " + trn.ErrorMessage);
               if (fileId > 0 && t.BankingFile == null)
               {
                  message += "; " + SR.ErrNonExistingFileId + ": " + fileId;
               }
               t.Warnings = XCServiceCommunicationUtility.GetErrorMessageToStore(message);
            }
         }


         // ?: bbatch status & warnings
         if (isBatchFullySent)
         {
            // This also applies when the reply lists no transactions, since the flag starts as
            // true.
            _batch.Status = BankingBatchStatus.Sent;
            _batch.Warnings = null;
         }
         else
         {
            PaymentTransactionStatus[] errorStatuses = { PaymentTransactionStatus.SendError,
                                                         PaymentTransactionStatus.BankingStatusError,
                                                         PaymentTransactionStatus.GetBankingStatusError };
            // All() covers every transfer, including ones absent from the reply. Both branches set
            // Error and differ only in the warning.
            if (_batch.Transfers.All(t => errorStatuses.Contains(t.LifecycleStatus)))
            {
               _batch.Status = BankingBatchStatus.Error;
               _batch.Warnings = ServiceCommunicationHelper.IsAllTransactionsWrong;
            }
            else
            {
               _batch.Status = BankingBatchStatus.Error;
               _batch.Warnings = SR.ErrAtLeastOneTransactionHasError;
            }
         }
      }

      /// <summary>
      /// Saves all files in one call. On failure, every transfer loses its file link and gets
      /// trnStatus, and the batch is marked Error. The flag then makes TrySetBankingStatus report
      /// failure.
      /// </summary>
      void UpdateBankingFiles(List<BankingFile> fileList, IReadOnlyCollection<PaymentTransferBase> trnList,
                                                            PaymentTransactionStatus trnStatus)
      {
         // Reset on each call so an earlier failure does not carry over.
         _bankingFilesFailed = false;
         try
         {
            BankingFileRepository.Update(fileList);
         }
         catch (Exception ex)
         {
            foreach (var t in trnList)
            {
               t.BankingFile = null;
               t.LifecycleStatus = trnStatus;
               t.Warnings = XCServiceCommunicationUtility.GetSXAmessageToStore(ex.Message);
            }
            _batch.Status = BankingBatchStatus.Error;
            _batch.Warnings = ServiceCommunicationHelper.IsAllTransactionsWrong;
            ErrorMessage = ex.Message;
            _bankingFilesFailed = true;
         }
      }


      /// <summary>
      /// The string is base64-decoded into bytes, gunzipped, and deserialized as JSON. Invalid
      /// base64 throws FormatException. The outer using disposes the memory stream, which the gzip
      /// stream leaves open.
      /// </summary>
      static TJSONobject GetDecopressedJsonObject<TJSONobject>(string objString)
      {
         using (var msSource = new MemoryStream(Convert.FromBase64String(objString)))
         {
            msSource.Position = 0;
            using (var gZipStream = new GZipStream(msSource, CompressionMode.Decompress, leaveOpen : true))
            {
               return XCServiceCommunicationUtility.DeserializeObject<TJSONobject>(gZipStream);
            }
         }
      }

      /// <summary>
      /// Only WebException, thrown directly or as the inner exception of an AggregateException, is
      /// caught. It is recorded on the transfers and logged, then false is returned; other
      /// exceptions propagate.
      /// </summary>
      public override bool TryPerformDTScall(IReadOnlyCollection<long> ids)
      {
         try
         {
            return base.TryPerformDTScall(ids);
         }
         catch (AggregateException aex) when (aex.InnerException is WebException wex)
         {
            ErrorMessage = wex.Message;
            // ToList takes a snapshot so the warnings are written over a stable list.
            UpdateLifecycleMessages(_batch.Transfers.ToList());
            XCServiceCommunicationUtility.ProcessWebException(wex, _log);
         }
         catch (WebException wex)
         {
            ErrorMessage = wex.Message;
            UpdateLifecycleMessages(_batch.Transfers.ToList());
            XCServiceCommunicationUtility.ProcessWebException(wex, _log);
         }
         return false;
      }
   } // DTSgetBankingStatus
} // BRADEREX.Cash.BL.SCServiceCommunication
