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
        // The container as its callers start it: AlreDor.BL among the inspected assemblies (its version records), and
        // this program's own pieces, as the batch host's (no HTTP request).
        LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
        Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,AlreDor.BL,AlreDor.BL.Example");
        Model.InitializeContainer();
        using (IocContainer.BeginScope())
        {
            IocContainer.Get<IModelHelper>().InitCfg();
            var session = IocContainer.Get<ISessionHelper>();
            session.FlushMode = NHibernate.FlushMode.Auto; // the mapping reads the version records the run has just saved
            session.BeginTransaction();
            Console.Write(Synchronizer.Synchronize());
            session.CommitTransaction();
        }
    }
}

/// <summary>The program runs outside any web request, as the batch host's jobs do.</summary>
public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
{
    public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
}
