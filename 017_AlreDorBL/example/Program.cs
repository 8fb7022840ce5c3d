// Example: runs AlreDor.BL's synchronizer once, as a job runs it, against the OData service and the IXNEDOR services
// that App.config names, and prints the run's log (each entity group's created and updated counts).
// Usage: mono AlreDor.BL.Example.exe
using System;
using AlreDor.BL.SyncManagement;
using MiroLin.BL;

static class Program
{
    static void Main()
    {
        // The container as its callers start it: AlreDor.BL among the inspected assemblies (its version records).
        LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
        Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,AlreDor.BL");
        Model.InitializeContainer();
        using (IocContainer.BeginScope())
        {
            IocContainer.Get<IModelHelper>().InitCfg();
            var session = IocContainer.Get<ISessionHelper>();
            session.BeginTransaction();
            Console.Write(Synchronizer.Synchronize());
            session.CommitTransaction();
        }
    }
}
