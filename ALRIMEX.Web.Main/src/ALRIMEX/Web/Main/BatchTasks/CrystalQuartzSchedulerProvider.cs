/*
 * Hands the CrystalQuartz dashboard the shared QuartzClientScheduler.Scheduler instance and
 * ignores the engine passed to CreateScheduler.
 */
using CrystalQuartz.Core.Contracts;
using MiroLin.Tech.BL.BatchTasks;

namespace ALRIMEX.Web.Main.BatchTasks
{
    public class CrystalQuartzSchedulerProvider : CrystalQuartz.Core.SchedulerProviders.ISchedulerProvider
    {
        public object CreateScheduler(ISchedulerEngine engine) => QuartzClientScheduler.Scheduler;
    }
}
