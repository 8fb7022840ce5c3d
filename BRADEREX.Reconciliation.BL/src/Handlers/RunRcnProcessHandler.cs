/*
 * Job handlers for running reconciliation processes and removing their results. The run parameters
 * carry an optional reconciliation date formula. When the parameter form is built, the stored
 * formula of the selected process parameters is attached to that field. When a job is saved, a
 * non-empty formula overwrites the stored one before the job is scheduled and linked to those
 * parameters. The multi-process handler splits the selected ids into one single-process run per id
 * and saves through the single handler. The remove-results handlers only close the generic base
 * classes over the bank/GL types.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using Castle.DynamicProxy.Generators;

namespace BRADEREX.Reconciliation.BL.Handlers
{

	[ServerPreprocess]
	public class RunRcnProcessParams : BatchTasksParams<long>
	{
		[BatchTaskParamType(ParamMetaData.BatchTaskParameterType.Text)]
		[PropertyDisplayName("GeneralReconciliationDate", typeof(SR))]
		public string ReconciliationDateFormula { get; set; }
	}

	public abstract class RunRecRcnProcessHandlerBase
		: RunRcnProcessHandlerBase<
			RcnProcessParams, RunRcnProcessParams, RcnProcess2Job, RcnEngine, RcnProcess2Params,
			RcnProcess, RcnRule, RcnProcess2Rule, Account2Rec, Account, RcnProcessParamsRights>
	{
		/// <summary>
		/// Being an iterator, the method runs nothing, not even the null checks, until the result
		/// is enumerated; every entry is passed through, and only the formula entry is enriched.
		/// </summary>
		protected override IEnumerable<ParamMetaData> PreprocessParams(IEnumerable<ParamMetaData> paramsMetaData, RunRcnProcessParams currentParams, Type entityType, string additionalData = null)
		{
			if (paramsMetaData == null)
				throw new ArgumentNullException(nameof(paramsMetaData));

			if (currentParams == null)
				throw new ArgumentNullException(nameof(currentParams));

			foreach (var paramMetaData in paramsMetaData)
			{
				if (paramMetaData.PropertyName == nameof(RunRcnProcessParams.ReconciliationDateFormula))
				{
					// The stored parameters are loaded by the current Id; if none is found, null
					// is added under the key.
					var prms = IocContainer.Get<IRepository<RcnProcessParams, long>>().Get(currentParams.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
					paramMetaData.PossibleValues.Add("attr:data-general-formula", prms?.ReconciliationDateFormula);
					yield return paramMetaData;
				}
				else
				{
					yield return paramMetaData;
				}
			}
		}

	}

    [DisplayEntityName("RunRecRcnProcess", typeof(SR))]
    public class RunRecSingleRcnProcessHandler : RunRecRcnProcessHandlerBase
    {
        public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Single;

        public override string ShortCaption => SR.RunRcnProcess;

        public override IEnumerable<HeavyJob> CreateJobsImpl(RunRcnProcessParams prms, IList<(object, string)> errs)
        {
			// Because of yield, this check throws only on first enumeration, not when the method
			// is called.
			if (prms == null)
				throw new ArgumentNullException(nameof(prms));

			foreach (var job in base.CreateJobsImpl(prms, errs))
            {
                yield return job;
            }
        }

        public override HeavyJob SaveNewJob(HeavyJob job, bool ignoreSchedulerExceptions = true, bool addToSchedule = true)
        {
			if (job == null)
				throw new ArgumentNullException(nameof(job));

			var prms = DeserializeParamsTyped(job.DataBag);
			
			var rcnProcessParamsRepo = IocContainer.Get<IRepository<RcnProcessParams, long>>();
			var processPms = rcnProcessParamsRepo.Get(prms.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);

			// A null or empty formula leaves the stored formula as it is; otherwise the stored
			// record is updated with it.
			if (!string.IsNullOrEmpty(prms.ReconciliationDateFormula))
			{
				processPms.ReconciliationDateFormula = prms.ReconciliationDateFormula;

				// Create and update rights for RcnProcessParams are enabled only for the scope of
				// this using block, which covers the single Update call.
				using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor<RcnProcessParams>(
					SimpleRight<CreateRight>.Inst,
					SimpleRight<UpdateRight>.Inst
					))
				{
					rcnProcessParamsRepo.Update(processPms);

				}
					
			}

			// The job returned by the base save is the one linked below, so the link is written
			// only after this returns.
			job = base.SaveNewJob(job, ignoreSchedulerExceptions, addToSchedule);

			var rcn2JobRepo = IocContainer.Get<IRepository<RcnProcess2Job, long>>();
            rcn2JobRepo.Update(new RcnProcess2Job { ProcessPms = processPms, Job = job });

            return job;
        }
    }

    [DisplayEntityName("RunRecRcnProcesses", typeof(SR))]
    public class RunRecMultiRcnProcessHandler : RunRecRcnProcessHandlerBase
    {
        public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Multiple;

        public override string ShortCaption => SR.RunRcnProcesses;

        public override ParamMetaData.ParamGuiLocation AvailableForRunIn => ParamMetaData.ParamGuiLocation.Cockpit;

        public override IEnumerable<HeavyJob> CreateJobsImpl(RunRcnProcessParams prms, IList<(object, string)> errs)
        {
			if (prms == null)
				throw new ArgumentNullException(nameof(prms));

			var singleHandler = new RunRecSingleRcnProcessHandler();
			// this handler operates on multiple recEngines that are built from json so we can't create multiple jobs by it
			// we will run single recEngine for each id - nasty but works
			var ids = new List<long>(prms.Ids);
			foreach (var id in ids)
			{
				prms.Ids = new List<long> { id };
				// The jobs are enumerated inside the loop, before prms.Ids is replaced again, so
				// the lazily run single handler sees the current one-id list.
				var jobs = singleHandler.CreateJobsImpl(prms, errs);
				foreach (var job in jobs)
				{
					yield return job;
				}
			}

        }

        public override HeavyJob SaveNewJob(HeavyJob job, bool ignoreSchedulerExceptions = true, bool addToSchedule = true)
        {
			// A fresh single handler saves each job, so multi-process jobs also get the formula
			// update and the RcnProcess2Job link.
			return new RunRecSingleRcnProcessHandler().SaveNewJob(job, ignoreSchedulerExceptions, addToSchedule);
        }
    }

    [DisplayEntityName("RemoveOperationResults", typeof(SR))]
    public class RunRemoveRcnBnkGlOpsResultsHandlerSingle : RunRemoveOperationsResultsHandlerSingle<RcnBnkGlResult, RcnBnkGl2Bnk, BnkStatement, RcnBnkGl2Gl, GlStatement>
    {
    }

    [DisplayEntityName("RemoveOperationsResults", typeof(SR))]
    public class RunRemoveRcnBnkGlOpsResultsHandlerMulti : RunRemoveOperationsResultsHandlerMulti<RcnBnkGlResult, RcnBnkGl2Bnk, BnkStatement, RcnBnkGl2Gl, GlStatement>
    {
    }


    [DisplayEntityName("RemoveJobResults", typeof(SR))]
    public class RunRemoveRcnBnkGlJobsResultsHandlerSingle : RunRemoveJobsResultsHandlerSingle<RcnBnkGlResult, RcnBnkGl2Bnk, BnkStatement, RcnBnkGl2Gl, GlStatement>
    {
        public override string ShortCaption => SR.RemoveARJobResults;
    }

    [DisplayEntityName("RemoveJobsResults", typeof(SR))]
    public class RunRemoveRcnBnkGlJobsResultsHandlerMulti : RunRemoveJobsResultsHandlerMulti<RcnBnkGlResult, RcnBnkGl2Bnk, BnkStatement, RcnBnkGl2Gl, GlStatement>
    {
        public override string ShortCaption => SR.RemoveARJobsResults;
    }
}
