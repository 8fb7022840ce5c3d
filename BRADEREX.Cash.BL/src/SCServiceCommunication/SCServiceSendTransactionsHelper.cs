/*
 * Sends the transfers with the given ids to the bank and then asks the bank for the status of the
 * resulting batches. TrySendToBank rejects null ids and runs the work inside an operation context.
 * DoTrySendToBank resolves a DTSsendTransactions worker inside a session transaction, performs the
 * call, and keeps its token, error message, transactions and sent batches. If the send succeeded,
 * it refreshes each sent batch, and the first transaction's batch, then queries their status
 * through a status helper built for T. Status messages are appended to the error message with ';'.
 * The returned transactions are saved in the finally block, whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Net.Http;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using BRADEREX.Cash.BL.SCServiceCommunication;
using Castle.MicroKernel;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	// ReSharper disable once UnusedMember.Global
	public class SCServiceSendTransactionsHelper<T, TParticipants, TProperties> :
		BaseSCServiceCommunicationHelper<T, TParticipants, TProperties>,
		ISCServiceSendTransactionsHelper<T, TParticipants, TProperties>
		where T : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, IEntityWithWarnings, new()
		where TParticipants : PaymentTransferBaseParticipants, new()
		where TProperties : PaymentTransferBaseProperties, new()
	{
		public bool TrySendToBank(IReadOnlyCollection<long> ids, bool isAllTransactionsSent, out string errMessage)
		{
			if (ids == null)
			{
				throw new ArgumentNullException("ids");
			}

			// The using block disposes the added context even when the send throws.
			using (IocContainer.Get<IOprnContext>()
				.AddContext(XEyeTicketStatus.None))
			{
				return DoTrySendToBank(ids, isAllTransactionsSent, out errMessage);
			}
		}
		private bool DoTrySendToBank(IReadOnlyCollection<long> ids, bool isAnyTransactionWrong, out string errorMessage)
		{
			var res = true;
			string errMessage = null;
			// Starting with an empty list means the finally block has nothing to save if the
			// transaction fails before the worker returns.
			IList<T> trnList = ImmutableList<T>.Empty;
			string token = null;
			IList<BankingBatch> sentBatchs = null;
			var session = (SessionHelper)IocContainer.Get<ISessionHelper>();
			try
			{
				// transfer creation
				session.DoInTransaction(() =>
				{
					// Castle matches these string keys to the worker's constructor parameter
					// names, so they must stay in step with that constructor.
					var ctorParams = new Arguments
					{
						{"httpClient", HttpClient},
						{"scsSettings", SCSrvSettings},
						{"ctx", SCServeceCommunicationContext.Send},
						{"log", Log},
						{"isAnyTransactionWrong", isAnyTransactionWrong},
					};
					// The worker is disposed when the transaction callback ends, which is why its
					// results are copied into locals first.
					using (var dts = IocContainer.Instance.Resolve<DTSsendTransactions<T, TParticipants, TProperties>>(ctorParams))
					{
						res = dts.TryPerformDTScall(ids);
						token = dts.Token;
						errMessage = dts.ErrorMessage;
						trnList = dts.Transactions;
						sentBatchs = dts.SentBatch;
					}
				});

				// get status by transaction
				if (res)
				{
					// The closed helper type is built at runtime because it is resolved by Type;
					// for example, T = PaymentTransfer gives
					// ISCServiceTransactionStatusHelper<PaymentTransfer,
					// PaymentTransferParticipants, PaymentTransferProperties>.
					var sctsHeplerType = typeof(ISCServiceTransactionStatusHelper<,,>)
						.MakeGenericType(typeof(T), typeof(TParticipants), typeof(TProperties));

					string bmess;
					if (sentBatchs != null)
					{
						// The builder starts with the send message, so status messages follow it.
						// For example, "X" followed by batch messages "A" and "B" becomes "XA;B;".
						var sb = PooledStringBuilder.Get(512);
						sb.Append(errMessage);
						foreach (var trn in sentBatchs)
						{
							if (trn == null) continue;
							// Refresh reloads the batch from the database after the transaction
							// has committed, before its Id and Number are used.
							session.NhibSession.Refresh(trn);
							// The &= keeps the result false once any query fails, but the
							// remaining batches are still queried.
							res &= TryGetBankingStatus(sctsHeplerType, trn, token, out bmess);
							if (!string.IsNullOrWhiteSpace(bmess))
							{
								sb.Append(bmess).Append(';');
							}
						}
						errMessage = sb.GetStringAndRelease();
					}
					if (trnList.Count > 0)
					{
						var befIssCtr = trnList[0].BankingBatch;
						session.NhibSession.Refresh(befIssCtr);
						res &= TryGetBankingStatus(sctsHeplerType, befIssCtr, token, out bmess);
						if (!string.IsNullOrWhiteSpace(bmess))
						{
							// This is appended whether or not sentBatchs was null.
							errMessage += bmess + ";";
						}
					}
				}
			}
			finally
			{
				// This runs whether sending succeeded, failed or threw, so whatever transactions
				// the worker returned are persisted.
				var toSave = new List<PaymentTransferBase>(trnList); // копируем в список, т.к. trnList может быть ImmutableList
				foreach (var paymentTransfer in toSave)
				{
					// hack - при сохранении трнзакции, в этот момент ещё не существующие подтверждающие трнзакции, возвращают null при вызове .Notes, что приводит к ошибке сохранения
					paymentTransfer.AdditionalInfo.Notes = null;
				}
				// save success transfer
				using (IocContainer.Get<IOprnContext>()
					.AddContext("TransactionStatusEdit"))
				using (MiroLin.BL.ActionContext.ActionAggregator
					.NotifyObserver(typeof(T), SCServeceCommunicationContext.Send))
				{
					// Both contexts stay open until Update finishes; disposing the observer scope
					// then raises the notification for T.
					TransferRepository.Update(toSave);
				}
			}

			// The out value and result are reached only when no exception escaped the try block.
			errorMessage = errMessage;
			return res;
		}

		private static bool TryGetBankingStatus(Type helperType, BankingBatch batch, string token, out string errMessage)
		{
			// A helper is resolved for each batch and disposed right after its status query.
			using (var sctsHelpert = (ISCServiceTransactionStatusHelper) IocContainer.Get(helperType))
			{
				return sctsHelpert.TryGetBankingStatusEx(batch.Id, batch.Number, token, out errMessage);
			}
		}
	}
}
