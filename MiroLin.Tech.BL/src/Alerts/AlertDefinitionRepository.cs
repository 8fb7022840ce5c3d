using System;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.BatchTasks;

namespace MiroLin.Tech.BL.Alerts
{
	public class AlertDefinitionRepository : RepositorySecured<AlertDefinition, int>
	{
		private readonly Lazy<IRepository<HeavyJob, long>> _heavyJobRepo = new Lazy<IRepository<HeavyJob, long>>(IocContainer.Get<IRepository<HeavyJob, long>>);

		/// <summary>
		/// One transaction covers both the job's schedule update and the definition save, so they
		/// commit or roll back together.
		/// </summary>
		protected override AlertDefinition SaveOrUpdateImpl(AlertDefinition entity)
		{
			AlertDefinition result = null;
			Ses.DoInTransaction(() =>
			{
				if (entity.Job != null)
				{
					HeavyJob job = _heavyJobRepo.Value.Get(entity.Job.Id, EagerLoadingMode.CascadeDetails);
					// An edit card is bound onto the stored job, whose new schedule may be written before this save: the job's
					// parameters keep the schedule it was set on, and the job is rescheduled here.
					var handler = new AlertDefinitionJobHandler();
					var prms = handler.DeserializeParamsTyped(job.DataBag) ?? new AlertDefinitionJobParameters();
					if (job.CronSchedule != entity.Job.CronSchedule || prms.CronSchedule != entity.Job.CronSchedule)
					{
						job.CronSchedule = prms.CronSchedule = entity.Job.CronSchedule;
						job.DataBag = handler.SerializeParamsTyped(prms);
						((IHeavyJobRepository)_heavyJobRepo.Value).Update(job, true);
					}
					// The definition is given the loaded job rather than the incoming copy, whose
					// schedule has just been copied over.
					entity.Job = job;
				}
				result = base.SaveOrUpdateImpl(entity);
			});

			return result;
		}

		protected override void DoDelete(AlertDefinition entity)
		{
			Ses.DoInTransaction(() =>
			{
				// The job id is read before the definition is deleted. An id of 0 means there is
				// no job to remove.
				long jobId = entity?.Job?.Id ?? 0L;
				base.DoDelete(entity);
				if (jobId != 0L)
				{
					_heavyJobRepo.Value.Delete(jobId);
				}
			});
		}
	}
}
