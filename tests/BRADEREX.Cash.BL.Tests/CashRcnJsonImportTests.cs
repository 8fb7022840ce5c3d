/*
 * Round trips of cash reconciliation setup through JSONImportExportHelper's JSON export and
 * import. Each test saves a process or a rule with Save in a scope with functional right checks
 * off and exports only its id. It then fills a JsonImportDetailsModel as the import dialog posts
 * it, keyed by the exported id as text, with action New and a new code, or with Replace. The
 * import runs in its own scope, its item carries the result, and the stored records are read in a
 * fresh scope. Some tests evict the first-level cache before exporting.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Security;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Tests
{
    public partial class CashTests
    {
        /// <summary>A cash reconciliation process exported with its rule (its list's export of checked records) and imported as New under a new
        /// code, as the import dialog posts it, is stored with its rule link (nothing was stored: the import read no record of the file, NoChanges).</summary>
        [TestMethod]
        public void CashRcnProcess_ImportedAsNewFromItsExport_IsStoredUnderTheNewCodeWithItsRule()
        {
            // The code's tail comes from the clock's ticks, so each run makes records no earlier
            // run stored. The rule and the copy scheme share this code.
            var tag = "RP" + DateTime.Now.Ticks.ToString().Substring(8);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var process = new CashRcnProcess { Code = tag, Description = "Process" };
                // The nested Save calls run innermost first: the copy scheme is stored, then the
                // rule that needs it, with MaxGroupCapacity 2. The link points back at the process
                // and goes in with the process's Save below.
                process.Rules.Add(new CashRcnProcess2Rule { Process = process, Rule = Save<CashRcnRule, long>(new CashRcnRule { Code = tag, Description = "Rule", MaxGroupCapacity = 2,
                    CopyScheme = Save<Setup.CopySchemeConfig.CopyScheme, long>(new Setup.CopySchemeConfig.CopyScheme { Name = tag }) }) });
                id = Save<CashRcnProcess, long>(process).Id;
            }
            string json;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                json = JSONImportExportHelper.ExportEntitiesJSON(typeof(CashRcnProcess), new[] { id });
            // HasCodes and the item's Code make the model as the dialog posts it.
            var model = new JsonImportDetailsModel { ContainerType = typeof(CashRcnProcess).FullName, HasCodes = true };
            // The item's key is the exported id as text, so id 42 gives "42". New with NewCode
            // asks for a copy, which for tag RP0012345678 is stored as RP0012345678N.
            model.Items[id.ToString()] = new JsonImportDetailsModelItem { Code = tag, ActionForEntity = ImportActionEnum.New, NewCode = tag + "N" };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                JSONImportExportHelper.ImportEntitiesJSON(typeof(CashRcnProcess), json, model, new ImportContext());

            // On failure the message lists every item's import errors.
            Assert.AreEqual(JsonImportResult.Succeeded, model.Items[id.ToString()].ImportResult, string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(tag, IocContainer.Get<IRepository<CashRcnProcess, long>>().Queryable.Single(p => p.Code == tag + "N").Rules.Single().Rule.Code);
        }

        /// <summary>A process imported with Replace from its export takes the file's values and rule links (the stored process was kept unchanged).</summary>
        [TestMethod]
        public void CashRcnProcess_ImportedWithReplaceFromItsExport_TakesTheFilesValues()
        {
            var tag = "RR" + DateTime.Now.Ticks.ToString().Substring(8);
            long id;
            string json;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var process = new CashRcnProcess { Code = tag, Description = "Process" };
                process.Rules.Add(new CashRcnProcess2Rule { Process = process, Rule = Save<CashRcnRule, long>(new CashRcnRule { Code = tag, Description = "Rule", MaxGroupCapacity = 2,
                    CopyScheme = Save<Setup.CopySchemeConfig.CopyScheme, long>(new Setup.CopySchemeConfig.CopyScheme { Name = tag }) }) });
                id = Save<CashRcnProcess, long>(process).Id;
                // The export is taken right after the save and before the change, so the file
                // holds the description "Process" and one link.
                json = JSONImportExportHelper.ExportEntitiesJSON(typeof(CashRcnProcess), new[] { id });
                // From here the stored process differs from the file: it has another description
                // and no links.
                process.Description = "Changed";
                process.Rules.Clear();
                Save<CashRcnProcess, long>(process);
            }
            var model = new JsonImportDetailsModel { ContainerType = typeof(CashRcnProcess).FullName, HasCodes = true };
            // Replace keeps the stored code, since NewCode is the tag itself.
            model.Items[id.ToString()] = new JsonImportDetailsModelItem { Code = tag, ActionForEntity = ImportActionEnum.Replace, NewCode = tag };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                JSONImportExportHelper.ImportEntitiesJSON(typeof(CashRcnProcess), json, model, new ImportContext());

            Assert.AreEqual(JsonImportResult.Succeeded, model.Items[id.ToString()].ImportResult, string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var stored = IocContainer.Get<IRepository<CashRcnProcess, long>>().Queryable.Single(p => p.Code == tag);
                // One string checks both values at once, and Single throws unless exactly one link
                // is stored.
                Assert.AreEqual("Process|" + tag, stored.Description + "|" + stored.Rules.Single().Rule.Code);
            }
        }

        /// <summary>A process whose rule link has a parameter value, exported and imported as New, keeps the value on the copy's link (the export
        /// left the links' values out: not loaded).</summary>
        [TestMethod]
        public void CashRcnProcess_ImportedAsNewFromItsExport_KeepsItsRuleLinksParameterValue()
        {
            var tag = "RV" + DateTime.Now.Ticks.ToString().Substring(8);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var process = new CashRcnProcess { Code = tag, Description = "Process" };
                // The syntax ActualParamValues = { ["Acc"] = "7" } adds the entry to the
                // dictionary the link already holds; it assigns no new dictionary.
                process.Rules.Add(new CashRcnProcess2Rule { Process = process, ActualParamValues = { ["Acc"] = "7" }, Rule = Save<CashRcnRule, long>(new CashRcnRule { Code = tag,
                    Description = "Rule", MaxGroupCapacity = 2, CopyScheme = Save<Setup.CopySchemeConfig.CopyScheme, long>(new Setup.CopySchemeConfig.CopyScheme { Name = tag }) }) });
                id = Save<CashRcnProcess, long>(process).Id;
            }
            string json;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // After the eviction, the export cannot be answered from objects already held in
                // the session's first-level cache.
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the export's request loads the records anew
                json = JSONImportExportHelper.ExportEntitiesJSON(typeof(CashRcnProcess), new[] { id });
            }
            var model = new JsonImportDetailsModel { ContainerType = typeof(CashRcnProcess).FullName, HasCodes = true };
            model.Items[id.ToString()] = new JsonImportDetailsModelItem { Code = tag, ActionForEntity = ImportActionEnum.New, NewCode = tag + "N" };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                JSONImportExportHelper.ImportEntitiesJSON(typeof(CashRcnProcess), json, model, new ImportContext());

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("7", IocContainer.Get<IRepository<CashRcnProcess, long>>().Queryable.Single(p => p.Code == tag + "N").Rules.Single().ActualParamValues["Acc"]);
        }

        /// <summary>A process with two rule links replaced from its own export keeps both (the file's links, new rows, matched the link just added
        /// by its id: one was kept).</summary>
        [TestMethod]
        public void CashRcnProcess_ReplacedFromItsExport_KeepsItsTwoRuleLinks()
        {
            var tag = "RR" + DateTime.Now.Ticks.ToString().Substring(8);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var process = new CashRcnProcess { Code = tag, Description = "Process" };
                // There are two links, to rules A and B before the tag, each rule with its own
                // copy scheme.
                foreach (var n in new[] { "A", "B" })
                    process.Rules.Add(new CashRcnProcess2Rule { Process = process, Rule = Save<CashRcnRule, long>(new CashRcnRule { Code = n + tag, Description = "Rule", MaxGroupCapacity = 2,
                        CopyScheme = Save<Setup.CopySchemeConfig.CopyScheme, long>(new Setup.CopySchemeConfig.CopyScheme { Name = n + tag }) }) });
                id = Save<CashRcnProcess, long>(process).Id;
            }
            string json;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache();
                json = JSONImportExportHelper.ExportEntitiesJSON(typeof(CashRcnProcess), new[] { id });
            }
            var model = new JsonImportDetailsModel { ContainerType = typeof(CashRcnProcess).FullName, HasCodes = true };
            // Replace with no NewCode makes the same stored process take the file's two links.
            model.Items[id.ToString()] = new JsonImportDetailsModelItem { Code = tag, ActionForEntity = ImportActionEnum.Replace };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                JSONImportExportHelper.ImportEntitiesJSON(typeof(CashRcnProcess), json, model, new ImportContext());

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("A" + tag + " B" + tag, string.Join(" ", IocContainer.Get<IRepository<CashRcnProcess, long>>().Get(id).Rules.Select(r => r.Rule.Code).OrderBy(c => c)));
        }

        /// <summary>A rule with a discrepancy currency, exported and imported as New, is stored with that currency (it was refused,
        /// Val_CurShouldBeDefined: the export wrote the currency as a proxy's fields, with no key to find it by).</summary>
        [TestMethod]
        public void CashRcnRule_WithADiscrepancyCurrency_ImportedAsNewFromItsExport_KeepsTheCurrency()
        {
            var tag = "RC" + DateTime.Now.Ticks.ToString().Substring(8);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                id = Save<CashRcnRule, long>(new CashRcnRule { Code = tag, Description = "Rule", MaxGroupCapacity = 2, DiscrAmount = 1.5m,
                    DiscrCurrency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 }),
                    CopyScheme = Save<Setup.CopySchemeConfig.CopyScheme, long>(new Setup.CopySchemeConfig.CopyScheme { Name = tag }) }).Id;
            string json;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the export's request loads the records anew
                json = JSONImportExportHelper.ExportEntitiesJSON(typeof(CashRcnRule), new[] { id });
            }
            // As in the process tests, the item is keyed by the rule's id and asks for a copy
            // under the tag plus N.
            var model = new JsonImportDetailsModel { ContainerType = typeof(CashRcnRule).FullName, HasCodes = true };
            model.Items[id.ToString()] = new JsonImportDetailsModelItem { Code = tag, ActionForEntity = ImportActionEnum.New, NewCode = tag + "N" };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                JSONImportExportHelper.ImportEntitiesJSON(typeof(CashRcnRule), json, model, new ImportContext());

            // ImportResult is checked first, with all items' errors as the message, so a refused
            // import shows its reason.
            Assert.AreEqual(JsonImportResult.Succeeded, model.Items[id.ToString()].ImportResult, string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("EUR", IocContainer.Get<IRepository<CashRcnRule, long>>().Queryable.Single(r => r.Code == tag + "N").DiscrCurrency.Id);
        }
    }
}
