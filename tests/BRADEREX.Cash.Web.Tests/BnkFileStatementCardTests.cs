using System;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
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

        /// <summary>A statement of an account (opening 500 credit, the given closing credit, entries of 1000 credit and 250 debit, each
        /// with its detail row) as its cards store it, posted to Cash through its card's PostSingle; the statement's Cash link. The statement
        /// names the account by its identifier, or by the given one; or the given statement, with these entries.</summary>
        private static BnkFileStatementLink2Cash PostedToCash(string tag, decimal closing, string accountId = null, long? importedStatementId = null)
        {
            long statementId, profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var account = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur };
                account.Identifiers.Add(new BankAccountIdentifierC { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local, IdentifierGroup = Guid.NewGuid(), Value = "A" + tag });
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(new BRADEREX.Cash.BL.Setup.Account2Cash { Master = account }));
                Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined });
                var day = new DateTime(2024, 5, 2);
                var statement = importedStatementId != null ? IocContainer.Get<IRepository<BnkFileStatement, long>>().Get(importedStatementId.Value) : Save<BnkFileStatement, long>(new BnkFileStatement { SourceStatementId = "P-ST-" + tag, IBANAccountId = accountId ?? "A" + tag, AccountCurrency = "EUR",
                    OpeningBalanceAmount = 500m, OpeningBalanceCreditIndicator = true, OpeningBalanceDateTime = day, ClosingBalanceAmount = closing, ClosingBalanceCreditIndicator = true, ClosingBalanceDateTime = day });
                foreach (var (amount, credit) in new[] { (1000m, true), (250m, false) })
                {
                    var entry = new BnkFileStatementEntry { ParentStatement = statement, Amount = amount, CreditIndicator = credit, Currency = "EUR", BookingDateTime = day, ValueDateTime = day,
                        BankTransactionCode = "T" + tag, AdditionalInformation = "Entry " + tag };
                    entry.EntryDetails.Add(new BnkFileStatementEntryDetails { EndToEndId = "E2E-" + amount });
                    Save<BnkFileStatementEntry, long>(entry);
                }
                statementId = statement.Id;
                profileId = Save<UserProfile, long>(new UserProfile { Code = "CASH" + tag, Type = UserProfileType.Personal }).Id;
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the tenant's settings are kept on it
                    Save<UserProfile, long>(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = SignedIn(new BnkFileStatementController(new Lazy<IBaseEditControllerHelper<BnkFileStatement, BnkFileStatement, long>>(() => IocContainer.Get<IBaseEditControllerHelper<BnkFileStatement, BnkFileStatement, long>>())),
                    "BnkFileStatement", profileId);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var user = IocContainer.Get<IUserSession>().CurrentUser.Entity;
                user.Code = "PS" + tag;
                IocContainer.Get<IRepository<User, int>>().Update(user); // the run's user is stored

                var check = IocContainer.Get<BRADEREX.Cash.BL.Setup.CashBalancesAmountsContinuityCheckSetting>(); // the balance check as the administrator turns it on
                check.SetValueFor(true, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant);
                ActionResult result;
                try { result = controller.PostSingle(statementId, false, true, false); }
                finally { check.SetValueFor(false, MiroLin.Tech.BL.Settings.SettingDefLevel.Tenant); }
                Assert.IsNotInstanceOfType(result, typeof(PartialViewResult), ((result as MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)?.Model as MiroLin.Web.ViewModels.ActionResultViewModel)?.DialogMessage);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IRepository<BnkFileStatementLink2Cash, long>>().Queryable.Single(l => l.Master.Id == statementId);
        }

        /// <summary>(Posting answered "could not insert OperationStatistics": the check's refusal is longer than 255 characters. The
        /// statement's card showed no refusal: its link's errors were written in a column their collection does not read.)</summary>
        [TestMethod]
        public void BnkFileStatement_WhoseClosingBalanceDoesNotMatchItsEntries_IsRefusedByTheBalanceCheck()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var link = PostedToCash(tag, 1300m);
            Assert.AreEqual(FileStatementImportState.RejectedOnStatementLevel, link.State);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.IsFalse(IocContainer.Get<IRepository<BankTransaction, long>>().Queryable.Any(t => t.Account.Master.Code == "A" + tag));
                Assert.IsTrue(IocContainer.Get<IRepository<BnkFileStatementLink2Cash, long>>().Queryable.Any(l => l.Id == link.Id // its errors as its card reads them
                    && l.ImportErrors.Any(e => e.Description.Contains(nameof(BRADEREX.GeneralSetup.BL.SR.BC_DiscrepancyOpeningAndClosingBalanceDoesntMatchToSumEntriesAmounts)))));
            }
        }

        /// <summary>A statement whose account identifier matches no account, posted to Cash, keeps the lookup's message and none of its entries is
        /// posted (it ended NotPosted with "EntriesPostingError: Object reference not set": the account's lock read the missing account).</summary>
        [TestMethod]
        public void BnkFileStatement_WhoseAccountIsNotFound_KeepsTheLookupsMessage()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var link = PostedToCash(tag, 1250m, "X" + tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.IsFalse(IocContainer.Get<IRepository<BankTransaction, long>>().Queryable.Any(t => t.Account.Master.Code == "A" + tag));
                var errors = IocContainer.Get<IRepository<BnkFileStatementLink2Cash, long>>().Get(link.Id).ImportErrors.Select(e => e.Description).ToList();
                Assert.IsTrue(errors.Any(e => e.Contains(nameof(BRADEREX.GeneralSetup.BL.SR.SetupEntityCorrespondingToPropertyValueNotFound))), string.Join("; ", errors));
                Assert.IsFalse(errors.Any(e => e.Contains(nameof(BRADEREX.GeneralSetup.BL.SR.EntriesPostingError))), string.Join("; ", errors));
            }
        }

        /// <summary>A statement entry's card shows its Cash link's import errors localized, as the statement's card shows its link's (it showed their stored, serialized form).</summary>
        [TestMethod]
        public void BnkFileStatementEntryCard_ShowsItsCashLinksErrorsLocalized()
        {
            var tag = "SE" + DateTime.Now.Ticks.ToString().Substring(8);
            long entryId, profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var entry = new BnkFileStatementEntry { ParentStatement = Save<BnkFileStatement, long>(new BnkFileStatement { SourceStatementId = tag }), Amount = 1m, PaymentInformationId = tag };
                entry.EntryDetails.Add(new BnkFileStatementEntryDetails { EndToEndId = "E2E-" + tag });
                var link = new BnkFileEntryLink2Cash { Master = Save<BnkFileStatementEntry, long>(entry) };
                link.ImportErrors.Add(new BnkFileEntryLink2CashImportError { Level = ImportErrorLevel.Error,
                    Description = new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(typeof(BRADEREX.GeneralSetup.BL.SR), nameof(BRADEREX.GeneralSetup.BL.SR.IsUndefined)).Serialize() });
                entryId = Save<BnkFileEntryLink2Cash, long>(link).Master.Id;
                profileId = Save<UserProfile, long>(new UserProfile { Code = "CASH" + tag, Type = UserProfileType.Personal }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = SignedIn(new BnkFileStatementEntryController(new Lazy<IBaseEditControllerHelper<BnkFileStatementEntry, BRADEREX.GeneralSetup.Web.Models.BankArea.BnkFileStatementEntryVM, long>>(
                    () => IocContainer.Get<IBaseEditControllerHelper<BnkFileStatementEntry, BRADEREX.GeneralSetup.Web.Models.BankArea.BnkFileStatementEntryVM, long>>())), "BnkFileStatementEntry", profileId);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the site's path, for the card's scripts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/BnkFileStatementEntry/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                var card = (EntityWithExtenders<BRADEREX.GeneralSetup.Web.Models.BankArea.BnkFileStatementEntryVM, long>)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Edit(entryId)).Model;
                System.Web.HttpContext.Current = null;
                Assert.AreEqual("IsUndefined", card.Extenders.Values.OfType<Models.BnkFileEntryLink2CashVm>().Single().ImportErrors.Single().Description);
            }
        }

        /// <summary>(Posting answered "... IFileStatementImportHelper`1[BnkFileStatement] doesn't have any handler": no installer registered it.)</summary>
        [TestMethod]
        public void BnkFileStatement_PostedToCash_ItsEntriesBecomeTheAccountsBankTransactions()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            Assert.AreEqual(FileStatementImportState.Imported, PostedToCash(tag, 1250m).State);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                CollectionAssert.AreEquivalent(new[] { (1000m, false), (250m, true) }, IocContainer.Get<IRepository<BankTransaction, long>>().Queryable
                    .Where(t => t.Account.Master.Code == "A" + tag).Select(t => new { t.Amount, t.IsDebit }).ToList().Select(t => (t.Amount, t.IsDebit)).ToList());
        }

        /// <summary>A file of one statement (opening 500 credit, the given closing credit) imported by a structure, as the incoming file's Import
        /// runs it; the file's and its statement's ids.</summary>
        private static (long FileId, long StatementId) ImportedByStructure(string tag, decimal closing, string accountId = null)
        {
            long fileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var structure = new Structure { Code = "ST" + tag, EntityType = typeof(BnkFileStatement), UsedIn = StructureUsageType.Import, Active = true };
                var paths = "SourceStatementId IBANAccountId AccountCurrency OpeningBalanceAmount OpeningBalanceCreditIndicator OpeningBalanceDateTime ClosingBalanceAmount ClosingBalanceCreditIndicator ClosingBalanceDateTime".Split(' ');
                for (int i = 0; i < paths.Length; i++)
                    structure.Fields.Add(new StructureRowField { Owner = structure, Order = i, Path = paths[i], FieldType = StructureFieldType.Property });
                var store = new MiroLin.Tech.BL.AttachedFileStore { Name = "st1.txt", AttacheDateTime = DateTime.UtcNow };
                store.SetContentWithoutEncryption(System.Text.Encoding.UTF8.GetBytes($"P-ST-{tag};{accountId ?? "A" + tag};EUR;500;true;2024-05-02;{closing};true;2024-05-02"));
                fileId = Save<IncomingFile, long>(new IncomingFile { ImportStructure = Save<Structure, long>(structure), FileStore = Save<MiroLin.Tech.BL.AttachedFileStore, long>(store) }).Id;
                FileImportHelper.ImportFile(fileId, ModuleID.Main, false, null); // as the incoming file's Import runs it
            }
            using (IocContainer.BeginScope())
                return (fileId, IocContainer.Get<IRepository<BnkFileStatement, long>>().Queryable.Single(s => s.SourceStatementId == "P-ST-" + tag).Id);
        }

        /// <summary>The statements the link of a column of a file's import status row lists: its address as the grid builds it (its [[data.X]] the
        /// row's values), its filters bound as the site binds them, the statement list's rows read as its grid reads them.</summary>
        private static long[] ListedByImportStatusLink(long fileId, string column)
        {
            var row = ImportStatusOf(fileId);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profile = new UserProfile { Code = "CASHL" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost"); // the list's links
                profileId = Save<UserProfile, long>(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the site's path, for the grid's links
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Administration/ImportStatus", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var link = new BRADEREX.Administration.Web.Controllers.ImportStatusPortletGridCellsConfiguration().GetColumns().Single(c => c.Code == column).DataUntyped.DblClick.Link;
                System.Web.HttpContext.Current = null;
                var query = System.Web.HttpUtility.ParseQueryString(link.Substring(link.IndexOf('?') + 1));
                foreach (var key in query.AllKeys)
                    query[key] = System.Text.RegularExpressions.Regex.Replace(query[key], @"\[\[data\.(\w+)(:notEncoded)?\]\]",
                        m => Convert.ToString(row.GetType().GetProperty(m.Groups[1].Value).GetValue(row), System.Globalization.CultureInfo.InvariantCulture));
                var controller = SignedIn(new BnkFileStatementController(new Lazy<IBaseEditControllerHelper<BnkFileStatement, BnkFileStatement, long>>(() => IocContainer.Get<IBaseEditControllerHelper<BnkFileStatement, BnkFileStatement, long>>())),
                    "BnkFileStatement", profileId, query); // the request holds the link's parameters, which the site's binder reads the operators from
                var binding = new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.GridFilterModel)),
                    ModelName = "filterModel", ValueProvider = new NameValueCollectionValueProvider(query, System.Globalization.CultureInfo.InvariantCulture) };
                var filterModel = (ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.GridFilterModel)ModelBinders.Binders.GetBinder(binding.ModelType).BindModel(controller.ControllerContext, binding);
                ContentResult rows;
                try { rows = controller._ListUnsaved(new Kendo.Mvc.UI.DataSourceRequest { Page = 1, PageSize = 1000 }, 1, 1000,
                    new ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.GridConfigurationModel { FilterModel = filterModel }); }
                finally { IocContainer.Get<IUserSession>().CurrentUser = null; } // the test's user is not stored
                return Newtonsoft.Json.Linq.JObject.Parse(rows.Content.Substring("while(1);".Length))["Data"].Select(r => (long)r["Id"]).ToArray();
            }
        }

        /// <summary>The import status list's row of a file, as its portlet reads it.</summary>
        private static MiroLin.Tech.BL.Dashboards.ImportStatusDto ImportStatusOf(long fileId)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<MiroLin.Tech.BL.Dashboards.IBaseDataLoader<MiroLin.Tech.BL.Dashboards.ImportStatusPortlet.ImportStatusPortletFilter, MiroLin.Tech.BL.Dashboards.ImportStatusDto,
                    MiroLin.Tech.BL.Dashboards.ImportStatusPortlet.ImportStatusPortletStructure>>().GetRows(new MiroLin.Tech.BL.Dashboards.ImportStatusPortlet.ImportStatusPortletFilter(), null, null, 1, 10, out _).Single(r => r.FileId == fileId);
        }

        /// <summary>A file of a statement imported by a structure (its statement kept no file), the statement posted to Cash: the import status
        /// list counts the file's two bank entries and their two postings (its loader filled neither).</summary>
        [TestMethod]
        public void BnkFileStatement_ImportedByStructure_PostedToCash_IsCountedOnItsFilesImportStatus()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (fileId, statementId) = ImportedByStructure(tag, 1250m);
            Assert.AreEqual(FileStatementImportState.Imported, PostedToCash(tag, 1250m, null, statementId).State);
            var row = ImportStatusOf(fileId);
            Assert.AreEqual((2L, 2L), (row.ImportedBankEntryCount, row.PostedToCashCount));
        }

        /// <summary>A file of a statement imported by a structure, the statement refused by Cash's balance check: the import status list counts
        /// its statement rejected in Cash, and the row names the Cash links' state, which the rejected and ignored statements' and the rejected
        /// entries' links filter on (its loader filled neither: 0 rejected, and the link answered 500).</summary>
        [TestMethod]
        public void BnkFileStatement_ImportedByStructure_RefusedByCash_IsCountedRejectedOnItsFilesImportStatus()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (fileId, statementId) = ImportedByStructure(tag, 1300m);
            Assert.AreEqual(FileStatementImportState.RejectedOnStatementLevel, PostedToCash(tag, 1300m, null, statementId).State);
            var row = ImportStatusOf(fileId);
            Assert.AreEqual((1L, 0L, 0L), (row.PostedToCashRejectedStmntsCount, row.PostedToCashIgnoredStmntsCount, row.PostedToCashRejectedEntriesCount));
            Assert.AreEqual((PropertyPathInfo.New<BnkFileStatementLink2Cash>(l => l.State).ToString(), PropertyPathInfo.New<BnkFileEntryLink2Cash>(l => l.State).ToString()),
                (row.PostedToCashStmntLink2StatePath, row.PostedToCashEntryLink2StatePath));
        }

        /// <summary>Two files of a statement each imported by a structure, each statement refused by Cash's balance check: the rejected statements'
        /// link of the first file's import status row lists its statement only (the list's filter on the file's entity-file links was not narrowed
        /// to the linked statements: it listed every statement of the link's state).</summary>
        [TestMethod]
        public void BnkFileStatements_ImportedByStructure_RefusedByCash_TheRejectedLinkOfAFileListsItsStatementOnly()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (fileId, statementId) = ImportedByStructure(tag, 1300m);
            Assert.AreEqual(FileStatementImportState.RejectedOnStatementLevel, PostedToCash(tag, 1300m, null, statementId).State);
            var (_, otherId) = ImportedByStructure("O" + tag, 1300m);
            Assert.AreEqual(FileStatementImportState.RejectedOnStatementLevel, PostedToCash("O" + tag, 1300m, null, otherId).State);
            CollectionAssert.AreEqual(new[] { statementId }, ListedByImportStatusLink(fileId, BRADEREX.Administration.Web.Controllers.ImportStatusPortletGridCellsConfiguration.REJECT_ST_CASH_COUNT));
        }

        /// <summary>A file of a statement of an identifier no account has, imported by a structure and posted to Cash (rejected on its entries' level):
        /// the import status counts it rejected, and the rejected statements' link lists it (the link filtered the states RejectedOnStatementLevel
        /// and NotPosted, not the two its count counts).</summary>
        [TestMethod]
        public void BnkFileStatement_ImportedByStructure_OfNoAccount_IsListedByItsFilesRejectedLink()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (fileId, statementId) = ImportedByStructure(tag, 1250m, "X" + tag);
            Assert.AreEqual(FileStatementImportState.RejectedOnEntryLevel, PostedToCash(tag, 1250m, null, statementId).State);
            Assert.AreEqual(1L, ImportStatusOf(fileId).PostedToCashRejectedStmntsCount);
            CollectionAssert.AreEqual(new[] { statementId }, ListedByImportStatusLink(fileId, BRADEREX.Administration.Web.Controllers.ImportStatusPortletGridCellsConfiguration.REJECT_ST_CASH_COUNT));
        }
    }
}
