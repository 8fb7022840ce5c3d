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
					if (job.CronSchedule != entity.Job.CronSchedule)
					{
						job.CronSchedule = entity.Job.CronSchedule;
						_heavyJobRepo.Value.Update(job);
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
