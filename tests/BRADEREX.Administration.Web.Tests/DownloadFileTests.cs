using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using FluentSecurity;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Administration.Web.Models.ExportImport;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Controllers.BaseController;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A report's result file (stored encrypted, as the report execution results list links it) is downloaded through
        /// Attachments/DownloadFile by a user whose role holds the logs' administration policy (CT_LOG_A): the action's policies pass
        /// and it answers the stored file's bytes; a user whose role holds another policy is refused (the outgoing files' rights had
        /// no class id and no policy held them, so every user was refused).</summary>
        [TestMethod]
        public void DownloadFile_ReportResult_AnswersItsBytesToThePolicysRoleAndRefusesAnother()
        {
            var bytes = Guid.NewGuid().ToByteArray();
            long fileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profiles = IocContainer.Get<IUserProfileRepository>(); // the file store key's id is kept on the public profile
                if (profiles.GetPublicProfile() == null)
                    profiles.Update(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                var crypto = IocContainer.Get<ICryptoAPI>();
                if (crypto.GetKey() == null)
                    crypto.StoreKey(CryptoAPI.DeriveKey("report files", new byte[16]), Convert.ToBase64String(new byte[16]));
                var file = new AttachedFileStore { Name = "Bank.xlsx", AttacheDateTime = DateTime.Now };
                file.SetContent(bytes);
                fileId = IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(file).Id;
                IocContainer.Get<IRepository<ReportExecutionResult, long>>().Update(new ReportExecutionResult { FileStore = file });
            }
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            foreach (var policy in new[] { "CT_LOG_A", "CT_USERS_R" })
                using (IocContainer.BeginScope())
                {
                    var controller = (AttachmentsController)CreateController(null, "Attachments", "DownloadFile");
                    ALRIMEX.Web.Tests.TestSignIn.WithDefaultPolicies(policies, policy);
                    var security = new ConfigurationExpression();
                    controller.ConfigSecurity(security);
                    var download = (IPolicyContainer)security.For(controller.GetType(), (Expression<Func<AttachmentsController, object>>)(c => c.DownloadFile(default(long))));
                    var refused = download.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured);

                    Assert.AreEqual(policy != "CT_LOG_A", refused, policy);
                    if (!refused)
                        CollectionAssert.AreEqual(bytes, ((MemoryStream)((FileStreamResult)controller.DownloadFile(fileId)).FileStream).ToArray());
                }
        }

        /// <summary>A report template as the schema worker stores it (CrystalReportManager.ReportStore: not encrypted, here the empty
        /// placeholder the templates are built with) is written out by Attachments/DownloadFile as an empty file: System.Web's
        /// response stream refused the empty byte array (ArgumentOutOfRangeException) and the download answered 500.</summary>
        [TestMethod]
        public void DownloadFile_EmptyReportTemplate_WritesAnEmptyFile()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var file = new AttachedFileStore { Name = "ListOfAccounts.rpt", AttacheDateTime = DateTime.Now };
                file.SetContentWithoutEncryption(new byte[0]);
                var fileId = IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(file).Id;
                var controller = (AttachmentsController)CreateController(null, "Attachments", "DownloadFile");
                var body = new StringWriter();

                controller.DownloadFile(fileId).ExecuteResult(new ControllerContext(new HttpContextWrapper(new HttpContext(
                    new HttpRequest("", "http://localhost/Attachments/DownloadFile", "fileId=" + fileId), new HttpResponse(body))), new RouteData(), controller));

                Assert.AreEqual("", body.ToString());
            }
        }

        /// <summary>A row of the outgoing files' list, its file store id in the field of that column.</summary>
        private class OutgoingFileRow { public long MiroLin_Tech_BL_ExportImport_OutgoingFile_FileStore_Id = 42; }

        /// <summary>The outgoing files' list rendered on the server links each row's file to its download (the cell showed the bare id).</summary>
        [TestMethod]
        public void OutgoingFileList_ServerRenderedFileColumn_LinksTheRowsFileToItsDownload()
        {
            using (IocContainer.BeginScope())
            {
                CreateController("Administration", "OutgoingFile", "Index"); // signed in, in a request
                var model = new OutgoingFileIndexModel(null, null);
                model.Init(new BaseModelContext("http://localhost/", "Administration", "OutgoingFile", "Index"), null, null,
                    GridShowMode.Grid, loadData: false);
                var html = (string)typeof(OutgoingFileIndexModel).GetMethod("GetColumnServerTemplate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(model, new object[] { new OutgoingFileRow(), (PropertyPathInfo)PropertyPathInfo.Create((OutgoingFile f) => f.FileStore.Id), typeof(long) });

                StringAssert.Contains(html, "DownloadFile?fileId=42'", html);
            }
        }
    }
}
