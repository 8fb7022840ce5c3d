/*
 * Runs an engine over every account reachable from a stored process-parameters entity and builds a
 * text report plus a custom notification. HandleJob loads the parameters, links the job to them
 * once, and queues the accounts. It then dequeues each account and runs the engine inside a Redis
 * lock for that account. A failed lock sends the account back to the queue until a per-account
 * attempt cap is hit, which throws a HeavyJobException. TryHandleKnownException turns that
 * exception into a notification, and CheckIsRightsAvailableImpl gates the job on a functional
 * right.
 */
using System;
using System.Collections.Generic;
using System.Net;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using System.Linq;
using MiroLin.Tech.BL.Localization;

namespace MiroLin.Tech.BL.RecEngine
{
	/// <summary>
	/// <para>Handler of <see cref="BaseJobHandler{TEntity,TParams}"/> type for manual RunRcnTaskJobHandler. 
	/// At first, accounts available from the process parameters are enumerated and are stored into queue.</para>
	/// <para>Then, accounts are dequeued one by one and the engine is executed for each of them while the account is locked. Engine must implement interface <see cref="IRcnEngine{TEntity}"/>.</para>
	/// </summary>
	public abstract class RunRcnProcessHandlerBase<TEntity, TParams, TRcnProcess2Job, TRcnEngine, TProcess2Params, TProcess, TRule, TProc2Rule, TAccountExtender, TAccount, TRights> :
		BaseJobHandler<TEntity, TParams>
		where TEntity : RcnProcessParamsBase<TEntity, TProcess2Params, TProcess, TRule, TProc2Rule, TAccountExtender>
		where TParams : BatchTasksParams<long>
		where TRcnProcess2Job : RcnProcess2JobBase<TEntity>, new()
		where TRcnEngine : class, IRcnEngine<TEntity>, new()
		where TProcess2Params : RcnProc2ParamsBase<TProcess, TEntity>
		where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
		where TRule : class
		where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
		where TAccountExtender : EntityExtender<TAccount, long>
		where TAccount :Entity<long>, IEntityWithCode
		where TRights : RunRcnRights<TEntity>
	{
		/// <summary>
		/// Cap on lock failures per account; with 100, an account is tried at most 100 times before
		/// the job aborts.
		/// </summary>
		private const int MAX_ATTEMPTS_PER_ACCOUNT = 100;

		#region BaseJobHandler's abstract members implementation

		public override Type GetJobEntityType()
		{
			return typeof(TEntity);
		}

		public override string GetJobEntityText(TParams prms)
		{
			// Prefers the stored description and falls back to the id as invariant text when no
			// entity or description is found.
			return
				IocContainer.Get<IRepository<TEntity, long>>().Get(prms?.Id ?? 0, EagerLoadingMode.CascadeDetails)?.Description
				?? prms?.Id.ToStringInvariant();
		}

		/// <summary>
		/// Notifications of all four types are shown for this job.
		/// </summary>
		public override NotificationType PredefinedShowNotificationIf => NotificationType.Info | NotificationType.Warning | NotificationType.Error | NotificationType.Success;

		#endregion

		protected RunRcnProcessHandlerBase()
		{
		}

		/// <summary>
		/// Main execution components of manual task, like accounts queuing, engine execution etc.
		/// </summary>
		public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
		{
			#region param checks

			if (heavyJob == null)
			{
				throw new ArgumentNullException(nameof(heavyJob));
			}

			if (notificationData == null)
			{
				throw new ArgumentNullException(nameof(notificationData));
			}

			long rcnProcessId;
			// The id may arrive as plain text in data; otherwise it is read from the job's
			// serialized params, where 0 means there is nothing to run.
			if (!long.TryParse(data, out rcnProcessId))
			{
				rcnProcessId = this.DeserializeParamsTyped(heavyJob.DataBag).Id;
				if (rcnProcessId == 0)
				{
					return "Nothing to do. ParamId == 0";
				}
			}

			var rcnProcessParamsRepo = IocContainer.Get<IRepository<TEntity, long>>();

			var rcnProcessParams = rcnProcessParamsRepo.Get(rcnProcessId, EagerLoadingMode.FirstLevelRelations);
			if (rcnProcessParams == null)
			{
				return "Nothing to do. Params not found. ParamId == " + rcnProcessId.ToStringInvariant();
			}

			#endregion

			// Two pooled builders are used: result gets per-operation totals and res gets
			// per-account details; they are joined at the end.
			var result = PooledStringBuilder.Get(512);

			var rcnProcess2JobRepo = IocContainer.Get<IRepository<TRcnProcess2Job, long>>();
			// The job-to-params link is saved only when none exists yet for this job id, so
			// re-running the same job adds no second link.
			if (rcnProcess2JobRepo.Get(heavyJob.Id, EagerLoadingMode.CascadeDetails) == null)
			{
				var rcnProcess2Job = new TRcnProcess2Job()
				{
					ProcessPms = rcnProcessParams,
					Job = heavyJob
				};

				rcnProcess2JobRepo.Update(rcnProcess2Job);
			}

			var accs = rcnProcessParams.GetAccts();
			if (accs == null || accs.Count == 0)
			{
				// Reports the configured account count, so 3 configured but none accessible gives
				// "...from 3".
				return "Nothing to do. No accounts accessible from " + rcnProcessParams.Accounts.Count.ToStringInvariant();
			}

			// Attempts are tracked per account object, so the dictionary relies on
			// TAccountExtender equality to count retries of the same account.
			var queue = new Queue<TAccountExtender>(accs);
			var attemptsDict = new Dictionary<TAccountExtender, int>();

			var re = new TRcnEngine();

			var res = PooledStringBuilder.Get(512);
			// These containers are reused across accounts: ovvrdPrms is cleared per account, but
			// resDescriptionDict is not cleared in this method, so each account's totals reflect
			// whatever the engine leaves in it.
			var ovvrdPrms = new Dictionary<string, string>();
			var resDescriptionDict = new Dictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink>();

			while (queue.Count > 0)
			{
				var acc = queue.Dequeue();

				if (!attemptsDict.ContainsKey(acc))
				{
					attemptsDict.Add(acc, 0);
				}

				try
				{
					// The account is the lock target. A LockFailedException skips this pass
					// without stopping the loop.
					RedisLockManager.ExecuteLocked(() =>
					{
						ovvrdPrms.Clear();
						// Passes the current account id to the engine under the "Acc" key.
						ovvrdPrms.Add("Acc", acc.Id.ToStringInvariant());

						// Puts a newline between accounts' detail blocks, but not before the
						// first.
						if (res.Length != 0)
						{
							res.Append(Environment.NewLine);
						}
						res.Append("Account: ").Append(acc.Master.Code).Append(Environment.NewLine);

						var resDescription = re.Execute(rcnProcessParams, heavyJob, ovvrdPrms, resDescriptionDict);

						res.Append(resDescription).Append(Environment.NewLine).Append("-----------");

						// Adds one label and count per operation code. Codes other than the four
						// listed add nothing to result.
						foreach (var resSpecific in resDescriptionDict)
						{
							switch (resSpecific.Key)
							{
								case OperationStatistics.OperationCodeEnum.REC:
									result
										.Append(SR.TotalReconcilied)
										.Append(": ")
										.Append(resDescriptionDict[resSpecific.Key].Count.ToStringInvariant())
										.Append(' ');
									break;

								case OperationStatistics.OperationCodeEnum.PREREC:
									result
										.Append(SR.TotalPreReconcilied)
										.Append(": ")
										.Append(resDescriptionDict[resSpecific.Key].Count.ToStringInvariant())
										.Append(' ');
									break;

								case OperationStatistics.OperationCodeEnum.CNCL:
									result
										.Append(SR.TotalCancelations)
										.Append(": ")
										.Append(resDescriptionDict[resSpecific.Key].Count.ToStringInvariant())
										.Append(' ');
									break;

								case OperationStatistics.OperationCodeEnum.PRECNCL:
									result
										.Append(SR.TotalPreCancelations)
										.Append(": ")
										.Append(resDescriptionDict[resSpecific.Key].Count.ToStringInvariant())
										.Append(' ');
									break;
							}
						}

						// The notification is rebuilt on each successful account, so the one left
						// at the end comes from the last account processed. Its Accounts row still
						// lists every accessible account.
						notificationData.Origin = NotificationOrigin.Custom;
						notificationData.NotificationType = NotificationType.Success;

						var notifData = new NotificationCustomDTO
						{
							TemplateId = "#autorecNotificationMessage",
							EntityId = ClassesByIdRegistry.GetIdByTypeAsGuid(re.ResultType),
							TitleFormatKey = "RecResultDescriptionHeader",
							TitleFormatArguments = new[] { "<span class='text-info'>" + WebUtility.HtmlEncode(rcnProcessParams.Description) + "</span>" },
							Rows = new List<NotifictionCustomRowDTO>
							{
								new NotifictionCustomRowDTO
								{
									// The date row gets a value only when the params use a date
									// formula; otherwise Value stays null.
									LocaleKey = "ReconciliationDate",
									Value = rcnProcessParams.UseReconciliationDateFormula()
										? MiroLin.BL.SlidingDate.SlidingDateCalculator.CalculateDate(rcnProcessParams.ReconciliationDateFormula).ToString(UserCultureLocalizationHelper.ShortDateFormat)
										: null
								},
								new NotifictionCustomRowDTO
								{
									LocaleKey = "Accounts",
									Value = string.Join(Environment.NewLine, accs.Select(acc1 => acc1.Master.Code))
								}
							}
						};

						foreach (var resSpecific in resDescriptionDict)
						{
							// The key starts as "TotalReconcilied" and the switch replaces it per
							// code. Cancel codes get no CSS class, and unknown codes keep the
							// default key.
							var row = new NotifictionCustomRowDTO
							{
								LocaleKey = "TotalReconcilied",
								Value = resDescriptionDict[resSpecific.Key].Count.ToStringInvariant(),
								Link = resDescriptionDict[resSpecific.Key].Link
							};

							switch (resSpecific.Key)
							{
								case OperationStatistics.OperationCodeEnum.REC:
									row.LocaleKey = "TotalReconcilied";
									row.CssClass = "text-info";
									break;

								case OperationStatistics.OperationCodeEnum.PREREC:
									row.LocaleKey = "TotalPreReconcilied";
									row.CssClass = "text-success";
									break;

								case OperationStatistics.OperationCodeEnum.CNCL:
									row.LocaleKey = "TotalCancelations";
									break;

								case OperationStatistics.OperationCodeEnum.PRECNCL:
									row.LocaleKey = "TotalPreCancelations";
									break;
							}

							notifData.Rows.Add(row);
						}

						notificationData.Data = notifData;
					}, acc, null);
				}
				catch (LockFailedException)
				{
					// For example, on the 100th failure att becomes 100, the check fails, and the
					// job throws. Retried accounts go to the back of the queue, so other accounts
					// run in between.
					var att = ++attemptsDict[acc];
					if (att < MAX_ATTEMPTS_PER_ACCOUNT)
					{
						queue.Enqueue(acc);
					}
					else
					{
						// Throwing ends the whole job, and accounts still in the queue are not
						// processed.
						throw new HeavyJobException("Cannot lock account, processing skipped after "
							+ MAX_ATTEMPTS_PER_ACCOUNT.ToStringInvariant()
							+ " attempts. Code = '$" + (acc.Master).Code + "'");
					}
				}
			}

			// The returned text is the totals, then a separator, then every account's details. res
			// goes back to the pool once copied.
			result.Append(Environment.NewLine);
			result.Append("-----------");

			result.Append(res);

			PooledStringBuilder.Free(res);
			return result.GetStringAndRelease();
		}

		protected override void CheckIsRightsAvailableImpl(TParams prms)
		{
			if (prms == null)
			{
				throw new ArgumentNullException(nameof(prms));
			}

			var fp = IocContainer.Get<IFunctionalRightProcessor>();
			// The right is checked without a target object. If it is granted, no entity lookup is
			// needed.
			var rightState = fp.IsRightGranted<TRights>(typeof(RunRcnRight), (object)null, true);

			if (rightState.Granted)
			{
				return;
			}

			// The entity is loaded only to name it in the error message. The exception carries its
			// Id only when it was found.
			var rcnProcessParams = IocContainer.Get<IRepository<TEntity, long>>().Get(prms.Id, EagerLoadingMode.CascadeDetails);

			var message = string.Format(
				Cult.Inv(), 
				SR.NoFuncRightsForOperation,
				new RunRcnRight().LocalizedName,
				this.ExecutionCaption,
				rcnProcessParams?.Description);

			throw new NoFunctionalRightException(message, rcnProcessParams != null 
				? new Dictionary<string, long>{ { nameof(rcnProcessParams.Id), rcnProcessParams.Id} } 
				: null);
		}

		protected override bool TryHandleKnownException(Exception ex, TaskNotificationData taskNotification)
		{
			if (taskNotification == null)
			{
				throw new ArgumentNullException(nameof(taskNotification));
			}

			// Only HeavyJobException gets special handling: its notification type and Data become
			// the task notification. Every other exception goes to the base handler.
			var heavyEx = (ex as HeavyJobException);
			if (heavyEx == null)
			{
				return base.TryHandleKnownException(ex, taskNotification);
			}

			taskNotification.Origin = NotificationOrigin.Custom;
			taskNotification.NotificationType = heavyEx.NotificationType;
			taskNotification.Data = heavyEx.Data;
			return true;
		}
	}
}
