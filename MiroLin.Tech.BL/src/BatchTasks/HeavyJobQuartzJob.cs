/*
 * Runs one heavy job under Quartz. It loads the job named in the job data, marks it Running, sets
 * the session user to the job's user and calls the handler's hooks around HandleJob. Whether the
 * run succeeds or fails, the finally block records the start and duration, picks the next state,
 * counts the run, writes one log entry and saves the job. Quartz runs no two instances with the
 * same job key at once.
 */
using System;
using System.Threading.Tasks;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using Quartz;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>One run of a heavy job: its handler works on its data as its user; the run's state, result and time are saved on the job, counted and logged (HeavyJobLog).</summary>
    [DisallowConcurrentExecution]
    public class HeavyJobQuartzJob : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {
            var repo = IocContainer.Get<IHeavyJobRepository>();
            var rights = IocContainer.Get<IFunctionalRightProcessor>();
            HeavyJob job;
            // The job is loaded and saved with functional right checks turned off, and the finally
            // block saves the same way.
            using (rights.TemporaryDisableFunctionalRightCheck())
            {
                job = repo.Get(context.MergedJobDataMap.GetLong(BatchTasksHelper.HEAVY_JOB_ID));
                // A job deleted since it was scheduled ends quietly; a job naming no handler runs none.
                if (string.IsNullOrEmpty(job?.HandlerName)) return Task.CompletedTask;
                job.State = JobState.Running;
                repo.Update(job);
            }
            if (job.User != null)
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = job.User };
            var handler = IocContainer.Get<IJobHandler>(job.HandlerName);
            var start = DateTimeHelper.UtcNow;
            try
            {
                handler.OnStartExcecuting();
                job.Result = handler.HandleJob(job.DataBag, job, new TaskNotificationData());
                job.LastRunState = JobRunState.Success;
                handler.UpdateJobContextAfterHandling(context, job);
                handler.OnEndExcecuting();
            }
            catch (Exception ex)
            {
                handler.OnException();
                job.Result = ex.Message;
                job.LastRunState = JobRunState.Error;
                // The wrapped exception reaches Quartz only after the finally block has saved the
                // Error state and the message.
                throw new JobExecutionException(ex);
            }
            finally
            {
                job.LastRunDateTime = start;
                job.LastRunDuration = DateTimeHelper.UtcNow - start;
                // A cron trigger that fires again leaves the job WaitingForRun. A StartNow trigger
                // has no next firing, so the job becomes Done.
                job.State = context.NextFireTimeUtc.HasValue ? JobState.WaitingForRun : JobState.Done;
                job.RunCount++;
                using (rights.TemporaryDisableFunctionalRightCheck())
                {
                    // Each run gets a new RunID, so each run here writes one log entry.
                    IocContainer.Get<IRepository<HeavyJobLog, long>>().Update(new HeavyJobLog { Job = job, RunID = Guid.NewGuid(), Msg = job.Result.TruncateMessage(255), // the log's message column holds 255 characters
                        State = job.LastRunState == JobRunState.Error ? JobState.Exceptional : JobState.Done });
                    repo.Update(job);
                }
            }
            return Task.CompletedTask;
        }
    }
}
