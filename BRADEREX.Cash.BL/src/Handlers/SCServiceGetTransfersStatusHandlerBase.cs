/*
 * Job handler that asks a status helper for the banking status of one payment transfer type, with
 * closed subclasses for balancing and payment transfers. The helper type is built at run time from
 * the transfer type and the type arguments of its PaymentTransferBase<,> ancestor. The helper is
 * resolved from the container and disposed after the call. The job returns a success text, or else
 * the error the helper reports.
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.SCServiceCommunication;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using System;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Handlers
{
	public interface ISCServiceGetTransfersStatusHandlerSingleBase
	{
		string SerializeParamsTyped(BatchTasksParams<long> prms);
	}

	public class SCServiceGetTransfersStatusHandlerSingleBase<T> : BaseJobHandler<T, BatchTasksParams<long>>,
		ISCServiceGetTransfersStatusHandlerSingleBase where T : PaymentTransferBase
	{
		public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Single;

		public override string ExecutionCaption => SR.GetTransfersStatus;

		/// <summary>The transfer's description, or its id when it has none.</summary>
		public override string GetJobEntityText(BatchTasksParams<long> prms) =>
			IocContainer.Get<IRepository<T, long>>().Get(prms?.Id ?? 0L, EagerLoadingMode.None)?.GeneralInfo?.Description ?? prms?.Id.ToStringInvariant();

		public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
		{
			if (heavyJob == null)
				throw new ArgumentNullException(nameof(heavyJob));

			var prms = DeserializeParamsTyped(heavyJob.DataBag);

			var error = string.Empty;
			// details holds the ancestor's two type arguments, in the order the helper's second
			// and third type parameters take them.
			var details = typeof(T).GetGenericSubclassLike(typeof(PaymentTransferBase<,>)).GetGenericArguments();
			using (var handler = (ISCServiceTransactionStatusHelper)IocContainer.Get(
				typeof(ISCServiceTransactionStatusHelper<,,>).MakeGenericType(typeof(T), details[0], details[1])))
			{
				if (prms == null)
				{
					// When the DataBag yields no params, it is read as a bare id and the id-based
					// lookup is used. A non-numeric bag skips the helper and returns an empty
					// error.
					if (long.TryParse(heavyJob.DataBag, out var jobId) &&
						handler.TryGetBankingStatus(jobId, null, out error))
						return SR.TransfersStatusReturnedSuccessfully;
				}
				else
				{
					if (handler.TryGetBankingStatusByTrn(prms.Id, null, out error))
						return SR.TransfersStatusReturnedSuccessfully;
				}
			}

			return error;
		}
	}

	[DisplayEntityName("GetTransfersStatus", typeof(SR))]
	public class SCServiceGetTreasuryTransfersStatusHandlerSingle : SCServiceGetTransfersStatusHandlerSingleBase<BalancingTransfer>
	{
	}

	[DisplayEntityName("GetTransfersStatus", typeof(SR))]
	public class SCServiceGetPaymentTransfersStatusHandlerSingle : SCServiceGetTransfersStatusHandlerSingleBase<PaymentTransfer>
	{
	}
}
