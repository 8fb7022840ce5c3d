/*
 * Background job handlers that undo reconciliation results. Each handler turns the selected
 * results into a set of operation ids, then unreconciles the results produced by those operations,
 * deletes their statistics and operation registry entries, and posts a success notification with
 * counts. The Single handlers map each selected result to its run. The Jobs handlers map each
 * result to its job and then to every operation registered for that job. Both feed HandleJobImpl
 * in the shared base, and the Multi subclasses change only cardinality and where the action is
 * offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using static MiroLin.Tech.BL.BatchTasks.ParamMetaData;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Shared base for all four handlers. The generic parameters name the result type and its two
    /// sides of linked entities, and only HandleJobImpl and WriteNotification hold real logic.
    /// </summary>
    public abstract class RunRemoveOperationsResultsHandlerBase<TRcnResult,TEnt1Link,TEnt1,TEnt2Link,TEnt2> : BaseJobHandler<TRcnResult, BatchTasksParams<Int64>>
        where TRcnResult : EntityVersioned<long>, IRcnResultBase<TEnt1Link,TEnt2Link>
        where TEnt1Link : Ent2Result<TEnt1, long, TRcnResult>
        where TEnt1 : EntityVersioned<long>
        where TEnt2Link : Ent2Result<TEnt2, long, TRcnResult>
        where TEnt2 : EntityVersioned<long>
    {
        /// <summary>
        /// Notifications of every one of the four types are shown for these jobs.
        /// </summary>
        public override NotificationType PredefinedShowNotificationIf => NotificationType.Info | NotificationType.Warning | NotificationType.Error | NotificationType.Success;
        public override ParamGuiLocation AvailableForRunIn => ParamGuiLocation.Dialog;
        public override Type GetJobEntityType()
        {
            return typeof(TRcnResult);
        }

        public override string GetJobEntityText(BatchTasksParams<Int64> prms)
        {
            // Returns null when no parameters are given; otherwise it returns the batch Id
            // formatted invariantly.
            return prms?.Id.ToStringInvariant();
        }

        public override bool BuildLinkToSelf()
        {
            return true;
        }

        /// <summary>
        /// Builds a custom notification that is always typed Success. The title gets the number of
        /// results, and the rows list the distinct account master codes and the distinct entity
        /// count for each side. Example: two results that share side-one entity 5 and hold side-two
        /// entities 7 and 8 give a title argument of 2 and rows of 1 and 2.
        /// </summary>
        protected virtual void WriteNotification(IReadOnlyCollection<TRcnResult> rcnResults,IReadOnlyCollection<TEnt1> ent1,IReadOnlyCollection<TEnt2> ent2, TaskNotificationData notificationData)
        {

            long GetDisctincCount(IEnumerable<IEntity> ent)
            {
                // One entity can be linked to several results, so ids are deduplicated before
                // counting.
                return ent.Select(x => x.Id).Distinct().Count();
            }

            long ent1DistNum = GetDisctincCount(ent1);
            long ent2DistNum = GetDisctincCount(ent2);

            // The master codes are joined with commas in the Accounts row, in order of first
            // appearance in rcnResults.
            var accounts = rcnResults.Select(x => x.GetAcc()).Select(x => x.MasterCode).Distinct();

            int jobNumber = rcnResults.Count;

            notificationData.Origin = NotificationOrigin.Custom;
            notificationData.NotificationType = NotificationType.Success;

            var notifData = new NotificationCustomDTO()
            {
                TemplateId = "#autorecNotificationMessage",
                EntityId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(TRcnResult)),
                TitleFormatKey = "RunRemoveOperationsResultsNotifTitle",
                TitleFormatArguments = new List<string>() { jobNumber.ToString() },
                Rows = new List<NotifictionCustomRowDTO>()
                {
                    new NotifictionCustomRowDTO() {LocaleKey = "Accounts", Value = string.Join(", ",accounts)},
                    new NotifictionCustomRowDTO() {TypeAssemblyQualifiedNameToLocalize = typeof(TEnt1).AssemblyQualifiedName, Value = ent1DistNum.ToString()},
                    new NotifictionCustomRowDTO() {TypeAssemblyQualifiedNameToLocalize = typeof(TEnt2).AssemblyQualifiedName, Value = ent2DistNum.ToString()}
                }
            };

            notificationData.Data = notifData;
        }

        /// <summary>
        /// Undoes the results of the given operations. The opIds are used both to look up results
        /// and statistics and as OperationRegistry ids to delete. When jobIds is non-empty it is
        /// appended to the diagnostic message. Throws on null opIds.
        /// </summary>
        protected virtual void HandleJobImpl(IReadOnlyCollection<long> opIds, TaskNotificationData notificationData, out string diagnoticMsg, string jobIds="")
        {
            if (opIds == null)
                throw new ArgumentNullException(nameof(opIds));

            var res = IocContainer.Get<IRcnResultBaseUnreconcilableRepository<TRcnResult>>();
            var statsRepo = IocContainer.Get<IRcnEngineStatisticsBaseRepository<TRcnResult>>();
            var operationRegistryRepo = IocContainer.Get<IRepository<OperationRegistry, long>>();
            // Result and statistic ids are fetched before anything is removed, so the counts in
            // the message describe what is about to be removed.
            var runIds = res.GetResultsByRunsIds(opIds).ToList();
            var statsIds = statsRepo.GetStatsByRunsIds(opIds).ToList();
            // The message arguments are the results count, the statistics count and the operations
            // count, in that order.
            diagnoticMsg = string.Format(Cult.Inv(), SR.RunRemoveOperationsResultsMessage, runIds.Count.ToStringInvariant(), statsIds.Count.ToStringInvariant(), opIds.Count.ToStringInvariant());

            if (!string.IsNullOrEmpty(jobIds)) {
                diagnoticMsg += string.Format(Cult.Inv(), SR.RunRemoveOperationsResultsJobIds, jobIds);
            }                
            // All loading and removal runs inside the UnRec reconciliation context, which is
            // disposed when the block ends.
            using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.UnRec))
            {
                var tr = IocContainer.Get<IRepository<TRcnResult, long>>();
                // Results and both sides' entities are materialized before
                // UnReconcilePropositionObj runs, so the notification uses the data as loaded
                // before unreconciling.
                IReadOnlyList<TRcnResult> rcnResults = tr.GetByIds(runIds);
                var ent1 = rcnResults.SelectMany(x => x.Entities1).Select(x => x.Ent).ToList();
                var ent2 = rcnResults.SelectMany(x => x.Entities2).Select(x => x.Ent).ToList();

                res.UnReconcilePropositionObj(runIds);
                var statsToRemove = statsIds.ToList();
                statsRepo.DeleteStats(statsToRemove);
                // Registry entries are deleted one id at a time, after the results and statistics
                // have been handled.
                foreach (var x in opIds)
                {
                    operationRegistryRepo.Delete(x);
                }

                //notification
                WriteNotification(rcnResults,ent1,ent2,notificationData);
            }
        }
    }

    [DisplayEntityName("RemoveOperationResults", typeof (SR))]
    public abstract class RunRemoveOperationsResultsHandlerSingle<TRcnResult,TEnt1Link,TEnt1,TEnt2Link,TEnt2> : RunRemoveOperationsResultsHandlerBase<TRcnResult,TEnt1Link,TEnt1,TEnt2Link,TEnt2>
        where TRcnResult : EntityVersioned<long>, IRcnResultBase<TEnt1Link, TEnt2Link>
        where TEnt1Link : Ent2Result<TEnt1, long, TRcnResult>
        where TEnt1 : EntityVersioned<long>
        where TEnt2Link : Ent2Result<TEnt2, long, TRcnResult>
        where TEnt2 : EntityVersioned<long>
    {
        /// <summary>
        /// Single cardinality; the Multi subclass changes only this and where the action is
        /// offered.
        /// </summary>
        public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Single;

        /// <summary>
        /// Requires a non-null job and parameters with a non-zero Id, otherwise it throws. The
        /// selected result ids in p.Ids are mapped to their run ids and handed to HandleJobImpl
        /// without job ids.
        /// </summary>
        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            if (heavyJob == null)
                throw new ArgumentNullException(nameof(heavyJob));

            var p = DeserializeParamsTyped(heavyJob.DataBag);
            if (p == null || p.Id == 0)
                throw new BLException(SR.InvalidJobParameters);
            // Each result is loaded with its details and first-level relations. Missing results
            // and results without a run are skipped, and a run shared by several results appears
            // once. Example: results 10 and 11 in run 3 and result 12 in run 4 give [3, 4].
            List<long> runIds= p
                .Ids.Select(id => (EntityWithExtenders<TRcnResult, long>)RepositoryHelper.GetWithExtenders(typeof(TRcnResult), id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations))
                .Where(r => ((IRcnResultBase)r?.Entity)?.Run != null)
                .Select(r => ((IRcnResultBase)r.Entity).Run.Id)
                .Distinct().ToList();
            HandleJobImpl(runIds, notificationData, out var diagnoticMsg);

            return diagnoticMsg;
        }
        /// <summary>
        /// Offered only from the dialog, as in the base.
        /// </summary>
        public override ParamGuiLocation AvailableForRunIn => ParamGuiLocation.Dialog;
    }

    [DisplayEntityName("RemoveOperationsResults", typeof (SR))]
    public abstract class RunRemoveOperationsResultsHandlerMulti<TRcnResult,TEnt1Link,TEnt1,TEnt2Link,TEnt2> : RunRemoveOperationsResultsHandlerSingle<TRcnResult,TEnt1Link,TEnt1,TEnt2Link,TEnt2>
        where TRcnResult : EntityVersioned<long>, IRcnResultBase<TEnt1Link,TEnt2Link>
        where TEnt1Link : Ent2Result<TEnt1, long, TRcnResult>
        where TEnt1 : EntityVersioned<long>
        where TEnt2Link : Ent2Result<TEnt2, long, TRcnResult>
        where TEnt2 : EntityVersioned<long>
    {
        public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Multiple;
        /// <summary>
        /// Also offered from the entity card.
        /// </summary>
        public override ParamGuiLocation AvailableForRunIn => ParamGuiLocation.CardAndDialog;
    }

    [DisplayEntityName("RemoveJobResults", typeof(SR))]
    public abstract class RunRemoveJobsResultsHandlerSingle<TRcnResult, TEnt1Link, TEnt1, TEnt2Link, TEnt2> : RunRemoveOperationsResultsHandlerSingle<TRcnResult, TEnt1Link, TEnt1, TEnt2Link, TEnt2>
        where TRcnResult : EntityVersioned<long>, IRcnResultBase<TEnt1Link, TEnt2Link>
        where TEnt1Link : Ent2Result<TEnt1, long, TRcnResult>
        where TEnt1 : EntityVersioned<long>
        where TEnt2Link : Ent2Result<TEnt2, long, TRcnResult>
        where TEnt2 : EntityVersioned<long>
    {

        /// <summary>
        /// Widens the scope from runs to jobs: every operation registered for the job of any
        /// selected result is undone, not only the runs the results came from.
        /// </summary>
        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            if (heavyJob == null)
                throw new ArgumentNullException(nameof(heavyJob));

            var p = DeserializeParamsTyped(heavyJob.DataBag);
            if (p == null || p.Id == 0)
                throw new BLException(SR.InvalidJobParameters);
            // Results without a run or a job are skipped, and job ids are deduplicated. The
            // sequence is deferred, so it is evaluated by each of its two uses below.
            var jobs = p.Ids
                .Select(id => (EntityWithExtenders<TRcnResult, long>)RepositoryHelper.GetWithExtenders(typeof(TRcnResult), id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations))
                .Where(r => ((IRcnResultBase)r?.Entity)?.Run?.Job != null)
                .Select(r => ((Entity<long>)((IRcnResultBase)r.Entity).Run.Job).Id)
                .Distinct();
            // Collects the distinct ids of every OperationRegistry row that belongs to one of
            // these jobs.
            var opIds = IocContainer.Get<IRepository<OperationRegistry, long>>().Queryable.Where(o => jobs.Contains(o.Job.Id)).Select(o => o.Id).Distinct().ToList();
            // The job ids, joined with commas, go into the diagnostic message.
            HandleJobImpl(opIds, notificationData, out var diagnoticMsg, string.Join(",", jobs));
            return diagnoticMsg;
        }
    }

    [DisplayEntityName("RemoveJobsResults", typeof(SR))]
    public abstract class RunRemoveJobsResultsHandlerMulti<TRcnResult, TEnt1Link, TEnt1, TEnt2Link, TEnt2> : RunRemoveJobsResultsHandlerSingle<TRcnResult, TEnt1Link, TEnt1, TEnt2Link, TEnt2>
        where TRcnResult : EntityVersioned<long>, IRcnResultBase<TEnt1Link, TEnt2Link>
        where TEnt1Link : Ent2Result<TEnt1, long, TRcnResult>
        where TEnt1 : EntityVersioned<long>
        where TEnt2Link : Ent2Result<TEnt2, long, TRcnResult>
        where TEnt2 : EntityVersioned<long>
    {
        /// <summary>
        /// Multiple cardinality and card availability, with the job-wide removal inherited
        /// unchanged.
        /// </summary>
        public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Multiple;

        public override ParamGuiLocation AvailableForRunIn => ParamGuiLocation.CardAndDialog;
    }
}
