/*
 * Checks that posting the incoming-file batch creation card with two uploaded files stores one
 * incoming file per upload. The upload carries the chosen import structure, the attachment type
 * and the file's content. The test has three stages, each in its own container scope with right
 * checks disabled. The first stores the structure and the type. The second binds and posts the
 * form with the files through an upload context. The third reads back the incoming files of that
 * structure.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Mvc;
using ALRIMEX.Web.Tests;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.Import;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The incoming files' batch creation card posted as the site posts it (the import structure's and attachment type's lookup
        /// ids, two files): an incoming file is made of each file, with the structure and the file's content (the action failed on a form
        /// without the files' modification times, and the file store was left unsaved).</summary>
        [TestMethod]
        public void IncomingFileBatchCreate_MakesAnIncomingFileOfEachPostedFile()
        {
            // The tag is the structure's code, the attachment type's name and part of each file's
            // content, so the assertions match only what this run created.
            var tag = "B" + DateTime.Now.Ticks;
            // Both ids are declared outside the first scope so that the form and the final query
            // can use them after that scope is disposed.
            long structureId;
            short typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                structureId = IocContainer.Get<IRepository<Structure, long>>().Update(new Structure { Code = tag, UsedIn = StructureUsageType.Import, Active = true }).Id;
                typeId = IocContainer.Get<IRepository<AttachmentType, short>>().Update(new AttachmentType { Name = tag }).Id;
            }
            // The lookup ids are posted as strings under the field names the card uses; no
            // modification-time fields are sent.
            var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.IsAllowedToDuplicate", "true" },
                { "Entity.ImportStructure_SSL_Id", structureId.ToString() }, { "Entity.Type_SSL_Id", typeId.ToString() } };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (IncomingFileController)CreateController("Administration", "IncomingFile", "BatchCreate", form);
                // The created controller's context is replaced with an upload context. It carries
                // the same form plus the two files and keeps the controller's route data. This
                // must happen before BindCard, which reads the form from this context.
                controller.ControllerContext = new ControllerContext(new UploadContext(new Uri("http://localhost/Administration/IncomingFile/BatchCreate"), form,
                    new PostedFile("a.txt", Encoding.UTF8.GetBytes("first " + tag)), new PostedFile("b.txt", Encoding.UTF8.GetBytes("second " + tag))), controller.RouteData, controller);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // BindCard binds the "entity" parameter from the replaced context's form and
                // asserts that the model state is valid before the action runs.
                controller.BatchCreate(BindCard<IncomingFileBatchCreator, long>(controller));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var files = IocContainer.Get<IRepository<IncomingFile, long>>().Queryable.Where(f => f.ImportStructure.Id == structureId).ToList();
                // AreEquivalent ignores order, so the two UTF-8 contents can come back in either
                // order; it also fixes the count at two.
                CollectionAssert.AreEquivalent(new[] { "first " + tag, "second " + tag }, files.Select(f => Encoding.UTF8.GetString(f.FileStore.GetContentPrepared())).ToList());
                // All would pass on an empty list, but the check above already requires exactly
                // two files.
                Assert.IsTrue(files.All(f => f.IsAllowedToDuplicate && f.FileStore.Type.Id == typeId));
            }
        }
    }
}
