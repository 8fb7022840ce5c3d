using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.AccAuthorization.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>The Account authorization module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (database w001_aa, App.config).</summary>
    [TestClass]
    public class AccAuthorizationTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.AccAuthorization.BL");
            Model.InitializeContainer();
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        [TestMethod]
        public void Schema_IsCreated()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(0, IocContainer.Get<IRepository<AccAuth, long>>().Queryable.Count(a => a.Id < 0));
        }
    }
}
