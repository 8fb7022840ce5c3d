using System;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Tests;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>A list's import by structure (banks, currencies): the file posted from its dialog, then its job run as the batch-task host runs it.</summary>
    public partial class GridTests
    {
        /// <summary>Posts the lines to the bank list's ImportByStruct with a structure of Code and Description, runs the job it saves; the incoming file.</summary>
        private static IncomingFile ImportBanks(string lines) => Import("Bank", typeof(Bank), lines, nameof(Bank.Code), nameof(Bank.Description));

        /// <summary>Posts the lines to the list's ImportByStruct with a structure of the paths, runs the job it saves; the incoming file.</summary>
        private static IncomingFile Import(string screen, Type entityType, string lines, params string[] paths)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var structure = new Structure { Code = "IMP" + DateTime.Now.Ticks, EntityType = entityType, UsedIn = StructureUsageType.Import, Active = true };
                for (int i = 0; i < paths.Length; i++)
                    structure.Fields.Add(new StructureRowField { Owner = structure, Order = i, Path = paths[i], FieldType = StructureFieldType.Property });
                var structId = IocContainer.Get<IRepository<Structure, long>>().Update(structure).Id;
                var controller = CreateController("Common", screen, "ImportByStruct");
                var user = IocContainer.Get<IUserSession>().CurrentUser.Entity;
                user.Code = "IMP" + DateTime.Now.Ticks;
                IocContainer.Get<IRepository<User, int>>().Update(user); // the job's user is stored
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                controller.GetType().GetMethod("Initialize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(controller, new object[] { controller.ControllerContext.RequestContext }); // as MVC starts it: the list's controller gets the request
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                controller.GetType().GetMethod("ImportByStruct").Invoke(controller, new object[] { new[] { new PostedFile("banks.csv", Encoding.UTF8.GetBytes(lines)) }, structId, null, ImportActionEnum.None, ImportActionEnum.None });
                Assert.IsNull(controller.TempData["warning"], (string)controller.TempData["warning"]);
            }
            long fileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var job = IocContainer.Get<IHeavyJobRepository>().Queryable.Where(j => j.HandlerName == typeof(RunSingleFileImportHandler).FullName).OrderByDescending(j => j.Id).First();
                var handler = IocContainer.Get<IJobHandler>(job.HandlerName);
                handler.HandleJob(job.DataBag, job, new TaskNotificationData());
                job.State = JobState.Done; // as the host leaves it (no other host runs it again)
                IocContainer.Get<IHeavyJobRepository>().Update(job);
                fileId = ((FileImportParameters)handler.DeserializeParams(job.DataBag)).Id;
            }
            using (IocContainer.BeginScope())
                return IocContainer.Get<IRepository<IncomingFile, long>>().Get(fileId);
        }

        [TestMethod]
        public void BankList_ImportByStructure_StoresTheFilesBanks()
        {
            var code = "IB" + DateTime.Now.Ticks.ToString().Substring(8);
            var file = ImportBanks(code + "1;Imported one\n" + code + "2;Imported two");

            Assert.AreEqual(IncomingFileState.Imported, file.FileState);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                CollectionAssert.AreEqual(new[] { "Imported one", "Imported two" },
                    IocContainer.Get<IRepository<Bank, int>>().Queryable.Where(b => b.Code.StartsWith(code)).OrderBy(b => b.Code).Select(b => b.Description).ToList());
        }

        [TestMethod]
        public void BankList_ImportByStructure_RejectsTheRowWithoutACode_AndStoresTheOther()
        {
            var code = "RB" + DateTime.Now.Ticks.ToString().Substring(8);
            var file = ImportBanks(code + ";Good bank\n;Bank without code");

            Assert.AreEqual(IncomingFileState.ImportedWithRejects, file.FileState);
            Assert.AreEqual(1, file.NumberOfEntitiesImported);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.AreEqual("Good bank", IocContainer.Get<IRepository<Bank, int>>().Queryable.Single(b => b.Code == code).Description);
                var reject = IocContainer.Get<IRepository<ImportReject2SBy, long>>().Queryable.Single(r => r.Master.IncomingFile.Id == file.Id).Master; // the bank list's rejects page lists these
                Assert.AreEqual(2, reject.LineNumber);
                Assert.AreEqual(nameof(Bank.Code), reject.Reasons.Single().PropertyName);
            }
        }

        [TestMethod]
        public void BankList_ImportByStructure_RejectsTheLineTheDatabaseRefuses_AndStoresTheOthers()
        {
            var code = "DB" + DateTime.Now.Ticks.ToString().Substring(8);
            var file = ImportBanks(code + "1;First\n" + code + "1;Same code\n" + code + "2;Other");

            Assert.AreEqual(IncomingFileState.ImportedWithRejects, file.FileState);
            Assert.AreEqual(2, file.NumberOfEntitiesImported);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.AreEqual(2, IocContainer.Get<IRepository<Bank, int>>().Queryable.Count(b => b.Code.StartsWith(code)));
                Assert.AreEqual(2, IocContainer.Get<IRepository<ImportReject2SBy, long>>().Queryable.Single(r => r.Master.IncomingFile.Id == file.Id).Master.LineNumber);
            }
        }

        /// <summary>Each stored line links its bank to the file's line (the entity-file links list, its GoToEntity); the rejected line none.</summary>
        [TestMethod]
        public void BankList_ImportByStructure_LinksEachStoredBankToItsLine()
        {
            var code = "LB" + DateTime.Now.Ticks.ToString().Substring(8);
            var file = ImportBanks(code + "1;First\n;Without code\n" + code + "3;Third");

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var banks = IocContainer.Get<IRepository<Bank, int>>().Queryable.Where(b => b.Code.StartsWith(code)).OrderBy(b => b.Code).ToList();
                var links = IocContainer.Get<IRepository<EntityFileLink, long>>().Queryable.Where(l => l.File.Id == file.Id).OrderBy(l => l.LineNumber).ToList();
                CollectionAssert.AreEqual(new long?[] { 1, 3 }, links.Select(l => l.LineNumber).ToList());
                CollectionAssert.AreEqual(banks.Select(b => b.Id.ToString()).ToList(), links.Select(l => l.EntityId).ToList());
                Assert.IsTrue(links.All(l => l.EntityType == typeof(Bank) && l.EntityVer == 1 && l.FileLinkType == EntityFileLinkType.Import && l.UsedStructure.Id == file.ImportStructure.Id));
            }
        }

        /// <summary>The file: a line of a stored currency after a stored line (the file, flushed by that line's refused transaction,
        /// was refused as stale at the end: the job failed, nothing recorded), its reject naming the stored code.</summary>
        [TestMethod]
        public void CurrencyList_ImportByStructure_RejectsTheStoredCodeAfterAStoredLine_AndRecordsTheCounts()
        {
            var code = DateTime.Now.Ticks.ToString().Substring(11, 2);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "Q" + code, Description = "Stored", DecimalsNumber = 2 });
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // stored, not in the job's session (the host's)
            }
            var file = Import("Currency", typeof(Currency), "W" + code + ";Imp W;2\nQ" + code + ";Again;2\nY" + code + ";Imp Y;2",
                nameof(Currency.Id), nameof(Currency.Description), nameof(Currency.DecimalsNumber));

            Assert.AreEqual(IncomingFileState.ImportedWithRejects, file.FileState);
            Assert.AreEqual(2, file.NumberOfEntitiesImported);
            Assert.AreEqual(1, file.NumberOfEntitiesRejected);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.AreEqual("Stored", IocContainer.Get<IRepository<Currency, string>>().Get("Q" + code).Description);
                var reason = IocContainer.Get<IRepository<ImportReject, long>>().Queryable.Single(r => r.IncomingFile.Id == file.Id).Reasons.Single().Description;
                Assert.AreEqual(string.Format(MiroLin.BL.SR.Suchalreadyexists, "Id"), reason);
            }
        }
    }
}
