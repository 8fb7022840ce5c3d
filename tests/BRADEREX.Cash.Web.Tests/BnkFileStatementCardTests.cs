using System;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A bank statement posted through its card, with its Cash link's fields as the card posts them, is stored (the save handed the link's view model to NHibernate: 'No persister').</summary>
        [TestMethod]
        public void BnkFileStatementCard_PostedWithItsCashLink_IsSaved()
        {
            var tag = "ST" + DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + tag, Type = UserProfileType.Personal }).Id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = SignedIn(new BnkFileStatementController(new Lazy<IBaseEditControllerHelper<BnkFileStatement, BnkFileStatement, long>>(() => IocContainer.Get<IBaseEditControllerHelper<BnkFileStatement, BnkFileStatement, long>>())),
                    "BnkFileStatement", profileId, new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.SourceStatementId", tag },
                        { "Extenders[0].Value.Id", "0" }, { "Extenders[0].Value.Ver", "0" }, { "Extenders[0].Value.AccountRef", "0" } });
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var card = Posted<BnkFileStatement>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored

                Assert.IsInstanceOfType(controller.Create(card), typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
            }
            using (IocContainer.BeginScope())
                Assert.IsTrue(IocContainer.Get<IRepository<BnkFileStatement, long>>().Queryable.Any(s => s.SourceStatementId == tag));
        }
    }
}
