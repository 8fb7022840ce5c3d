using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>The General setup module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (database w021_gs, App.config).</summary>
    [TestClass]
    public class GeneralSetupTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL");
            Model.InitializeContainer();
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        [TestMethod]
        public void Model_MapsAndCreatesItsSchema()
        {
        }
    }
}
