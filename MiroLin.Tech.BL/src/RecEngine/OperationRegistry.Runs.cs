using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;

namespace MiroLin.Tech.BL.RecEngine
{
    public partial class OperationRegistry
    {
        /// <summary>The operation codes of the module (assembly) that declares entityType.</summary>
        public static IRegOperationCodes GetOperationCodesDef(Type entityType) =>
            IocContainer.GetAll<IRegOperationCodes>().FirstOrDefault(c => c.GetType().Assembly == entityType?.Assembly);

        /// <summary>Starts a run of the activity; saveNow false leaves the saving to EndOperation.</summary>
        public static OperationRegistry NewOperation(string activity, bool saveNow = true, HeavyJob job = null)
        {
            var run = new OperationRegistry { Activity = activity, Job = job, ExecutedBy = IocContainer.Get<Users.IUserSession>().CurrentUser?.Entity, RunDate = DateTimeHelper.UtcToday, StartDateTime = DateTimeHelper.UtcNow };
            return saveNow ? IocContainer.Get<IRepository<OperationRegistry, long>>().Update(run) : run;
        }

        /// <summary>Stamps the end of the run and saves it with its statistics.</summary>
        public static OperationRegistry EndOperation(OperationRegistry run)
        {
            if (run == null) throw new ArgumentNullException(nameof(run));
            run.EndDateTime = DateTimeHelper.UtcNow;
            return IocContainer.Get<IRepository<OperationRegistry, long>>().Update(run);
        }
    }
}
