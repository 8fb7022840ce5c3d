/*
 * Integration tests of the General setup module's business layer, run against a PostgreSQL
 * database. Init sets the container's lifestyles and the assemblies to inspect, builds the
 * container and loads the configuration once for the class. Each test saves its rows in one
 * container scope and reads, exports or imports them in later scopes, so that reads go to the
 * database rather than to objects the saving scope still holds. The import tests export rows as
 * JSON, sometimes edit the JSON text, give each exported id an action (New, Replace or Merge) and
 * then check both the import results and the rows stored afterwards. Codes carry a tag taken from
 * the clock, so that rows left by earlier runs do not clash.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// An auto-property that nothing shown sets, so it reads null, as it would with no request
        /// being served.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>Like the batch host's security manager: no SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        /// <summary>
        /// Empty override: reinitializing the SBy filters does nothing.
        /// </summary>
        public override void ReInitializeSBy() { }
        /// <summary>
        /// Any caller that asks for a context token gets NotSupportedException instead of a value.
        /// </summary>
        public override int GetTokenForCurrentContext() => throw new NotSupportedException();
    }

    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        /// <summary>
        /// Registers NoSBySecurityManager as the container's ISecurityManager, with one instance
        /// kept for the container's whole life.
        /// </summary>
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>The General setup module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public class GeneralSetupTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Set before InitializeContainer below, so the container is built with this configurer
            // already in place.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // The name-part filter is also set before InitializeContainer, and it limits the
            // assemblies the model inspects to those matching these three parts.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL");
            Model.InitializeContainer();
            // InitCfg runs inside a scope, as every container call in these tests does.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>
        /// Used both for new entities and for entities loaded earlier; callers read the Id from the
        /// entity Update returns.
        /// </summary>
        private static T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : IEquatable<TId> =>
            IocContainer.Get<IRepository<T, TId>>().Update(entity);

        [TestMethod]
        public void Company_WithBankAccountAndCurrencyRate_IsSavedAndReadBack()
        {
            // The current ticks' digits from the eleventh on serve as this test's tag.
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            // Only the ids cross from the saving scope to the reading scope, and the reading scope
            // loads the entities again by these ids.
            long accountId;
            int rateId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Currencies have fixed ids, so each one is read first and created only when
                // missing; they are shared with the other tests and with earlier runs.
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var usd = IocContainer.Get<IRepository<Currency, string>>().Get("USD") ?? Save<Currency, string>(new Currency { Id = "USD", Description = "US dollar", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company " + tag });
                var bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag });
                // Each reference is saved before the entity that holds it: the company and the
                // bank first, then the bank's branch, then the account on that branch.
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag, Bank = bank });
                accountId = Save<Account, long>(new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = company, Branch = branch, Currency = eur }).Id;
                // The rate goes from EUR to USD with bid 1.07 and ask 1.09.
                rateId = Save<CurrencyRate, int>(new CurrencyRate { CurrFrom = eur, CurrTo = usd, RateDate = new DateTime(2024, 5, 2), Bid = 1.07m, Ask = 1.09m }).Id;
            }
            // A new scope, so the account and the rate are read back from the database.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var account = IocContainer.Get<IRepository<Account, long>>().Get(accountId);
                Assert.AreEqual("C" + tag, account.AccOwner.Code);
                // Going through Branch to Bank checks that the reference chain was stored, not
                // only the account's own columns.
                Assert.AreEqual("B" + tag, account.Branch.Bank.Code);
                Assert.AreEqual("EUR", account.Currency.Id);
                var rate = IocContainer.Get<IRepository<CurrencyRate, int>>().Get(rateId);
                Assert.AreEqual("USD", rate.CurrTo.Id);
                // 1.08 is the midpoint of the stored bid and ask: (1.07 + 1.09) / 2.
                Assert.AreEqual(1.08m, rate.Avg);
            }
        }

        /// <summary>The list's JSON export of an account read anew (its references not loaded: they were left out, and its import failed
        /// validation), imported under a new code.</summary>
        [TestMethod]
        public void Account_ExportedToJson_ImportedUnderANewCode_IsStored()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            long id;
            // The account's owner, branch and bank are created inline, all with the same J code,
            // and EUR is reused when it is already stored.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                id = Save<Account, long>(new Account { Code = "J" + tag, Description = "Exported", AccOwner = Save<Company, int>(new Company { Code = "J" + tag, Description = "Company" }),
                    Branch = Save<BankBranch, int>(new BankBranch { Code = "J" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "J" + tag, Description = "Bank" }) }),
                    Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 }) }).Id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                // Exports the listed ids of the given type as one JSON string, the same text the
                // import below reads.
                var json = MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ExportEntitiesJSON(typeof(Account), new[] { id });
                // HasCodes makes the import match entities by the codes that its items give.
                var model = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel { ContainerType = typeof(Account).FullName, HasCodes = true };
                // Items are keyed by the exported id as text; New with a NewCode asks for a new
                // account under K plus the tag, leaving the J account as it is.
                model.Items[id.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "J" + tag, ActionForEntity = ImportActionEnum.New, NewCode = "K" + tag };
                // Each import gets a fresh ImportContext.
                MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ImportEntitiesJSON(typeof(Account), json, model, new MiroLin.Tech.BL.ExportImport.Excel.ImportContext());
                // Single requires exactly one account with the new code, and its owner must be the
                // exported account's company; on failure the message lists every item's import
                // errors.
                Assert.AreEqual("J" + tag, IocContainer.Get<IRepository<Account, long>>().Queryable.Single(a => a.Code == "K" + tag).AccOwner.Code,
                    string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            }
        }

        /// <summary>The list's JSON export of a company with an address and a phone, imported under a new code (its rows kept the stored rows' ids, which
        /// the session already held: it failed).</summary>
        [TestMethod]
        public void Company_WithAddressAndPhone_ExportedToJson_ImportedUnderANewCode_IsStoredWithItsRows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The country has a fixed id, so it is read or created like the currencies.
                var country = IocContainer.Get<IRepository<Country, string>>().Get("FR") ?? Save<Country, string>(new Country { Id = "FR", Description = "France" });
                var company = new Company { Code = "J" + tag, Description = "Exported", Country = country };
                company.Addresses.Add(new OrganizationAddressC { Main = true, Addr = new Address { Country = country, City = "Paris" } });
                // The phone type is saved before the company, while the address and the phone go
                // in through the company's collections.
                company.Contact.Phones.Add(new ContactPhoneCC { Main = true, Phone = "0102", Type = Save<PhoneType, short>(new PhoneType { Code = "J" + tag, Description = "Phone" }) });
                id = Save<Company, int>(company).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var json = MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ExportEntitiesJSON(typeof(Company), new[] { id });
                var model = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel { ContainerType = typeof(Company).FullName, HasCodes = true };
                model.Items[id.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "J" + tag, ActionForEntity = ImportActionEnum.New, NewCode = "K" + tag };
                // The company is imported as new under K plus the tag, with the stored J company
                // left in the database.
                MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ImportEntitiesJSON(typeof(Company), json, model, new MiroLin.Tech.BL.ExportImport.Excel.ImportContext());
                var imported = IocContainer.Get<IRepository<Company, int>>().Queryable.Single(c => c.Code == "K" + tag);
                // Concatenating the city and the phone checks both rows in one assertion, and each
                // Single requires exactly one address and one phone on the imported company.
                Assert.AreEqual("Paris0102", imported.Addresses.Single().Addr.City + imported.Contact.Phones.Single().Phone, string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            }
        }

        /// <summary>A file whose first company's Replace is refused by validation (its address without its country) and whose other company
        /// comes as new: the refused company and its address stay as stored (the file copied onto them was written with the other's save).</summary>
        [TestMethod]
        public void Company_ReplaceRefusedByValidation_LeavesTheStoredCompanyAndItsAddress_AndTheFilesOtherCompanyIsImported()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int id, other, addressId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var country = IocContainer.Get<IRepository<Country, string>>().Get("FR") ?? Save<Country, string>(new Country { Id = "FR", Description = "France" });
                var company = new Company { Code = "J" + tag, Description = "Stored", Country = country };
                company.Addresses.Add(new OrganizationAddressC { Main = true, Addr = new Address { Country = country, City = "Paris" } });
                id = Save<Company, int>(company).Id;
                // The address row's id is kept after the save, so the last check can tell whether
                // the same row survived the refused import.
                addressId = company.Addresses.Single().Id;
                // The second company has no address and only shares the file with the first.
                other = Save<Company, int>(new Company { Code = "L" + tag, Description = "Other", Country = country }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                // The text replacement changes every JSON string equal to "Stored" (here, the
                // first company's description) to "Changed", so a Replace that went through would
                // show.
                var json = Newtonsoft.Json.Linq.JObject.Parse(MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ExportEntitiesJSON(typeof(Company), new[] { id, other }).Replace("\"Stored\"", "\"Changed\""));
                // Each Country token's parent is its property, so removing the parent drops the
                // Country key from every exported address; ToList gathers the tokens before any
                // removal, so the tree is not changed while it is being searched.
                json.SelectTokens("$..Addr.Country").ToList().ForEach(c => c.Parent.Remove());
                var model = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel { ContainerType = typeof(Company).FullName, HasCodes = true };
                // Replace with no NewCode targets the stored J company itself.
                model.Items[id.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "J" + tag, ActionForEntity = ImportActionEnum.Replace };
                // The other company is imported as new, under M plus the tag.
                model.Items[other.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "L" + tag, ActionForEntity = ImportActionEnum.New, NewCode = "M" + tag };
                MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ImportEntitiesJSON(typeof(Company), json.ToString(), model, new MiroLin.Tech.BL.ExportImport.Excel.ImportContext());
                // Only the refused company's result is checked here; the last scope checks what
                // happened to the other one.
                Assert.AreEqual(MiroLin.Tech.BL.ExportImport.JSON.JsonImportResult.Failed, model.Items[id.ToString()].ImportResult);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Read in a fresh scope, so what is checked is what the database holds after the
                // import.
                var stored = IocContainer.Get<IRepository<Company, int>>().Get(id);
                // The expected text breaks down as: the description still "Stored", the same
                // address row id, that address still in FR, and exactly one company under the M
                // code. The null-conditional makes a lost country show as an empty part instead of
                // throwing.
                Assert.AreEqual("Stored " + addressId + " FR 1", stored.Description + " " + stored.Addresses.Single().Id + " " + stored.Addresses.Single().Addr.Country?.Id + " "
                    + IocContainer.Get<IRepository<Company, int>>().Queryable.Count(c => c.Code == "M" + tag));
            }
        }

        /// <summary>A company with an address and a phone merged from its own export, the file's other company replaced: both are imported and the
        /// merged one keeps its rows (the file's contact, with its phones, was put in place of the stored one: it failed, and the other with
        /// "Session is closed").</summary>
        [TestMethod]
        public void Company_WithAddressAndPhone_MergedFromItsExport_KeepsItsRows_AndTheFilesOtherCompanyIsImported()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int id, other;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var country = IocContainer.Get<IRepository<Country, string>>().Get("FR") ?? Save<Country, string>(new Country { Id = "FR", Description = "France" });
                var company = new Company { Code = "J" + tag, Description = "Merged", Country = country };
                company.Addresses.Add(new OrganizationAddressC { Main = true, Addr = new Address { Country = country, City = "Paris" } });
                company.Contact.Phones.Add(new ContactPhoneCC { Main = true, Phone = "0102", Type = Save<PhoneType, short>(new PhoneType { Code = "J" + tag, Description = "Phone" }) });
                id = Save<Company, int>(company).Id;
                other = Save<Company, int>(new Company { Code = "L" + tag, Description = "Other", Country = country }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The export is taken from rows reloaded from the database, and the JSON is
                // imported unchanged.
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var json = MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ExportEntitiesJSON(typeof(Company), new[] { id, other });
                var model = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel { ContainerType = typeof(Company).FullName, HasCodes = true };
                // Merge on the first company and Replace on the second, both against their own
                // stored rows under their existing codes.
                model.Items[id.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "J" + tag, ActionForEntity = ImportActionEnum.Merge };
                model.Items[other.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "L" + tag, ActionForEntity = ImportActionEnum.Replace };
                MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ImportEntitiesJSON(typeof(Company), json, model, new MiroLin.Tech.BL.ExportImport.Excel.ImportContext());
                // Both results are joined into one string, so a single assertion shows both items'
                // outcomes, with the import errors as the failure message.
                Assert.AreEqual("Succeeded Succeeded", model.Items[id.ToString()].ImportResult + " " + model.Items[other.ToString()].ImportResult,
                    string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var stored = IocContainer.Get<IRepository<Company, int>>().Get(id);
                // After the merge the stored company still has exactly one address and one phone,
                // with their original values.
                Assert.AreEqual("Paris0102", stored.Addresses.Single().Addr.City + stored.Contact.Phones.Single().Phone);
            }
        }

        /// <summary>A file whose first company's Replace is refused by the database (its capital longer than its column) and whose other company
        /// is replaced: the refused company stays as stored and the other is imported (it failed with "Session is closed").</summary>
        [TestMethod]
        public void Company_ReplaceRefusedByTheDatabase_LeavesTheStoredCompany_AndTheFilesOtherCompanyIsImported()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int id, other;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The first company is given a capital so that its export carries a Capital value
                // to overwrite; the other company is saved without one.
                id = Save<Company, int>(new Company { Code = "J" + tag, Description = "Stored", Capital = "Capital" }).Id;
                other = Save<Company, int>(new Company { Code = "L" + tag, Description = "Other" }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                // Two text replacements: "Stored" becomes "Changed" on the first company, and
                // "Other" becomes "Replaced", which the final read looks for on the second.
                var json = Newtonsoft.Json.Linq.JObject.Parse(MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ExportEntitiesJSON(typeof(Company), new[] { id, other }).Replace("\"Stored\"", "\"Changed\"").Replace("\"Other\"", "\"Replaced\""));
                // Single throws unless the JSON holds exactly one Capital token, so the 300
                // characters land on the first company only.
                json.SelectTokens("$..Capital").Single().Replace(new string('c', 300));
                var model = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel { ContainerType = typeof(Company).FullName, HasCodes = true };
                // Both items are Replace, so each import overwrites its stored row under its own
                // code.
                model.Items[id.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "J" + tag, ActionForEntity = ImportActionEnum.Replace };
                model.Items[other.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "L" + tag, ActionForEntity = ImportActionEnum.Replace };
                MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ImportEntitiesJSON(typeof(Company), json.ToString(), model, new MiroLin.Tech.BL.ExportImport.Excel.ImportContext());
                // The first must fail and the second succeed, within the same import call.
                Assert.AreEqual("Failed Succeeded", model.Items[id.ToString()].ImportResult + " " + model.Items[other.ToString()].ImportResult,
                    string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            }
            // A fresh scope reads both companies back: the first must still say "Stored", and the
            // second must carry "Replaced" from the file.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("Stored Replaced", IocContainer.Get<IRepository<Company, int>>().Get(id).Description + " " + IocContainer.Get<IRepository<Company, int>>().Get(other).Description);
        }

        /// <summary>The list's JSON export of a bank with an address and its phone, imported under a new code (its address kept the stored row's id,
        /// which the session already held: it failed).</summary>
        [TestMethod]
        public void Bank_WithAnAddressAndItsPhone_ExportedToJson_ImportedUnderANewCode_IsStoredWithItsOwnAddress()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var bank = new Bank { Code = "J" + tag, Description = "Exported" };
                // The bank's address holds the phone number on the Address itself, unlike a
                // company's contact phones.
                bank.Addresses.Add(new OrganizationAddressB { Main = true, Addr = new Address { City = "Paris", PhoneNumber = "0102",
                    Country = IocContainer.Get<IRepository<Country, string>>().Get("FR") ?? Save<Country, string>(new Country { Id = "FR", Description = "France" }) } });
                id = Save<Bank, int>(bank).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var json = MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ExportEntitiesJSON(typeof(Bank), new[] { id });
                var model = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel { ContainerType = typeof(Bank).FullName, HasCodes = true };
                // The bank is imported as new under K plus the tag.
                model.Items[id.ToString()] = new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModelItem { Code = "J" + tag, ActionForEntity = ImportActionEnum.New, NewCode = "K" + tag };
                MiroLin.Tech.BL.ExportImport.JSON.JSONImportExportHelper.ImportEntitiesJSON(typeof(Bank), json, model, new MiroLin.Tech.BL.ExportImport.Excel.ImportContext());
                // Single requires that the imported bank has exactly one address.
                var imported = IocContainer.Get<IRepository<Bank, int>>().Queryable.Single(c => c.Code == "K" + tag).Addresses.Single();
                // The expected text breaks down as: the imported address's city and phone, then
                // the stored bank's address count, which must still be 1, so the import created
                // its own address row instead of taking the stored one.
                Assert.AreEqual("Paris0102 1", imported.Addr.City + imported.Addr.PhoneNumber + " " + IocContainer.Get<IRepository<Bank, int>>().Get(id).Addresses.Count,
                    string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            }
        }

        /// <summary>A company's groups are those whose link table holds it, as a bank's (its Groups was mapped a one-to-many on the
        /// group's table: it read none).</summary>
        [TestMethod]
        public void Company_Groups_AreTheGroupsWhoseLinkHoldsIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var company = Save<Company, int>(new Company { Code = "G" + tag, Description = "Grouped " + tag });
                // Only the group side is set: the company goes into the group's Entities, and the
                // company is not touched.
                Save<CompanyGroup, int>(new CompanyGroup { Code = "G" + tag, Description = "Group " + tag, Entities = new System.Collections.Generic.HashSet<Company> { company } });
                id = company.Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                // The group is read back from the company's side, after the eviction; exactly one
                // group with the G code is expected.
                Assert.AreEqual("G" + tag, IocContainer.Get<IRepository<Company, int>>().Get(id).Groups.Single().Code);
            }
        }

        /// <summary>A statement of an account known by the free-form identifier entered on its card finds that account (the identifier was
        /// stored without its value less check digits, which the lookup matches: never found).</summary>
        [TestMethod]
        public void StatementAccountLookup_ByTheFreeFormIdentifierOfItsCard_FindsTheAccount()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag });
                var account = new Account { Code = "F" + tag, Description = "Free " + tag, AccOwner = Save<Company, int>(new Company { Code = "F" + tag, Description = "Company" }),
                    Branch = Save<BankBranch, int>(new BankBranch { Code = "F" + tag, Description = "Branch", Bank = bank }),
                    Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 }),
                    Format = Save<AccountFormat, short>(new AccountFormat { Code = "F" + tag, Description = "Free", IbanIndependent = true, FreeFormSupported = true, FreeFormat = "BCAN[34,LNU]" }) };
                account.IdentifiersGroups = new System.Collections.Generic.HashSet<BankAccountIdentifiersGroup> { new BankAccountIdentifiersGroup { Main = true, FreeForm = "FREE" + tag } }; // as the card binds it
                id = Save<Account, long>(account).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                // The statement carries only the free-form identifier and the currency; the
                // lookup's first value is the account, and its second value is not used.
                var (found, _) = new BankArea.BnkFileStatementImportHelper().LookupAccount(new BankArea.BnkFileStatement { IBANAccountId = "FREE" + tag, AccountCurrency = "EUR" });
                // found?.Id is null when no account is found, so the assertion fails on a mismatch
                // instead of throwing.
                Assert.AreEqual(id, found?.Id);
            }
        }

        /// <summary>An account of a bank's second branch gets the bank's rule, not the rule of the bank's first branch (the bank-level lookup took it).</summary>
        [TestMethod]
        public void QuotationPlaceRules_ForAnotherBranchOfTheBank_GiveTheBanksRule()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var usd = IocContainer.Get<IRepository<Currency, string>>().Get("USD") ?? Save<Currency, string>(new Currency { Id = "USD", Description = "US dollar", DecimalsNumber = 2 });
                // Each place has EUR as its main currency and USD among its source currencies, and
                // it is saved before the rule that uses it.
                QuotationPlace Place(string code) { var place = new QuotationPlace { Code = code, Description = "Place", MainCurrency = eur }; place.CurrenciesFrom.Add(usd); return Save<QuotationPlace, int>(place); }
                var bank = Save<Bank, int>(new Bank { Code = "Q" + tag, Description = "Bank" });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "Q" + tag, Description = "Branch", Bank = bank });
                // The first rule names both the bank and its first branch, pointing to place QB.
                Save<QuotationPlaceIdentificationRule, int>(new QuotationPlaceIdentificationRule { Bank = bank, Branch = branch, QuotationPlace = Place("QB" + tag) });
                // The second rule names only the bank, pointing to place QK.
                Save<QuotationPlaceIdentificationRule, int>(new QuotationPlaceIdentificationRule { Bank = bank, QuotationPlace = Place("QK" + tag) });
                // The account is not saved; it only carries a third branch, R, of the same bank,
                // for the lookup to match on.
                var account = new Account { Branch = Save<BankBranch, int>(new BankBranch { Code = "R" + tag, Description = "Other branch", Bank = bank }) };
                // Expecting QK: the rule naming branch Q must not apply to branch R, so the
                // bank-level rule is the one given.
                Assert.AreEqual("QK" + tag, IocContainer.Get<IQuotationPlaceIdentificationRuleRepository>().GetQuotationPlaceFromRules(account).QuotationPlace.Code);
            }
        }

        /// <summary>An employee holding a login is saved under a new code (it matched its own stored row: "login already used").</summary>
        [TestMethod]
        public void Employee_WithALogin_IsSavedUnderANewCode()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int id;
            // The first scope saves an employee with a position, a contact and a stored user as
            // its login; the nested Person initializer sets Last on the object that the contact's
            // Person already returns.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                id = Save<Employee, int>(new Employee { Code = "L" + tag, Position = Save<PositionType, short>(new PositionType { Code = "L" + tag, Description = "Position" }),
                    Contact = new ContactE { Person = { Last = "Smith" } }, UserLogin = Save<MiroLin.Tech.BL.Users.User, int>(new MiroLin.Tech.BL.Users.User { Code = "L" + tag, Name = "Login" }) }).Id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Loaded in a new scope, renamed and saved again. The test has no assertion, so it
                // passes only if this second save throws nothing.
                var employee = IocContainer.Get<IRepository<Employee, int>>().Get(id);
                employee.Code = "M" + tag;
                Save<Employee, int>(employee);
            }
        }

        /// <summary>A delegation without its delegatee is refused as invalid (the business rules read the delegatee: NullReferenceException).</summary>
        [TestMethod]
        public void EmployeeDelegation_WithoutDelegatee_IsRefusedAsInvalid()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The delegator is a complete, saved employee, so the delegatee is the only part
                // missing from the delegation below.
                var delegator = Save<Employee, int>(new Employee { Code = "D" + tag, Position = Save<PositionType, short>(new PositionType { Code = "D" + tag, Description = "Position" }),
                    Contact = new ContactE { Person = { Last = "Smith" } } });
                // ThrowsException matches the exact type, so a NullReferenceException, or even a
                // subclass of ValidationException, fails the test.
                Assert.ThrowsException<ValidationException>(() => Save<EmployeeDelegations, long>(new EmployeeDelegations { Delegator = delegator, StartDate = DateTime.Today, Description = "D" }));
            }
        }

        /// <summary>Statements posted together, one of an identifier no account has: posting goes on (its null account was read: NullReferenceException).</summary>
        [TestMethod]
        public void BnkFileStatements_OfNoAccount_ArePostedTogether()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var day = new DateTime(2024, 5, 2);
                // The statement's identifier, X plus the tag, matches no stored account; its
                // opening and closing balances are both 500 on the credit side.
                var id = Save<BankArea.BnkFileStatement, long>(new BankArea.BnkFileStatement { SourceStatementId = "N-" + tag, IBANAccountId = "X" + tag, AccountCurrency = "EUR",
                    OpeningBalanceAmount = 500m, OpeningBalanceCreditIndicator = true, OpeningBalanceDateTime = day, ClosingBalanceAmount = 500m, ClosingBalanceCreditIndicator = true, ClosingBalanceDateTime = day }).Id;
                // PostStatements returns a success flag for the given ids, and the test requires
                // true even with no account found.
                Assert.IsTrue(new BankArea.BnkFileStatementImportHelper().PostStatements(new[] { id }, MiroLin.Tech.BL.ExportImport.ModuleID.Cash, false));
            }
        }

        /// <summary>The charges and interest columns of a statement entry whose detail has their currencies but no amounts are filled (the
        /// amount was looked up by a name the currency's name contains, and the currency read as the amount: FormatException).</summary>
        [TestMethod]
        public void BnkFileStatementEntryColumns_OfCurrenciesWithoutAmounts_AreFilled()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profiles = IocContainer.Get<MiroLin.Tech.BL.Users.IUserProfileRepository>(); // the amounts' direction symbols are the public profile's settings
                // A public profile is created only when none exists, so a profile left by earlier
                // runs is reused.
                if (profiles.GetPublicProfile() == null) profiles.Update(new MiroLin.Tech.BL.Users.UserProfile { Code = "PUBLIC", Type = MiroLin.Tech.BL.Users.UserProfileType.Public });
                var day = new DateTime(2024, 5, 2);
                // The parent statement is saved first; the entry itself is 10 EUR on the credit
                // side.
                var entry = new BankArea.BnkFileStatementEntry { Amount = 10m, CreditIndicator = true, Currency = "EUR", BookingDateTime = day, ValueDateTime = day,
                    ParentStatement = Save<BankArea.BnkFileStatement, long>(new BankArea.BnkFileStatement { SourceStatementId = "C-" + tag, IBANAccountId = "C" + tag, AccountCurrency = "EUR" }) };
                // The detail names the currencies of the charges and the interest but gives no
                // amount for either.
                entry.EntryDetails.Add(new BankArea.BnkFileStatementEntryDetails { ChargesAmountCurrency = "EUR", InterestAmountCurrency = "EUR" });
                // A grid row here is an object array holding the saved entry's id, the shape that
                // both PreFillAction and CalculationExpression take.
                var row = new object[] { Save<BankArea.BnkFileStatementEntry, long>(entry).Id };
                var config = new BankArea.BnkFileStatementEntryConfig();
                foreach (var column in new[] { config.ChargesAmount, config.InterestAmount })
                {
                    // Each column gets its own data instance, so one column's prefill cannot feed
                    // the other's calculation.
                    var data = config.GetDataInstance();
                    column.PreFillAction(data, new[] { row }, new System.Collections.Generic.Dictionary<string, string>());
                    // The calculated value must be present for each of the two columns, for this
                    // one row.
                    Assert.IsNotNull(column.Column.GetPropertyPathInfo().CalculationExpression(row, data));
                }
            }
        }

        [TestMethod]
        public void Account_WithoutBranch_IsRejected()
        {
            using (IocContainer.BeginScope())
            {
                // Nothing is saved here: the owner and the currency are new, unsaved objects, and
                // only the branch is left out.
                var account = new Account { Code = "NOBR", Description = "No branch", AccOwner = new Company(), Currency = new Currency { Id = "EUR" } };
                // Single requires exactly one validation result, so the missing branch must be the
                // account's only fault.
                Assert.AreEqual("Branch", account.ValidationResults().Single().PropertyName);
            }
        }

        /// <summary>A formula made from a fields mask alone (no chars mask) spans the fields mask's positions, an IBAN's after its 4 country and check positions.</summary>
        [TestMethod]
        public void ComplexMask_FromFieldsMaskAlone_CoversItsPositions()
        {
            // With a local account id, the five s positions give BC[5,LNU] and the four c
            // positions give AN[4,LNU].
            Assert.AreEqual("BC[5,LNU]AN[4,LNU]", AccountFormatModel.GetComplexMask("", "ssssscccc", "FR", MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local));
            // With an IBAN, FR gives ISO[2,'FR'], kk gives CD[2,N], and the five s positions give
            // BC[5,LNU].
            Assert.AreEqual("ISO[2,'FR']CD[2,N]BC[5,LNU]", AccountFormatModel.GetComplexMask("", "FRkksssss", "FR", MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban));
        }
    }
}
