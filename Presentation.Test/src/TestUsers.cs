using System.Security.Authentication;
using System.Web.Security;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using Presentation.Test.TestHelper;
using NHibernate.Envers;
using BRADEREX.GeneralSetup.BL;

namespace Presentation.Test
{
    /// <summary>
    ///This is a test class for TestUsersTest and is intended
    ///to contain all TestUsersTest Unit Tests
    ///</summary>
    [TestClass()]
    public class TestUsers
    {
        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get;
            set;
        }

        #region Methods

        [TestMethod]
        public void AddTestData()
        {
            // Each EndSession call closes the current session, so every group of created data is
            // flushed before the next group reads it back.
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            var rep = new Repository();

            // Users are created first because the dashboards, logs and batch tasks that follow can
            // depend on them.
            Repository.CreateUserData();
            sessionHelper.EndSession();

            Repository.CreateUpdateDashboards(forProduction:false);
            sessionHelper.EndSession();

            rep.CreateLogEntities();
            Repository.CreateUserActivityLogEntities();
            Repository.CreateBatchTasks();

            sessionHelper.EndSession();

            // The metadata stamp is updated last, once all the test data is in the database.
            DBVersionInfo.UpdateMetadataStamp();
        }

        #endregion
    }
}
