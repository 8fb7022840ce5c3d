/*
 * Stores banks, currencies and companies through the test container, then drives the General setup
 * controllers' list and card actions by reflection and checks what they return or store. Call and
 * the local Post function clear the signed-in user and invoke the action chosen by name and
 * parameter shape. Most tests open a container scope with the functional-right check disabled and
 * read results back in a new scope, so they see the stored state rather than the objects they
 * built. The two repository tests keep the check on and sign in users with chosen roles. Codes
 * built from the clock keep each run's rows apart in a shared database.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Currency;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Tests;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The list and card actions of the General setup screens: export, settings modal, activation, attachments.</summary>
    public partial class GridTests
    {
        /// <summary>The action of the controller the site's factory gives for it (the screen's own or an extension's).</summary>
        private static object Call(Controller controller, string action, params object[] args)
        {
            // the request's logger, as the controller's BeginExecute sets it; the revisions name no user: the test's user is not stored
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            // Every action called this way runs with no signed-in user, whatever the caller set
            // before.
            IocContainer.Get<IUserSession>().CurrentUser = null;
            // Picks the first public method whose name and parameter count match, so overloads
            // that differ only in parameter types are not told apart; an exception thrown by the
            // action reaches the test wrapped in a TargetInvocationException.
            return controller.GetType().GetMethods().First(m => m.Name == action && m.GetParameters().Length == args.Length).Invoke(controller, args);
        }

        /// <summary>
        /// An xlsx file is a zip package, so joining the text of every entry finds a value
        /// whichever part of the workbook holds it.
        /// </summary>
        private static string Text(Stream xlsx)
        {
            // Disposing the ZipArchive also closes the stream it was given.
            using (var zip = new ZipArchive(xlsx))
                return string.Concat(zip.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd()));
        }

        [TestMethod]
        public void BankList_ExportsToExcel_ItsCheckedRowsToJson_AndByStructure()
        {
            // The tick count's digits from the ninth on change between runs, so the bank code is
            // new each time and needs no cleanup.
            var code = "XB" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The bank is stored before any export runs, so all three exports can find it; its
                // id feeds the two checked-row exports.
                var id = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Exported bank" }).Id;

                // The arguments are the grid request (page 1, 1000 rows), an empty filter, two
                // nulls and default Excel settings; the returned stream is searched with Text.
                var excel = (FileStreamResult)Call(CreateController("Common", "Bank", "ExportEntitiesToExcelByFilter"), "ExportEntitiesToExcelByFilter",
                    new DataSourceRequest { Page = 1, PageSize = 1000 }, new GridFilterModel(), null, null, new ExcelSettings());
                var json = (FileContentResult)Call(CreateController("Common", "Bank", "ExportChecked"), "ExportChecked", new[] { id });
                // With a single Code field and a ";" delimiter, each exported line holds just the
                // bank's code.
                var structure = new Structure { Code = code, EntityType = typeof(Bank), UsedIn = StructureUsageType.Export, DefaultRowType = StructureRowType.Variable, DefaultDelimiter = ";" };
                structure.Fields.Add(new StructureRowField { Owner = structure, Order = 1, Path = "Code", RowType = StructureRowType.Variable });
                var structId = IocContainer.Get<IRepository<Structure, long>>().Update(structure).Id;
                var byStructure = (FileContentResult)Call(CreateController("Common", "Bank", "ExportCheckedByStruct"), "ExportCheckedByStruct", new[] { id }, structId, false);

                StringAssert.Contains(Text(excel.FileStream), code);
                StringAssert.Contains(Encoding.UTF8.GetString(json.FileContents), "\"" + code + "\"");
                // Trim removes the line ending, so the whole export must equal the code.
                Assert.AreEqual(code, Encoding.UTF8.GetString(byStructure.FileContents).Trim());
            }
        }

        [TestMethod]
        public void BankList_ExcelSettingsModal_NamesTheFileAfterTheEntity()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The modal is asked for directly; its model carries the settings whose file name
                // is checked.
                var modal = (MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)Call(CreateController("Common", "Bank", "GetExcelSettingsModal"), "GetExcelSettingsModal", true, null);

                Assert.AreEqual("ExcelSettingsModal", modal.ViewName);
                // The expected name is the Bank entity's localized caption, not a fixed string.
                Assert.AreEqual(MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof(Bank)),
                    ((TicketTemplateSelectorViewModel<ExcelSettings>)modal.Model).Settings.ExcelName);
            }
        }

        [TestMethod]
        public void Currency_DeactivatedAndActivatedThroughItsCards()
        {
            // Example: at second 30 and millisecond 125, 30 % 26 = 4 gives 'E' and 125 % 26 = 21
            // gives 'V', so the code is "QEV". Such short codes can repeat, and the next lines
            // handle that.
            var code = "Q" + (char)('A' + DateTime.Now.Second % 26) + (char)('A' + DateTime.Now.Millisecond % 26);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var currencies = IocContainer.Get<IRepository<Currency, string>>();
                // A currency left by an earlier run is reused and reset to active with no close
                // date, so the deactivation always starts from the same state.
                var currency = currencies.Get(code) ?? new Currency { Id = code, Description = "Deactivated currency" };
                currency.Active = true;
                currency.CloseDate = null;
                currencies.Update(currency);
                // Deactivating needs a close date; today's date is passed.
                Post("Deactivate", new CurrencyDeactivationViewModel { Id = code, Active = false, CloseDate = DateTime.Today });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Reading in a fresh scope checks the stored flag, not the object the card
                // changed.
                Assert.IsFalse(IocContainer.Get<IRepository<Currency, string>>().Get(code).Active);
                Post("Activate", new CurrencyDeactivationViewModel { Id = code, Active = true });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.IsTrue(IocContainer.Get<IRepository<Currency, string>>().Get(code).Active);

            // A new controller is made for each action. It gets a UrlHelper over an empty route
            // collection so that building URLs during the action has a helper to use.
            void Post(string action, CurrencyDeactivationViewModel vm)
            {
                var controller = CreateController("Common", "Currency", action);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, new System.Web.Routing.RouteCollection());
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The overload whose single parameter is not a string is the one taking the view
                // model, which is passed wrapped as EntityWithExtenders. Single also throws if any
                // method with that name has other than one parameter.
                controller.GetType().GetMethods().Single(m => m.Name == action && m.GetParameters().Single().ParameterType != typeof(string))
                    .Invoke(controller, new object[] { new EntityWithExtenders<CurrencyDeactivationViewModel, string> { Entity = vm } });
            }
        }

        /// <summary>A currency read through the site's container is refused to a signed-in user whose roles lack the currency's read right
        /// (the repository's rights were never checked: the interceptor asked for the class's method), and allowed once a policy of his role grants it.</summary>
        [TestMethod]
        public void CurrencyRepository_ReadRefusedWithoutTheReadRight_AllowedWithIt()
        {
            // The rights check stays enabled in this test, so the repository enforces it.
            using (IocContainer.BeginScope())
            {
                var session = IocContainer.Get<IUserSession>();
                var user = new EntityWithExtenders<User, int> { Entity = new User { Code = "reader" } };
                session.CurrentUser = user;
                var currencies = IocContainer.Get<IRepository<Currency, string>>();
                // A user with no roles holds no rights, so the read must throw before any currency
                // is returned.
                Assert.ThrowsException<NoFunctionalRightException>(() => currencies.Get("EUR"));

                var policy = new SecurityPolicy { Code = "CURRENCY_R" };
                // The policy grants only CurrencyRights' read right.
                policy.FunctionalRights.Add(FunctionalRightsContainer.FunctionalRightByType<CurrencyRights>(typeof(MiroLin.Tech.BL.Security.Rights.ReadRight)));
                var role = new UserRole { Code = "READER" };
                role.SecurityPolicies.Add(policy);
                user.Entity.UserRoles.Add(role);
                // Assigning the same user again makes the session read the roles added since the
                // first sign-in.
                session.CurrentUser = user; // the granted rights are read as the user signs in
                // The test passes here only if the read no longer throws.
                currencies.Get("EUR");
                session.CurrentUser = null;
            }
        }

        /// <summary>A bank, whose rights definition names IRepositoryExtended&lt;Bank, int&gt;, read through the site's container is refused to a
        /// signed-in user without its read right (its repository was the plain one: no rights check, no four-eyes hook).</summary>
        [TestMethod]
        public void BankRepository_ReadRefusedWithoutTheReadRight()
        {
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = new User { Code = "reader" } };
                // ThrowsExactly fails if a type derived from NoFunctionalRightException is thrown
                // instead.
                Assert.ThrowsExactly<NoFunctionalRightException>(() => IocContainer.Get<IRepository<Bank, int>>().Get(1));
                IocContainer.Get<IUserSession>().CurrentUser = null;
            }
        }

        /// <summary>
        /// The caller must have opened a scope, and the rights check is disabled by both callers. A
        /// public profile is created only when none exists, then the company is stored and its id
        /// returned.
        /// </summary>
        private static int SaveCompany(string code)
        {
            IocContainer.Get<IUserSession>().CurrentUser = null;
            var profiles = IocContainer.Get<IUserProfileRepository>();
            if (profiles.GetPublicProfile() == null)
                profiles.Update(new UserProfile { Code = "PUBLIC" + code, Type = UserProfileType.Public });
            return IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Company " + code }).Id;
        }

        /// <summary>A company with an attached file saved unchanged through the card's edit keeps its file (the edit deleted the links it kept).</summary>
        [TestMethod]
        public void Company_SavedUnchangedWithItsAttachment_KeepsIt()
        {
            // The helper is resolved on each call, so each scope gets it from its own container
            // scope.
            ALRIMEX.Web.Main.Controllers.AttachmentController.IEntityWithAttachmentsControllerHelper<Company, Company, int, CmpFileStore> helper() =>
                IocContainer.Get<ALRIMEX.Web.Main.Controllers.AttachmentController.IEntityWithAttachmentsControllerHelper<Company, Company, int, CmpFileStore>>();
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                id = SaveCompany("AK" + DateTime.Now.Ticks.ToString().Substring(8));
                var company = helper().GetEntityWithExtenders(id);
                var store = IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(new AttachedFileStore { Name = "note.txt", IsEncrypted = false, AttacheDateTime = DateTime.Now });
                company.Entity.Files.Add(new CmpFileStore { Owner = company.Entity, FileStore = store });
                // The first edit stores the company with its new file link inside the helper's
                // transaction.
                helper().DoInTransaction(() => helper().EditEntityWithAttachment(id, company, null));
            }
            // Each pass opens a fresh scope, so the company and its files are reloaded from
            // storage rather than reused.
            for (var i = 0; i < 2; i++) // the file is there once attached, and again after the card is saved unchanged
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var company = helper().GetEntityWithExtenders(id);
                    Assert.AreEqual("note.txt", company.Entity.Files.Single().FileStore.Name);
                    helper().DoInTransaction(() => helper().EditEntityWithAttachment(id, company, null));
                }
        }

        [TestMethod]
        public void Company_AttachedFileIsReadBack()
        {
            var code = "AC" + DateTime.Now.Ticks.ToString().Substring(8);
            // This scope keeps the rights check enabled while it sets up the profile and the key.
            using (IocContainer.BeginScope()) // the file store's key, as the platform's card stores it, before the upload's request
            {
                var profiles = IocContainer.Get<IUserProfileRepository>(); // its id is kept on the public profile, which the initial data makes
                if (profiles.GetPublicProfile() == null)
                    profiles.Update(new UserProfile { Code = "PUBLIC", Description = "Public", Type = UserProfileType.Public });
                var crypto = IocContainer.Get<ICryptoAPI>();
                // A key is stored only when none exists, so later runs reuse the first one.
                if (crypto.GetKey() == null)
                    crypto.StoreKey(CryptoAPI.DeriveKey("company files", new byte[16]), Convert.ToBase64String(new byte[16]));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var id = SaveCompany(code);
                var controller = CreateController("Common", "Company", "UploadFiles");
                // The UploadContext carries the uploaded file's name and bytes, and the route data
                // comes from the original context.
                controller.ControllerContext = new ControllerContext(new UploadContext(new Uri("http://localhost/Common/Company/UploadFiles"), "note.txt",
                    Encoding.UTF8.GetBytes("attached to " + code)), controller.RouteData, controller);

                // The company id is passed as a string, and "a note" goes in the last argument.
                var answer = (JsonResult)Call(controller, "UploadFiles", id.ToString(), null, null, "a note");

                // If no JSON answer came back, the failure message shows the text the controller
                // wrote to its response.
                Assert.IsNotNull(answer, ((WrittenResponse)controller.Response).Text.ToString());
                var company = IocContainer.Get<IRepository<Company, int>>().Get(id);
                // The stored content read back as UTF-8 must equal the uploaded text.
                Assert.AreEqual("attached to " + code, Encoding.UTF8.GetString(company.Files.Single().FileStore.GetContentPrepared()));
                // the answer's link, as the card lists the file, hands the download action (its parameter fileId) the file's id
                var link = new Uri(new Uri("http://localhost"), ((MiroLin.Web.Controllers.AttachmentController.AttachmentsResult)answer.Data).files.Single().DownloadFileUrl);
                Assert.AreEqual("/Attachments/DownloadFile?fileId=" + company.Files.Single().FileStore.Id, link.PathAndQuery);
                // The download action is reached through a controller created without an area, and
                // its stream's bytes must match the upload.
                var download = (FileStreamResult)Call(CreateController(null, "Attachments", "DownloadFile"), "DownloadFile", company.Files.Single().FileStore.Id);
                Assert.AreEqual("attached to " + code, Encoding.UTF8.GetString(((MemoryStream)download.FileStream).ToArray()));
            }
        }
    }
}
