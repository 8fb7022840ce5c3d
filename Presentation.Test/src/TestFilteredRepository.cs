/*
 * Checks the rows that stored entity filters select from a seeded database. Most cases save a
 * filter set and one filter row that points at it through Owner, reload the set with ReGet, pass
 * it to an entity repository's GetByFilter, check the rows against the filter's condition, and
 * delete the set. A few cases build an unsaved set with AddFilter and pass it straight to
 * GetByFilter. The last three tests run hand-written HQL through a session helper and check only
 * row counts. All tests share one database built once for the class, so exact counts rest on its
 * seed data.
 */
namespace Presentation.Test
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using BRADEREX.AccAuthorization.BL.Delegation;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL.Data;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Security;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Tools;

    /// <summary>
    /// MSTest runs MyClassInitialize once before the first test and MyTestInitialize before each
    /// test. Every method therefore starts as the super user with SByApplied off, against a
    /// database that other tests in the same run may already have used. Each saved filter set gets
    /// a code of its own and is deleted within the test that saved it.
    /// </summary>
    [TestClass]
    public class TestFilteredRepository
    {
        /// <summary>
        /// The amount filters store their value as text, so 666 is formatted with the invariant
        /// culture; a culture that writes a different decimal separator would produce a string the
        /// filter parser might not read back as the same amount.
        /// </summary>
        private static readonly string _str666m = 666m.ToStringInvariant();

        /// <summary>
        /// MSTest requires a class initializer to be static and public and to take a TestContext;
        /// the parameter is not read here. The rebuild is not repeated between tests, so anything a
        /// test leaves in the database stays there for the tests that follow.
        /// </summary>
        [ClassInitialize()]
        public static void MyClassInitialize(TestContext a)
        {
            // The test database is rebuilt once for the whole class with en-US settings; several
            // assertions below count exact rows and depend on the seed data this creates.
            TestSchima.ReCreateTestDB(false, true, true, "en-US");
        }

        /// <summary>
        /// Both settings are applied again before each test, so a test that switches the user or
        /// turns SByApplied back on does not carry that into the next one. Neither is restored
        /// after a test, because the class has no cleanup method.
        /// </summary>
        [TestInitialize]
        public void MyTestInitialize()
        {
            // Every test runs as the super user, so records are not hidden by the current user's
            // rights.
            InitTests.SetSuperCurrentUser();
            // Turning this flag off before each test keeps the security manager from narrowing the
            // queries, so result counts reflect the seed data only.
            IocContainer.Get<ISecurityManager>().SByApplied = false;
        }

        /// <summary>
        /// Compares five stored filters with a hand-written LINQ query over the same repository.
        /// Each filter is a single Equal on a property path that crosses several related entities;
        /// the first four start from Account and the last from BankBranchContact. The check is
        /// CollectionAssert.AreEquivalent, and two empty lists also pass it, so each case proves
        /// something only when the seed data has matching rows.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterThroughEntityTree()
        {
            // Filter sets and filter rows are saved through two separate repositories. In every
            // case below the set is passed to Update before its row, so the row's Owner refers to
            // a set that has already been saved and whose Id is later passed to Delete.
            IRepository<EntityFilterParameters, long> filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            IRepository<EntityFilterParameter, long> filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            // The entity repositories are requested as IRepositoryExtended, the interface on which
            // this file calls GetByFilter. Queryable on the same repository supplies the reference
            // query, so both sides read the same table of rows.
            IRepositoryExtended<Account, long> accRepo = IocContainer.Get<IRepositoryExtended<Account, long>>();
            IRepositoryExtended<BankBranchContact, long> bnkBranchContactRepo = IocContainer.Get<IRepositoryExtended<BankBranchContact, long>>();
            // Filter sets are attached to the profile with code Public; if no such profile is
            // seeded, FirstOrDefault gives null and the filter sets are saved without a profile.
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            // EntityPath is the full type name of the entity where the filter's path starts. It is
            // set to Account here, the same type as the repository whose GetByFilter later
            // receives this set. IsDefault is false for every saved set in this file.
            EntityFilterParameters fltTree11Params = new EntityFilterParameters { Code = "ftree11", EntityPath = typeof(Account).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltTree11Params);
            // The value is kept in a variable because the same text serves both as the stored
            // filter value and in the reference query's where clause, so the two sides cannot
            // compare against different strings.
            string fltParamValue = "DE";
            // The lambda passed to PropertyPathInfo.Create names the path Branch, Bank, Country,
            // Id. A country's Id is a string, matching the string key Country has elsewhere in
            // this file, hence PropertyType string. The variable name filterSheet11part1 is kept
            // for the filter row of every case.
            EntityFilterParameter filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = fltParamValue,
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((Account a) => a.Branch.Bank.Country.Id),
                PropertyType = typeof(string).ToString(),
                Owner = fltTree11Params
            };
            filterRepository.Update(filterSheet11part1);
            // The expected ids come from a plain LINQ query over the same repository, so the test
            // checks that a stored filter on a four-step path selects exactly the same accounts as
            // the equivalent where clause.
            var accByCtrCollMem = (from a in accRepo.Queryable where a.Branch.Bank.Country.Id == fltParamValue select a.Id).ToList();
            // ReGet reloads the filter set so that the filter rows saved through the separate
            // filter repository are attached to it before GetByFilter runs.
            var accCollLinq = (from a in accRepo.GetByFilter(filteredEntityRepo.ReGet(fltTree11Params)) select a.Id).ToList();
            // AreEquivalent ignores order, because the filtered query and the LINQ query are not
            // required to return rows in the same sequence.
            CollectionAssert.AreEquivalent(accByCtrCollMem, accCollLinq);
            // Each filter set is deleted right after its check so that its code can be reused and
            // later steps in this method start without it.
            filteredEntityRepo.Delete(fltTree11Params.Id);

            // The second case repeats the save, compare and delete steps on the path Contact,
            // Contact, Person, First. fltParamValue and the two id lists are reused from the first
            // case.
            EntityFilterParameters fltTree12Params = new EntityFilterParameters { Code = "ftree12", EntityPath = typeof(Account).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltTree12Params);
            // The value contains a space. With Equal the whole stored text must match the whole
            // first name, just as == does in the reference query.
            fltParamValue = "Rainer Maria";
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = fltParamValue,
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((Account a) => a.Contact.Contact.Person.First),
                PropertyType = typeof(string).ToString(),
                Owner = fltTree12Params
            };
            filterRepository.Update(filterSheet11part1);
            // The reference query compares with == and has no branch for a missing Contact or
            // Person. Accounts with a gap in the path are therefore expected to be absent from
            // both lists, unlike in the negated case further down.
            accByCtrCollMem = (from a in accRepo.Queryable where a.Contact.Contact.Person.First == fltParamValue select a.Id).ToList();
            accCollLinq = (from a in accRepo.GetByFilter(filteredEntityRepo.ReGet(fltTree12Params)) select a.Id).ToList();
            CollectionAssert.AreEquivalent(accByCtrCollMem, accCollLinq);
            filteredEntityRepo.Delete(fltTree12Params.Id);

            EntityFilterParameters fltTree13Params = new EntityFilterParameters { Code = "ftree13", EntityPath = typeof(Account).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltTree13Params);
            // The third case filters on the job title of the account's contact's contact. The same
            // text "Job" is used again in the BankBranchContact case, where the path is one step
            // shorter.
            fltParamValue = "Job";
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = fltParamValue,
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((Account a) => a.Contact.Contact.JobTitle),
                PropertyType = typeof(string).ToString(),
                Owner = fltTree13Params
            };
            filterRepository.Update(filterSheet11part1);
            accByCtrCollMem = (from acc in accRepo.Queryable where acc.Contact.Contact.JobTitle == fltParamValue select acc.Id).ToList();
            accCollLinq = (from acc in accRepo.GetByFilter(filteredEntityRepo.ReGet(fltTree13Params)) select acc.Id).ToList();
            CollectionAssert.AreEquivalent(accByCtrCollMem, accCollLinq);
            filteredEntityRepo.Delete(fltTree13Params.Id);

            // The fourth case is a negated boolean on Contact.Main; it is the only filter in this
            // method with IsNot set.
            EntityFilterParameters fltTree14Params = new EntityFilterParameters { Code = "ftree14", EntityPath = typeof(Account).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltTree14Params);
            // The boolean is stored as the text "true" with PropertyType bool. IsNot reverses the
            // Equal test, so the filter asks for rows where Main is not true.
            fltParamValue = "true";
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = fltParamValue,
                Operator = FilterOperator.Equal,
                IsNot = true,
                PropertyPath = PropertyPathInfo.Create((Account a) => a.Contact.Main),
                PropertyType = typeof(bool).ToString(),
                Owner = fltTree14Params
            };
            filterRepository.Update(filterSheet11part1);
            // The IsNot filter on a nested boolean is expected to match accounts whose contact is
            // missing as well as those whose contact is not main, so the reference query adds the
            // null branch; dropping it would make the two lists differ whenever an account has no
            // contact.
            accByCtrCollMem = (from acc in accRepo.Queryable where !acc.Contact.Main || acc.Contact == null select acc.Id).ToList();
            // This filtered list and the reference list above must hold the same ids in any order.
            // For example, an account with Main true is in neither list, while an account with
            // Main false, or with no contact, is in both.
            accCollLinq = (from acc in accRepo.GetByFilter(filteredEntityRepo.ReGet(fltTree14Params)) select acc.Id).ToList();
            CollectionAssert.AreEquivalent(accByCtrCollMem, accCollLinq);
            filteredEntityRepo.Delete(fltTree14Params.Id);

            // This case runs a path from a different root entity, so the filter is checked against
            // BankBranchContact rather than Account.
            EntityFilterParameters fltTree15Params = new EntityFilterParameters { Code = "ftree15", EntityPath = typeof(BankBranchContact).FullName, IsDefault = false, Profile = profile };
            // The root changes to BankBranchContact. The set's EntityPath, the path lambda's
            // parameter type and the repository that receives the set all switch to that type
            // together.
            filteredEntityRepo.Update(fltTree15Params);
            fltParamValue = "Job";
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = fltParamValue,
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((BankBranchContact bbc) => bbc.Contact.JobTitle),
                PropertyType = typeof(string).ToString(),
                Owner = fltTree15Params
            };
            filterRepository.Update(filterSheet11part1);
            // New list variables are used because these hold BankBranchContact ids, not Account
            // ids; otherwise the comparison is the same as in the Account cases.
            var branchContactCollMem = (from bbc in bnkBranchContactRepo.Queryable where bbc.Contact.JobTitle == fltParamValue select bbc.Id).ToList();
            var branchContactCollLinq = (from bbc in bnkBranchContactRepo.GetByFilter(filteredEntityRepo.ReGet(fltTree15Params)) select bbc.Id).ToList();
            CollectionAssert.AreEquivalent(branchContactCollMem, branchContactCollLinq);
            filteredEntityRepo.Delete(fltTree15Params.Id);
        }

        /// <summary>
        /// Checks the Equal operator once per kind of property: a string key through Currency, a
        /// byte, a DateTime, a string with no match, a decimal, a bool, a long key and an enum. Two
        /// of these checks are repeated through unsaved sets built with AddFilter. Each case
        /// asserts a count or a non-empty result, then loops over the rows to check the condition
        /// on each one.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByEqualOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");

            IRepository<EntityFilterParameters, long> filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            // Every saved set in the class has a different code, from the ftree codes to fin15, so
            // no two cases write a set with the same code.
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fe11", EntityPath = typeof(Country).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            // Both variables are declared without a value and reused by every case in this method.
            // The filter repository is assigned once, before the first row is saved.
            EntityFilterParameter filterSheet11part1;
            IRepository<EntityFilterParameter, long> filterRepository;
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "EUR",
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((Country c) => c.Currency.Id),
                PropertyType = typeof(string).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<Country, string> countryRepository = IocContainer.Get<IRepositoryExtended<Country, string>>();
            // Rows that pass a Currency.Id filter of "EUR" must have a currency, so the loop below
            // can read c.Currency.Id without a null check.
            var result1 = countryRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Asserting a non-empty result first keeps the loop below from passing on an empty
            // list, which would prove nothing about the filter.
            Assert.IsTrue(result1.Count > 0);
            foreach (Country c in result1)
            {
                Assert.AreEqual("EUR", c.Currency.Id);
            }

            // If an assertion above fails, the test stops before this Delete and set fe11 stays in
            // the shared database.
            filteredEntityRepo.Delete(fltParams.Id);

            // fltParams now points at a new set with its own code; the deleted set is not used
            // again.
            fltParams = new EntityFilterParameters { Code = "fe12", EntityPath = typeof(Country).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // The value is text even for a byte property; PropertyType tells the filter how to
            // convert "1" before comparing.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "1",
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((Country c) => c.Currency.DecimalsNumber),
                PropertyType = typeof(byte).ToString(),
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            var result2 = countryRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // This follows the same order as the first case: a non-empty result is required before
            // the loop compares each currency's DecimalsNumber with 1.
            Assert.IsTrue(result2.Count > 0);
            foreach (Country c in result2)
            {
                Assert.AreEqual(1, c.Currency.DecimalsNumber);
            }

            filteredEntityRepo.Delete(fltParams.Id);

            // The date is written with the format that BaseLocalizationHelper.CSharpDateFormat
            // defines. Every full date value in this file uses that format, so the filter has one
            // fixed text form to read back as a date.
            fltParams = new EntityFilterParameters { Code = "fe13", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = new DateTime(2012, 1, 1).ToString(BaseLocalizationHelper.CSharpDateFormat),
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.CreationDate),
                PropertyType = typeof(DateTime).ToString(),
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<AccAuth, long> accAuthRepository = IocContainer.Get<IRepositoryExtended<AccAuth, long>>();
            var result3 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // The seed data is expected to hold exactly one authorization created on 1 Jan 2012.
            Assert.IsTrue(result3.Count == 1);
            foreach (AccAuth a in result3)
            {
                // The comparison is exact, so the matching record must be stored at midnight on
                // that day; any time part would make it unequal to new DateTime(2012, 1, 1).
                Assert.AreEqual(a.CreationDate, new DateTime(2012, 1, 1));
            }

            filteredEntityRepo.Delete(fltParams.Id);

            // This filter set is built in memory and never saved, so no Delete is needed
            // afterwards; it checks that AddFilter gives the same single match as the stored
            // filter above.
            EntityFilterParameters fltParams4UsingMemberships = new EntityFilterParameters { EntityPath = typeof(AccAuth).FullName };
            // AddFilter takes the root type and its key type as type arguments, the path as a
            // lambda, the operator and the value text. Unlike the saved cases, no
            // PropertyPathInfo, PropertyType or Owner is supplied here.
            fltParams4UsingMemberships.AddFilter<AccAuth, long>((AccAuth acc) => acc.CreationDate, FilterOperator.Equal, new DateTime(2012, 1, 1).ToString(BaseLocalizationHelper.CSharpDateFormat));
            // The set has no Code, Profile or Id and goes to GetByFilter directly, without ReGet,
            // because its filter was added to the object itself rather than saved as a separate
            // row.
            var result4UsingMemberships = accAuthRepository.GetByFilter(fltParams4UsingMemberships);
            Assert.IsTrue(result4UsingMemberships.Count == 1);
            foreach (AccAuth a in result4UsingMemberships)
            {
                Assert.AreEqual(a.CreationDate, new DateTime(2012, 1, 1));
            }

            fltParams = new EntityFilterParameters { Code = "fe14", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // Delegatee.Notes is one step away from AccAuth, so this case also covers a navigation
            // path on a root other than Account.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "notes",
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.Delegatee.Notes),
                PropertyType = typeof(string).ToString(),
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            var result5 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // No delegatee in the seed data has these notes, so an empty result is the expected
            // outcome here.
            Assert.IsFalse(result5.Count > 0);
            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fe15", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // The stored value is _str666m, the invariant text of 666, and PropertyType decimal
            // says how to read it back.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = _str666m,
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            var result6 = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>().GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result6.Count > 0);
            foreach (BnkStatement b in result6)
            {
                // Decimal equality ignores scale, so an amount stored as 666.00 still equals 666m
                // here.
                Assert.AreEqual(666m, b.Amount);
            }

            filteredEntityRepo.Delete(fltParams.Id);

            // This bool sits directly on the root entity, unlike the nested Contact.Main case in
            // the tree test, and the filter has no IsNot.
            fltParams = new EntityFilterParameters { Code = "fe16", EntityPath = typeof(AddressType).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "true",
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((AddressType at) => at.CanBeMultiple),
                PropertyType = typeof(bool).ToString(),
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            // The second type argument of the repository interface is the key type. It is short
            // for AddressType, string for Country and Currency, and long for AccAuth and
            // BnkStatement in this file.
            var result7 = IocContainer.Get<IRepositoryExtended<AddressType, short>>().GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Exactly one address type in the seed data allows multiple entries.
            Assert.IsTrue(result7.Count == 1);
            // First() would throw on an empty list, but the count check just above has already
            // required exactly one row.
            Assert.IsTrue(result7.First().CanBeMultiple);

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fe17", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // The id is taken from existing data rather than fixed, since generated ids can differ
            // between database rebuilds.
            long firstAccAuthId = accAuthRepository.GetAll().First().Id;
            // The id is written with ToStringInvariant, like the decimal amounts, and PropertyType
            // long says how to read it back.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = firstAccAuthId.ToStringInvariant(),
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.Id),
                PropertyType = typeof(long).ToString(),
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            var result8 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // An id matches at most one row, so Equal on Id can return only zero or one
            // authorization; the assertion requires one.
            Assert.IsTrue(result8.Count == 1);
            foreach (AccAuth a in result8)
            {
                Assert.AreEqual(a.Id, firstAccAuthId);
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fe18", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // The value is the enum member's text as produced by ToStringEnum. The built-in types
            // in this file use typeof(...).ToString() for PropertyType, but the enum uses its
            // assembly-qualified name, which also names the assembly that defines AccAuthStatus.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = AccAuthStatus.Submitted.ToStringEnum(),
                Operator = FilterOperator.Equal,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.Status),
                PropertyType = typeof(AccAuthStatus).AssemblyQualifiedName,
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            var result9 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Every seeded authorization is active, so the enum filter must return all of them.
            Assert.IsTrue(result9.Count == accAuthRepository.GetAll().Count);
            foreach (AccAuth acc in result9)
            {
                Assert.AreEqual(acc.Status, AccAuthStatus.Submitted);
            }

            filteredEntityRepo.Delete(fltParams.Id);

            // The enum case is repeated through an unsaved set built with AddFilter, using the
            // same ToStringEnum text. No Delete follows because the set is never saved.
            EntityFilterParameters accAuthEnumFilterParams = new EntityFilterParameters { EntityPath = typeof(AccAuth).FullName };
            accAuthEnumFilterParams.AddFilter<AccAuth, long>((AccAuth acc) => acc.Status, FilterOperator.Equal, AccAuthStatus.Submitted.ToStringEnum());
            var accAuthGridResultWithEnumFilter = accAuthRepository.GetByFilter(accAuthEnumFilterParams);
            Assert.IsTrue(accAuthGridResultWithEnumFilter.Count == accAuthRepository.GetAll().Count);
            foreach (AccAuth acc in accAuthGridResultWithEnumFilter)
            {
                Assert.AreEqual(acc.Status, AccAuthStatus.Submitted);
            }
        }

        /// <summary>
        /// No separate not-equal operator is used: this test expresses one as FilterOperator.Equal
        /// with IsNot set, on Country.Currency.Id. The result must be non-empty, and no returned
        /// country may have EUR.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByNotEqualOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fne11", EntityPath = typeof(Country).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "EUR",
                Operator = FilterOperator.Equal,
                IsNot = true,
                PropertyPath = PropertyPathInfo.Create((Country c) => c.Currency.Id),
                PropertyType = typeof(string).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<Country, string> countryRepository = IocContainer.Get<IRepositoryExtended<Country, string>>();
            var result1 = countryRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result1.Count > 0);
            foreach (Country c in result1)
            {
                // The loop reads c.Currency.Id without a null check, so the test expects every
                // country returned to have a currency. A country without one would end the test
                // with an exception rather than a failed assertion.
                Assert.AreNotEqual(c.Currency.Id, "EUR");
            }

            filteredEntityRepo.Delete(fltParams.Id);
        }

        /// <summary>
        /// Checks the strict GreaterThan operator on a decimal amount and on a creation date. Each
        /// row is checked with &gt;, so a returned row equal to the bound fails the test.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByGreaterThanOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            // The BnkStatement sets here and in the following tests all use 666 as the bound,
            // shared through _str666m. This lets the GreaterThan, GreaterThanOrEqual, LessThan and
            // LessThanOrEqual results be read against the same value.
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fg11", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = _str666m,
                Operator = FilterOperator.GreaterThan,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<BnkStatement, long> bnkStRepository = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>();
            var result1 = bnkStRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result1.Count > 0);
            foreach (BnkStatement b in result1)
            {
                Assert.IsTrue(b.Amount > 666m);
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fg12", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = new DateTime(2013, 1, 1).ToString(BaseLocalizationHelper.CSharpDateFormat),
                Operator = FilterOperator.GreaterThan,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.CreationDate),
                PropertyType = typeof(DateTime).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<AccAuth, long> accAuthRepository = IocContainer.Get<IRepositoryExtended<AccAuth, long>>();
            // A record created exactly at midnight on 1 Jan 2013 is not greater than the bound, so
            // it would fall outside the result and change the expected count. For example, with 12
            // authorizations in all and two of them from 2012, 10 are expected.
            var result2 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // All but two authorizations are created after 1 Jan 2013; the two others are the 2012
            // records used by the equality and In checks.
            Assert.IsTrue(result2.Count == accAuthRepository.GetAll().Count - 2);
            foreach (AccAuth a in result2)
            {
                Assert.IsTrue(a.CreationDate > new DateTime(2013, 1, 1));
            }

            filteredEntityRepo.Delete(fltParams.Id);
        }

        /// <summary>
        /// This is the inclusive version of the amount check: each row must be 666 or more, so a
        /// row of exactly 666 is allowed. The test does not require such a row to be returned.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByGreaterThanOrEqualOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fge11", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = _str666m,
                Operator = FilterOperator.GreaterThanOrEqual,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<BnkStatement, long> bnkStRepository = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>();
            var result1 = bnkStRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result1.Count > 0);
            foreach (BnkStatement b in result1)
            {
                Assert.IsTrue(b.Amount >= 666m);
            }

            filteredEntityRepo.Delete(fltParams.Id);
        }

        /// <summary>
        /// Checks the strict LessThan operator on the decimal amount and on a creation date. Each
        /// row is checked with &lt;, so a returned row at the bound fails the test.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByLessThanOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fl11", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = _str666m,
                Operator = FilterOperator.LessThan,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<BnkStatement, long> bnkStRepository = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>();
            var result1 = bnkStRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result1.Count > 0);
            foreach (BnkStatement bst in result1)
            {
                Assert.IsTrue(bst.Amount < 666m);
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fl12", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // The bound is 2 Jan 2012, one day after the record the Equal test finds. A strict
            // comparison keeps that record and drops any record created on 2 Jan itself.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = new DateTime(2012, 1, 2).ToString(BaseLocalizationHelper.CSharpDateFormat),
                Operator = FilterOperator.LessThan,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.CreationDate),
                PropertyType = typeof(DateTime).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<AccAuth, long> accAuthRepository = IocContainer.Get<IRepositoryExtended<AccAuth, long>>();
            var result2 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Only the record of 1 Jan 2012 is strictly before 2 Jan 2012, since LessThan excludes
            // the boundary day.
            Assert.IsTrue(result2.Count == 1);
            foreach (AccAuth a in result2)
            {
                Assert.IsTrue(a.CreationDate < new DateTime(2012, 1, 2));
            }

            filteredEntityRepo.Delete(fltParams.Id);
        }

        /// <summary>
        /// This is the inclusive LessThanOrEqual counterpart on the amount only. Each row must be
        /// at most 666, and only a non-empty result is required.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByLessThanOrEqualOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fle11", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = _str666m,
                Operator = FilterOperator.LessThanOrEqual,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<BnkStatement, long> bnkStRepository = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>();
            var result1 = bnkStRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result1.Count > 0);
            foreach (BnkStatement b in result1)
            {
                Assert.IsTrue(b.Amount <= 666m);
            }

            filteredEntityRepo.Delete(fltParams.Id);
        }

        /// <summary>
        /// Checks Like, whose value carries SQL-style % wildcards. "US%" matches a prefix of the
        /// currency code, while "%6%" and "%2012%" match text anywhere in a decimal and a date.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByLikeOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fli11", EntityPath = typeof(Currency).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "US%",
                Operator = FilterOperator.Like,
                PropertyPath = PropertyPathInfo.Create((Currency c) => c.Id),
                PropertyType = typeof(string).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<Currency, string> currRepository = IocContainer.Get<IRepositoryExtended<Currency, string>>();

            var result1 = currRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Exactly two currency codes in the seed data begin with US; the % wildcard stands for
            // any remaining characters.
            Assert.IsTrue(result1.Count == 2);
            foreach (Currency c in result1)
            {
                // Invariant-culture StartsWith keeps this check independent of the current
                // culture's comparison rules.
                Assert.IsTrue(c.Id.StartsWith("US", StringComparison.InvariantCulture));
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fli12", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // For example, amounts of 1600 and 0.6 have a 6 in their invariant text and would
            // match, while 333 would not.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "%6%",
                Operator = FilterOperator.Like,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<BnkStatement, long> bnkStRepository = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>();
            var result2 = bnkStRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result2.Count > 0);
            foreach (BnkStatement b in result2)
            {
                // Like on a decimal is matched against the amount as text, so the check converts
                // the amount with the invariant culture the same way.
                Assert.IsTrue(b.Amount.ToStringInvariant().Contains("6"));
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fli13", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // Only the year digits are given, so the pattern matches a date on any day and month
            // in 2012, which the loop checks through CreationDate.Year.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "%2012%",
                Operator = FilterOperator.Like,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.CreationDate),
                PropertyType = typeof(DateTime).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<AccAuth, long> accAuthRepository = IocContainer.Get<IRepositoryExtended<AccAuth, long>>();
            var result3 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Like on a date matches its text form, so "%2012%" is expected to select the two
            // authorizations created in 2012.
            Assert.IsTrue(result3.Count == 2);
            foreach (AccAuth a in result3)
            {
                Assert.AreEqual(2012, a.CreationDate.Year);
            }

            filteredEntityRepo.Delete(fltParams.Id);
        }

        /// <summary>
        /// Checks Contains, which takes plain text with no wildcards, on a string description, a
        /// decimal amount and a date. The date case expects the same two records as the Like case
        /// with "%2012%".
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByContainsOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fco11", EntityPath = typeof(Currency).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "krone",
                Operator = FilterOperator.Contains,
                PropertyPath = PropertyPathInfo.Create((Currency с) => с.Description),
                PropertyType = typeof(string).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<Currency, string> currRepository = IocContainer.Get<IRepositoryExtended<Currency, string>>();
            var result1 = currRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Ids are unique, so a count of two, with each id being DKK or NOK, means both
            // currencies were returned and nothing else.
            Assert.IsTrue(result1.Count == 2);
            foreach (Currency c in result1)
            {
                Assert.IsTrue(c.Id == "DKK" || c.Id == "NOK");
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fco12", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = _str666m,
                Operator = FilterOperator.Contains,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<BnkStatement, long> bnkStRepository = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>();
            // This case checks only the count; unlike the other decimal cases, no loop inspects
            // the returned amounts.
            var result2 = bnkStRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Two bank statements in the seed data contain 666 in their amount's text.
            Assert.IsTrue(result2.Count == 2);

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fco13", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // The bare "2012" here is expected to pick the same two 2012 records as the pattern
            // "%2012%" in the Like test.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "2012",
                Operator = FilterOperator.Contains,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.CreationDate),
                PropertyType = typeof(DateTime).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<AccAuth, long> accAuthRepository = IocContainer.Get<IRepositoryExtended<AccAuth, long>>();
            var result3 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result3.Count == 2);
            foreach (AccAuth a in result3)
            {
                Assert.AreEqual(2012, a.CreationDate.Year);
            }

            filteredEntityRepo.Delete(fltParams.Id);
        }

        /// <summary>
        /// Checks In, whose value lists several items in one string. The cases use ", ", "; " and
        /// "," as separators and also an empty string. The filter is therefore expected to split on
        /// commas and semicolons, drop the space after a separator, and match nothing for an empty
        /// list.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestFilterByInOperator()
        {
            UserProfile profile = IocContainer.Get<IRepository<UserProfile, long>>().Queryable.FirstOrDefault(p => p.Code == "Public");
            var filteredEntityRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            EntityFilterParameters fltParams = new EntityFilterParameters { Code = "fin12", EntityPath = typeof(Country).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);

            var filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = "FR, IT",
                Operator = FilterOperator.In,
                PropertyPath = PropertyPathInfo.Create((Country c) => c.Id),
                PropertyType = typeof(string).ToString(),
                Owner = fltParams
            };
            IRepository<EntityFilterParameter, long> filterRepository;
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<Country, string> countryRepository = IocContainer.Get<IRepositoryExtended<Country, string>>();
            var result1 = countryRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result1.Count == 2);
            foreach (Country c in result1)
            {
                Assert.IsTrue(c.Id == "FR" || c.Id == "IT");
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fin11", EntityPath = typeof(BnkStatement).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = _str666m + "; " + 333m.ToStringInvariant(),
                Operator = FilterOperator.In,
                PropertyPath = PropertyPathInfo.Create((BnkStatement b) => b.Amount),
                PropertyType = typeof(decimal).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<BnkStatement, long> bnkStRepository = IocContainer.Get<IRepositoryExtended<BnkStatement, long>>();
            var result2 = bnkStRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result2.Count > 0);
            foreach (BnkStatement b in result2)
            {
                Assert.IsTrue(b.Amount == 333m || b.Amount == 666m);
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fin13", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = new DateTime(2012, 1, 1).ToString(BaseLocalizationHelper.CSharpDateFormat) + ", " + new DateTime(2012, 1, 2).ToString(BaseLocalizationHelper.CSharpDateFormat),
                Operator = FilterOperator.In,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.CreationDate),
                PropertyType = typeof(DateTime).ToString(),
                Owner = fltParams
            };
            filterRepository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
            filterRepository.Update(filterSheet11part1);
            IRepositoryExtended<AccAuth, long> accAuthRepository = IocContainer.Get<IRepositoryExtended<AccAuth, long>>();
            var result3 = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            Assert.IsTrue(result3.Count == 2);
            foreach (AccAuth a in result3)
            {
                Assert.IsTrue(a.CreationDate == new DateTime(2012, 1, 1) || a.CreationDate == new DateTime(2012, 1, 2));
            }

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fin14", EntityPath = typeof(Country).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // An empty In list must match nothing rather than every row.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = string.Empty,
                Operator = FilterOperator.In,
                PropertyPath = PropertyPathInfo.Create((Country c) => c.Id),
                PropertyType = typeof(string).ToString(),
                Owner = fltParams
            };

            // The filter repository from the previous step is reused; it is the same container
            // service, so no new lookup is needed.
            filterRepository.Update(filterSheet11part1);
            // countryRepository from the first case is reused, since this set's root is Country
            // again; the result must be empty.
            Assert.IsTrue(countryRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams)).Count == 0);

            filteredEntityRepo.Delete(fltParams.Id);

            fltParams = new EntityFilterParameters { Code = "fin15", EntityPath = typeof(AccAuth).FullName, IsDefault = false, Profile = profile };
            filteredEntityRepo.Update(fltParams);
            // Two existing ids are joined with commas with no spaces, giving a value such as
            // "5,9".
            List<long> ids = (from accauth in accAuthRepository.Queryable select accauth.Id).Take(2).ToList();
            // Take(2) on an unordered query picks whichever two ids the database returns first,
            // and the test holds for any two. If fewer than two exist, the count check follows
            // ids.Count; with none, the value is empty and the expected count is zero.
            filterSheet11part1 = new EntityFilterParameter
            {
                FilterPropertyValue = string.Join(",", ids),
                Operator = FilterOperator.In,
                PropertyPath = PropertyPathInfo.Create((AccAuth aa) => aa.Id),
                PropertyType = typeof(long).ToString(),
                Owner = fltParams
            };
            filterRepository.Update(filterSheet11part1);
            var inResultColl = accAuthRepository.GetByFilter(filteredEntityRepo.ReGet(fltParams));
            // Equal counts together with the membership check below mean the filter returned
            // exactly the chosen ids.
            Assert.IsTrue(inResultColl.Count == ids.Count);
            foreach (AccAuth a in inResultColl)
            {
                Assert.IsTrue(ids.Contains(a.Id));
            }

            filteredEntityRepo.Delete(fltParams.Id);

            // The saved In case is repeated through an unsaved set, passing the same comma-joined
            // ids to AddFilter. Nothing is saved, so nothing is deleted.
            EntityFilterParameters fltParams4UsingMemberships = new EntityFilterParameters { EntityPath = typeof(AccAuth).FullName };
            fltParams4UsingMemberships.AddFilter<AccAuth, long>((AccAuth a) => a.Id, FilterOperator.In, string.Join(",", ids));
            var result4UsingMemberships = accAuthRepository.GetByFilter(fltParams4UsingMemberships);
            Assert.IsTrue(result4UsingMemberships.Count == ids.Count);
            foreach (AccAuth a in result4UsingMemberships)
            {
                Assert.IsTrue(ids.Contains(a.Id));
            }
        }

        /// <summary>
        /// Runs hand-written HQL that returns, for each account, its owner, branch and country
        /// columns plus two correlated subselects. The rows are sorted by country description and
        /// account code and capped at 10; only the row count is checked.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestHQLCustomSubSelectQuery()
        {
            // The query names Account twice: Account_0 for the owner join and Account_1 for the
            // branch, bank and country joins. The condition Account_0.Id = Account_1.Id ties them,
            // so each account yields one row rather than one row per pair of accounts.
            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            // The custom HQL runs inside a session opened for this action only; the false argument
            // is passed through to OpenSessionPerAction as it stands.
            ses.OpenSessionPerAction(() =>
            {
                // Both correlated subselects pick the currency linked through the account's UDF
                // whose type code is UDFCurrency, one returning its description and one its id.
                IList l1 = ses.CreateQuery(
                    @"select
                            Account_0.Id AS  Id,
                            Account_0.Code,
                            Account_0.Description,
                            Account_0_AccOwner.Code,
                            Account_0_AccOwner.Id,
                            Account_1_Branch.Code,
                            Account_1_Branch.Id,
                            Account_1_Country.Description,
                            Account_1_Country.Id,
                            (select Sub_AccountUDF_0_Value.Description
                             from
                                 BRADEREX.GeneralSetup.BL.AccountUDF Sub_AccountUDF_0,
                                 BRADEREX.GeneralSetup.BL.Currency Sub_AccountUDF_0_Value,
                                 BRADEREX.GeneralSetup.BL.AccountUDF Sub_AccountUDF_1
                                    left outer join Sub_AccountUDF_1.Id.UDFDef Sub_AccountUDF_1_Def
                                    left outer join Sub_AccountUDF_1_Def.UDFTp Sub_AccountUDF_1_UDFTp
                             where Account_0.Id = Sub_AccountUDF_0.Id.UDFOwnr.Id
                                 and Sub_AccountUDF_0.ValueStr = Sub_AccountUDF_0_Value.Id
                                 and Sub_AccountUDF_0.Id.UDFDef.Id = Sub_AccountUDF_1_Def.Id
                                 and Account_0.Id = Sub_AccountUDF_1.Id.UDFOwnr.Id
                                 and Sub_AccountUDF_1_UDFTp.Code = 'UDFCurrency'),
                            (select Sub_AccountUDF_0_Value.Id
                             from
                                 BRADEREX.GeneralSetup.BL.Currency Sub_AccountUDF_0_Value,
                                 BRADEREX.GeneralSetup.BL.AccountUDF Sub_AccountUDF_1
                                    left outer join Sub_AccountUDF_1.Id.UDFDef Sub_AccountUDF_1_Def
                                    left outer join Sub_AccountUDF_1_Def.UDFTp Sub_AccountUDF_1_UDFTp
                             where Sub_AccountUDF_1.ValueStr = Sub_AccountUDF_0_Value.Id
                                 and Account_0.Id = Sub_AccountUDF_1.Id.UDFOwnr.Id
                                 and Sub_AccountUDF_1_UDFTp.Code = 'UDFCurrency')
                        from
                            BRADEREX.GeneralSetup.BL.Account Account_0 left outer join Account_0.AccOwner Account_0_AccOwner,
                            BRADEREX.GeneralSetup.BL.Account Account_1 left outer join Account_1.Branch Account_1_Branch
                                left outer join Account_1_Branch.Bank Account_1_Bank
                                left outer join Account_1_Bank.Country Account_1_Country

                        where Account_0.Id = Account_1.Id
                        order by
                            Account_1_Country.Description asc,
                            Account_0.Code asc").SetMaxResults(10).List();

                // SetMaxResults caps the list at 10, so the assertion needs at least ten accounts
                // in the seed data.
                Assert.AreEqual(10, l1.Count);
            }, false);
        }

        /// <summary>
        /// Runs hand-written HQL that joins each account to a currency through its UDF values,
        /// keeps only currencies whose description starts with "arm", and checks that the result
        /// has exactly one row.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestHQLCustomQuery()
        {
            // The from clause lists Account twice and AccountUDF twice as comma-separated sources.
            // Without the where clause equalities on Id, owner Id and ValueStr, the query would
            // pair every row with every other; those conditions reduce it to matching accounts,
            // UDF values and currencies.
            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            ses.OpenSessionPerAction(() =>
            {
                // The right outer joins on the UDF owners keep accounts in the query, and the "or
                // is null" test keeps rows where no UDF type matches.
                IList l1 = ses.CreateQuery(
                    @"select
                             Account_0.Id AS  Id,
                             Account_0.Code,
                             Account_0.Description,
                             Account_0_AccOwner.Code,
                             Account_0_AccOwner.Id,
                             Account_1_Branch.Code,
                             Account_1_Branch.Id,
                             Account_1_Country.Description,
                             Account_1_Country.Id,
                             AccountUDF_0_Value.Description,
                             AccountUDF_0_Value.Id
                        from
                             BRADEREX.GeneralSetup.BL.Account Account_0
                                left outer join Account_0.AccOwner Account_0_AccOwner,

                            BRADEREX.GeneralSetup.BL.Account Account_1
                                left outer join Account_1.Branch Account_1_Branch
                                left outer join Account_1_Branch.Bank Account_1_Bank
                                left outer join Account_1_Bank.Country Account_1_Country,

                            BRADEREX.GeneralSetup.BL.AccountUDF AccountUDF_0
                                right outer join AccountUDF_0.Id.UDFOwnr AccountUDF_0_Owner,
                            BRADEREX.GeneralSetup.BL.Currency AccountUDF_0_Value,

                            BRADEREX.GeneralSetup.BL.AccountUDF AccountUDF_1
                                right outer join AccountUDF_1.Id.UDFOwnr AccountUDF_1_Owner
                                left outer join AccountUDF_1.Id.UDFDef AccountUDF_1_Def
                                left outer join AccountUDF_1_Def.UDFTp AccountUDF_1_UDFTp

                        where
                             (AccountUDF_1_UDFTp.Code = 'UDFCurrency' or AccountUDF_1_UDFTp.Code is null)
                            and AccountUDF_0_Value.Description like 'arm' || '%'
                            and  Account_0.Id = Account_1.Id
                            and  Account_0.Id = AccountUDF_0_Owner.Id
                            and  AccountUDF_0.ValueStr = AccountUDF_0_Value.Id
                            and  Account_0.Id = AccountUDF_1_Owner.Id

                        order by
                                 Account_1_Country.Description asc,
                                 Account_0.Code asc").SetMaxResults(10).List();

                // Only one account has a currency UDF whose description starts with "arm"; the ||
                // operator joins the literal and the % wildcard into the like pattern.
                Assert.AreEqual(1, l1.Count);
            }, false);
        }

        /// <summary>
        /// Runs hand-written HQL that counts accounts per owner code and checks that the capped
        /// list holds ten groups.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void TestHQLCustomQuery2()
        {
            // The order by on the owner code sorts the groups, so the ten rows kept by
            // SetMaxResults are the first ten codes in that order.
            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            ses.OpenSessionPerAction(() =>
            {
                // Grouping on the owner code, with null included for accounts that have no owner
                // through the left join, must give at least ten groups for the capped count of 10.
                IList l1 = ses.CreateQuery(
                    @"select
                             Account_0_AccOwner.Code,
                             count(*)
                        from
                             BRADEREX.GeneralSetup.BL.Account Account_0
                                left outer join Account_0.AccOwner Account_0_AccOwner
                        group by
                                Account_0_AccOwner.Code
                        order by
                                Account_0_AccOwner.Code asc").SetMaxResults(10).List();

                // Only the number of groups is checked; the counts in the second column are not
                // read.
                Assert.AreEqual(10, l1.Count);
            }, false);
        }
    }
}
