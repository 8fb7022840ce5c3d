using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The reject list's single reimport and the reject's card, on a bank row rejected for its empty code.</summary>
    public partial class GridTests
    {
        /// <summary>The reject of the imported file's one line (a bank without its code).</summary>
        private static ImportReject RejectedBank(string description)
        {
            var file = ImportBanks(";" + description);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IRepository<ImportReject, long>>().Queryable.Single(r => r.IncomingFile.Id == file.Id);
        }

        /// <summary>(ReimportChecked answered NullReferenceException: General setup's operation codes were registered by no installer.)</summary>
        [TestMethod]
        public void ReimportChecked_OfARejectWithItsCodeFilled_StoresTheBankAndMarksTheRejectImported()
        {
            var code = "RC" + DateTime.Now.Ticks.ToString().Substring(8);
            var reject = RejectedBank("Corrected bank");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                reject.FixedData = code + ";Corrected bank"; // its code filled on its card
                IocContainer.Get<IRepository<ImportReject, long>>().Update(reject);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (ImportReject2SByController)CreateController("Common", "ImportReject2SBy", "ReimportChecked");
                var user = IocContainer.Get<IUserSession>().CurrentUser.Entity;
                user.Code = "RI" + DateTime.Now.Ticks;
                IocContainer.Get<IRepository<User, int>>().Update(user); // the run's user is stored
                controller.ReimportChecked(new[] { reject.Id });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.AreEqual("Corrected bank", IocContainer.Get<IRepository<Bank, int>>().Queryable.Single(b => b.Code == code).Description);
                Assert.AreEqual(RejectState.Imported, IocContainer.Get<IRepository<ImportReject, long>>().Get(reject.Id).State);
            }
        }
    }
}
