/*
 * Sends a batch of transfers of one type to the bank through a send helper, with one closed
 * handler for balancing transfers. The ids come from the job parameters. When that list is empty,
 * they come from a stored attached file of comma-separated ids, which is deleted only after a
 * successful send. TransactionSendTaskParams adds a wrong-transaction flag, the file id and an
 * already-sent check flag, each ignored in one GUI location.
 */
using static MiroLin.Tech.BL.BatchTasks.ParamMetaData;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using BRADEREX.Cash.BL.SCServiceCommunication;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRADEREX.Cash.BL.Handlers
{
	public class TransactionSendTaskParams : BatchTasksParams<long>
	{
		[Ignore(ParamGuiLocation.Hmi)]
		public virtual bool IsAnyTransactionWrong { get; set; }

		[Ignore(ParamGuiLocation.Hmi)]
		public virtual long? IdsContentId { get; set; }

		[Ignore(ParamGuiLocation.Server)]
		[PropertyDisplayName("IsToCheckIfTransactionsAlreadySent", typeof(SR))]
		public virtual bool IsToCheckIfTransactionsAlreadySent { get; set; }
	}

	public interface ISCServiceSendTransfersHandlerMultiBase 
	{
		string SerializeParamsTyped(TransactionSendTaskParams prms);
	}

	/// <summary>The send handler of one transfer type.</summary>
	public interface ISCServiceSendTransfersHandlerMultiBase<T, TParticipants, TProperties> : ISCServiceSendTransfersHandlerMultiBase
	{
	}

	public abstract class SCServiceSendTransfersHandlerMultiBase<T, TParticipants, TProperties>
		: BaseJobHandler<T, TransactionSendTaskParams>, ISCServiceSendTransfersHandlerMultiBase<T, TParticipants, TProperties>,
		ISCServiceSendTransfersHandlerMultiBase
		where T : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle
		where TParticipants : PaymentTransferBaseParticipants, new()
		where TProperties : PaymentTransferBaseProperties, new()
	{
		public abstract IJobHandler CreateNewJobInstance();

		public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Multiple;
		public override string ExecutionCaption => SR.SendTransfersToBank;
		public override NotificationType PredefinedShowNotificationIf => NotificationType.All;

		public override string GetJobEntityText(TransactionSendTaskParams prms)
		{
			var description = IocContainer.Get<IRepository<T, long>>()
				.Get(prms?.Id ?? 0L, EagerLoadingMode.None)?.GeneralInfo?.Description;
			// Falls back to the id text when the transfer or its description is missing, and
			// returns null when there are no params.
			return description ?? (prms != null ? prms.Id.ToStringInvariant() : null);
		}

		public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
		{
			if (heavyJob == null)
				throw new ArgumentNullException(nameof(heavyJob));

			var prms = DeserializeParamsTyped(heavyJob.DataBag);
			var idsList = prms.Ids;
			IRepository<AttachedFileStore, long> fileRepo = null;
			AttachedFileStore file = null;
			// A null or empty Ids list switches to the file. For example, content "12,15" gives
			// ids 12 and 15. long.Parse throws on an empty or non-numeric entry, such as one left
			// by a trailing comma.
			if (idsList == null || !idsList.Any())
			{
				fileRepo = IocContainer.Get<IRepository<AttachedFileStore, long>>();
				file = (AttachedFileStore)((IRepository)fileRepo).Get(prms.IdsContentId, EagerLoadingMode.None);
				var idsArray = Encoding.UTF8.GetString(file.GetContentPrepared()).Split(',');
				idsList = new List<long>(idsArray.Length);
				foreach (var id in idsArray)
					idsList.Add(long.Parse(id));
			}

			using (var helper = IocContainer.Get<ISCServiceSendTransactionsHelper<T, TParticipants, TProperties>>())
			{
				// On failure, the helper's error text becomes the job result and the file is kept.
				if (!helper.TrySendToBank(idsList.AsList(), prms.IsAnyTransactionWrong, out var error))
					return error;

				// fileRepo is set only on the file path, so a job with explicit Ids deletes
				// nothing.
				if (fileRepo != null)
					fileRepo.Delete(file);

				return LocalizationHelper.GetEntityCaption(typeof(T)) + " " + SR.SendToBankSuccessfully;
			}
		}
	}

	[DisplayEntityName("SendTransfersToBank", typeof(SR))]
	public class SCServiceSendTreasuryTransfersHandlerMulti :
		SCServiceSendTransfersHandlerMultiBase<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>
	{
		public override IJobHandler CreateNewJobInstance()
		{
			// Creates a fresh handler of this exact type through reflection.
			return Activator.CreateInstance(typeof(SCServiceSendTreasuryTransfersHandlerMulti)) as IJobHandler;
		}
	}
}
