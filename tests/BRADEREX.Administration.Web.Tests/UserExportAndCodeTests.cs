using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The controller the site makes for the users' action (the exports are an extension controller's).</summary>
        private static Controller UserCard(string action)
        {
            var controller = CreateController("Administration", "User", action);
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
            return controller;
        }

        /// <summary>The users' list exports its checked user to Excel and to JSON without his password hash (both wrote it beside his code); the JSON
        /// imported again with Replace keeps his stored hash (the hash missing from the file was copied onto him).</summary>
        [TestMethod]
        public void UserList_ExportsOfACheckedUser_WriteNoPasswordHash()
        {
            var code = "UX" + DateTime.Now.Ticks.ToString().Substring(8);
            var user = new User { Code = code, Description = code, PasswordHash = "salt" + code + ":hash" };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserRepository>().Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
                object Export(string action, params object[] args) { var c = UserCard(action); return c.GetType().GetMethod(action).Invoke(c, args); }
                var json = System.Text.Encoding.UTF8.GetString(((FileContentResult)Export("ExportChecked", new[] { user.Id })).FileContents);
                string cells;
                using (var book = new ClosedXML.Excel.XLWorkbook(((FileStreamResult)Export("ExportEntitiesToExcelByIds", new[] { user.Id }, new ExcelSettings())).FileStream))
                    cells = string.Join("|", book.Worksheet(1).CellsUsed().Select(c => c.GetString()));

                StringAssert.Contains(json, code);
                StringAssert.Contains(cells, code);
                Assert.IsFalse(json.Contains("salt" + code), json);
                Assert.IsFalse(cells.Contains("salt" + code), cells);
                var model = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel { ContainerType = typeof(User).FullName };
                model.Items[user.Id.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { ActionForEntity = ImportActionEnum.Replace };
                MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ImportEntitiesJSON(typeof(User), json, model, new ImportContext());
            }
            using (IocContainer.BeginScope())
                Assert.AreEqual("salt" + code + ":hash", IocContainer.Get<IRepository<User, int>>().Get(user.Id).PasswordHash);
        }

        /// <summary>The user card refuses the code of another user (the sign-in name): the card comes back invalid and no second user
        /// is stored, nor his personal profile (he was, and signing in found the first).</summary>
        [TestMethod]
        public void UserCard_CreateWithAnotherUsersCode_IsRefusedAndStoresNothing()
        {
            var code = "UD" + DateTime.Now.Ticks.ToString().Substring(8);
            Controller second = null;
            foreach (var user in new[] { new User { Code = code, Name = "First", NewPassword = "Card-pass1" }, new User { Code = code, Name = "Second", NewPassword = "Card-pass1" } })
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    ((UserController)(second = UserCard("Create"))).Create(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));

            Assert.IsFalse(second.ModelState.IsValid);
            using (IocContainer.BeginScope())
            {
                Assert.AreEqual("First", IocContainer.Get<IRepository<User, int>>().Queryable.Single(u => u.Code == code).Name);
                Assert.AreEqual(1, IocContainer.Get<IRepository<UserProfile, long>>().Queryable.Count(p => p.Code == code)); // the personal profile made for him
            }
        }
    }
}
