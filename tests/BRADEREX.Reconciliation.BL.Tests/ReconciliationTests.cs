using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>Like the batch host's security manager: no SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        public override void ReInitializeSBy() { }
        public override int GetTokenForCurrentContext() => throw new NotSupportedException();
    }

    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>The Reconciliation module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (database w026_rec, App.config).</summary>
    [TestClass]
    public class ReconciliationTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.Reconciliation.BL");
            Model.InitializeContainer();
            try
            {
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
            }
            catch (Exception e) { var i = e; while (i.InnerException != null) i = i.InnerException; throw new Exception("DIAG " + i.GetType() + ": " + i.Message + " @ " + i.StackTrace); }
        }

        [TestMethod]
        public void Model_Maps()
        {
        }
    }
}
