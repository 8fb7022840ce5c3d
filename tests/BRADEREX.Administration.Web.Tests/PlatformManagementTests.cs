using System;
using System.Reflection;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.PlatformManagement;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>On a site with no file store key, the password posted through the platform management card creates the key
        /// (registry and database id) that the file store's crypto service then gives back;
        /// posted again without its password fields, it is refused with its message.</summary>
        [TestMethod]
        public void PlatformManagement_PostedPassword_CreatesTheFileStoreKey()
        {
            var password = "Key-" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                if (IocContainer.Get<MiroLin.Tech.BL.Users.IUserProfileRepository>().GetPublicProfile() == null) // the key's id is kept on it
                    IocContainer.Get<MiroLin.Tech.BL.Users.IUserProfileRepository>().Update(new MiroLin.Tech.BL.Users.UserProfile { Code = "PUBLIC", Type = MiroLin.Tech.BL.Users.UserProfileType.Public });
                IocContainer.Get<ICryptoAPI>().EncryptedKeyID = null;
                var controller = (PlatformManagementController)CreateController("Administration", "PlatformManagement", "Index");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());

                controller.Index(new EntityWithExtenders<PlatformManagementVM, int>
                    { Entity = new PlatformManagementVM { CryptoAPIPassword_NewPassword = password, CryptoAPIPassword_NewPassword2 = password } });
            }
            using (IocContainer.BeginScope())
            {
                var crypto = IocContainer.Get<ICryptoAPI>();
                Assert.IsTrue(CryptoAPI.IsPasswordMatchingToKey(password, crypto.EncryptedKeyID));
                Assert.IsNotNull(crypto.GetKey());
                // the card posted again without its password fields is refused with its message, the key kept
                var helper = IocContainer.Get<IFileAttachmentHelper>();
                Assert.IsFalse(helper.TryCreateFileStoreKey(null, null, null, out var message));
                Assert.AreEqual(MiroLin.Tech.BL.SR.InvalidPassword, message);
                Assert.IsFalse(helper.TryCreateFileStoreKey(password, null, null, out message));
                Assert.AreEqual(MiroLin.Tech.BL.SR.PasswordTooShort, message);
                Assert.IsTrue(CryptoAPI.IsPasswordMatchingToKey(password, crypto.EncryptedKeyID));
            }
        }

        /// <summary>The card's database fields: the server, name and schema of the connection the site uses, and the schema's version.</summary>
        [TestMethod]
        public void PlatformManagement_ShowsTheDatabaseOfTheConnection()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                MiroLin.Tech.BL.Settings.DBVersionInfo.SetScriptVer("7.2");
                var card = new PlatformManagementVM();
                Assert.AreEqual("postgres|public|7.2", card.DBName + "|" + card.SchemaName + "|" + card.DBVersion);
                StringAssert.Contains(card.DBServerName, "127.0.0.1");
            }
        }
    }
}
