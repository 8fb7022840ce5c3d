using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>The heavy job repository (also the heavy jobs' IRepository, which the cards save and delete through), and the job handlers of every module, each named by its type's full name (HeavyJob.HandlerName).</summary>
    public class BatchTasksIocInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IHeavyJobRepository, IRepositoryExtended<HeavyJob, long>, IRepository<HeavyJob, long>>().ImplementedBy<HeavyJobRepository>().LifestyleTransient());
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<IJobHandler>().If(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
                .WithService.Select((t, b) => new[] { typeof(IJobHandler) }).Configure(c => c.Named(c.Implementation.FullName)).LifestyleTransient());
        }
    }
}
