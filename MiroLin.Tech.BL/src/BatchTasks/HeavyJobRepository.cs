using System;
using System.Linq;
using MiroLin.BL;
using Quartz.Impl;

namespace MiroLin.Tech.BL.BatchTasks
{
    public class HeavyJobRepository : RepositoryExtended<HeavyJob, long>, IHeavyJobRepository
    {
        /// <summary>Saves the job; a job waiting for its run is then (re)scheduled on the schedulers of this process.</summary>
        public HeavyJob Update(HeavyJob entity, bool ignoreScheduleExceptions, bool addToSchedule = true)
        {
            var res = Update(entity);
            if (addToSchedule && res.State == JobState.WaitingForRun)
                foreach (var scheduler in SchedulerRepository.Instance.LookupAll())
                    try { BatchTasksHelper.ScheduleJob(scheduler, res); }
                    catch (Exception) when (ignoreScheduleExceptions) { }
            return res;
        }

        /// <summary>A waiting job whose schedule changed (the cards save through IRepository&lt;HeavyJob, long&gt;) is rescheduled on the schedulers of this process
        /// once the save commits.</summary>
        protected override HeavyJob SaveOrUpdateImpl(HeavyJob entity)
        {
            var cronChanged = !Ses.IsEntityTransient(entity) && IsEntityPropDirty(entity, nameof(HeavyJob.CronSchedule));
            var res = base.SaveOrUpdateImpl(entity);
            if (cronChanged && res.State == JobState.WaitingForRun)
                AfterCommit(scheduler => BatchTasksHelper.ScheduleJob(scheduler, res));
            return res;
        }

        /// <summary>A deleted job's log rows go with it, and its trigger once the delete commits.</summary>
        protected override void DoDelete(HeavyJob entity)
        {
            var logs = IocContainer.Get<IRepository<HeavyJobLog, long>>();
            logs.Delete(logs.Queryable.Where(l => l.Job.Id == entity.Id).ToList());
            var key = BatchTasksHelper.GetJobKey(entity);
            base.DoDelete(entity);
            AfterCommit(scheduler => scheduler.DeleteJob(key).Wait());
        }

        private void AfterCommit(Action<Quartz.IScheduler> onScheduler) =>
            Ses.ActionsAfterTransactionEnds.Add((Guid.NewGuid(), typeof(HeavyJob)), new MiroLin.BL.NHibSession.AfterTransactionEventData(_ =>
            {
                foreach (var scheduler in SchedulerRepository.Instance.LookupAll())
                    onScheduler(scheduler);
            }, null));

        /// <summary>The oldest new job, null when none is queued.</summary>
        public HeavyJob ReceiveNextJob() => Queryable.Where(j => j.State == JobState.New).OrderBy(j => j.Id).FirstOrDefault();

        /// <summary>Each handler with a default schedule gets its predefined job, waiting for its runs.</summary>
        public void SynchronizeDefaultJobsWithDB()
        {
            var existing = Queryable.Where(j => j.IsPredefined).Select(j => j.HandlerName).ToList();
            foreach (var handler in IocContainer.GetAll<IJobHandler>().Where(h => h.DefaultSchedule != null && !existing.Contains(h.GetType().FullName)))
                Update(new HeavyJob { HandlerName = handler.GetType().FullName, CronSchedule = handler.DefaultSchedule, State = JobState.WaitingForRun, IsPredefined = true }, true, false);
        }
    }
}
