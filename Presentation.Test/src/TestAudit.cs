/*
 * Tests the audit helper's history queries against a database recreated once for the whole class
 * with Envers auditing turned on. Each test writes entities through repositories taken from the
 * IoC container, waits a second between writes, then asks the audit helper for revision lists or
 * revision view models and checks counts, serial numbers, revision types and dates. All tests
 * share that one database and the container's singletons, so rows and audit history left by one
 * test remain visible to the others. Revision lists are sorted by RevisionId before indexing, so
 * the checks depend on that order rather than on the order the helper returns.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using ALRIMEX.Web.Main.UI;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL;
using RazorGenerator.Testing;
using ALRIMEX.Web.Main.Models.AuditModel;
using Moq;
using MiroLin.Tech.BL.Envers;
using NHibernate.Envers;
using NHibernate.Envers.Query;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Setup;

namespace Presentation.Test
{
	/// <summary>
	/// Test the AuditHelper Functionality
	/// </summary>
	[TestClass]
	public class TestAudit
	{
		#region Init & Cleanup

		/// <summary>
		/// Class Initialization that runs once for all tests on the class
		/// </summary>
		/// <param name="ctx">The UnitTesting Context</param>
		[ClassInitialize]
		public static void MyClassInitialize(TestContext ctx)
		{
			// Runs once before any test: rebuilds the test database with audit tables and master
			// data and no lookups, using the en-US culture. Later tests read seeded master data
			// from it, such as the EUR currency, the first Company, BankBranch and AccountFormat
			// with a non-empty Code, and existing BnkStatement rows.
			TestSchima.ReCreateTestDB(withLookups: false, withEnvers: true, withMasterData: true, language: "en-US");
		}

		/// <summary>
		///  Test Initialization that runs for each test (class method) on the test-class
		/// </summary>
		[TestInitialize]
		public void MyTestInitialize()
		{
			// Runs before every test, so each one starts as the super user whatever user an
			// earlier test left current.
			InitTests.SetSuperCurrentUser();
			// Clears the security manager's SByApplied flag on the shared container instance
			// before each test, so no test inherits the value another test set.
			MiroLin.BL.IocContainer.Get<MiroLin.BL.Security.ISecurityManager>().SByApplied = false;
		}

		#endregion

		#region Test the implementation of the business logic

		/// <summary>
		/// Test the implementation of GetAuditedEntitiesList method
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetAuditedEntitiesListTest()
		{

			//Save the Test Data for this scenario
			var repo = IocContainer.Get<IRepository<Currency, string>>();
			// Two new currencies that share a description and differ only by Id.
			var curr1 = new Currency() { Id = "CY1", Description = "Test audit ccy", DecimalsNumber = 2 };
			var curr2 = new Currency() { Id = "CY2", Description = "Test audit ccy", DecimalsNumber = 2 };
			// One Update call saves both currencies, which gives each one an audit revision for
			// the helper to find.
			repo.Update(new[] { curr1, curr2 });

			//Testing...
			var viewParams = new EntityViewParameters();
			// A single column built from the Currency root path is enough for the helper to
			// project the audited entities.
			var column = new EntityViewColumnParameter();
			column.SetPropertyPathInfo(new PropertyPathInfo(typeof(Currency)));
			viewParams.Columns.Add(column);
			// The ids are passed in reverse order. The check below only counts the results, so
			// order is not part of what this test covers.
			var auditedEntitiesFull = AuditHelper<Currency, string>.GetAuditedEntitiesList(new[] { "CY2", "CY1" }, viewParams);
			// The test rows are deleted before the assert runs, so they are removed from the
			// shared database even when the assert fails.
			repo.Delete(new[] { curr1, curr2 });
			Assert.AreEqual(2, auditedEntitiesFull.Count); 
		}

		/// <summary>
		/// Test the implementation of GetAuditedEntitiesListOfDeleted method
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetDeletedEntitiesListTest()
		{

			//Save the Test Data for this scenario
			var repo = IocContainer.Get<IRepository<BnkStatement, long>>();
			// Uses BnkStatement rows from the seeded master data. The test needs at least two;
			// with fewer, Take(2) deletes fewer rows and both asserts fail.
			var cntBefore = repo.GetAll().Count;
			// Take(2) is applied to the collection GetAll returned, so it deletes whichever two
			// statements come first in that collection.
			var entities = repo.GetAll().Take(2);
			repo.Delete(entities);

			// Read after the delete so the next check can confirm that exactly two rows went away.
			// For example, 5 before means 3 after.
			var cntAfter = repo.GetAll().Count;

			//Testing...
			var viewParams = new EntityViewParameters();
			var column = new EntityViewColumnParameter();
			column.SetPropertyPathInfo(new PropertyPathInfo(typeof(BnkStatement)));
			viewParams.Columns.Add(column);
			int totalNumber;
			// Asks for the first page of up to 10 deleted statements. The count comes back through
			// totalNumber. The check below expects 2, so it passes only while these are the only
			// BnkStatement deletions in the shared audit history.
			var auditedEntitiesFull = AuditHelper<BnkStatement, long>.GetAuditedEntitiesListOfDeleted(viewParams, 0, 10, out totalNumber);
			// Confirms the repository delete took effect before the audit count is judged.
			Assert.AreEqual(cntAfter, cntBefore - 2);
			Assert.AreEqual(2, totalNumber);
		}



		/// <summary>
		/// Checks that one add, one change and one delete of a currency appear as three revisions
		/// of that entity, in that order.
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetRevisionsListForEntityTestSimple()
		{
			//Save the Test Data for this scenario
			var repo = IocContainer.Get<IRepository<Currency, string>>();
			var curr1 = new Currency() { Id = "CC0", Description = "Test audit ccy", DecimalsNumber = 2 };
			repo.Update(curr1);
			// The one-second pauses put each write in its own revision with a later timestamp, so
			// sorting by RevisionId matches the order of the writes.
			System.Threading.Thread.Sleep(1000);
			curr1.Description += " Updated";
			repo.Update(curr1);
			System.Threading.Thread.Sleep(1000);
			// The entity is deleted before the query. The deleted state must still come back as
			// the third revision.
			repo.Delete(curr1);



			//Testing...
			int totalNumber;
			// Sorting by RevisionId sets the order the indexed asserts rely on: add, then modify,
			// then delete.
			var revisions = AuditHelper<Currency, string>.GetRevisionsListForEntity("CC0", 0, 10, out totalNumber).OrderBy(x => x.RevisionId).ToList();
			// Today in UTC, formatted with the user's short date format. It is compared with the
			// part of RevisionDateTime before its first space, which assumes the formatted date
			// itself contains no space.
			var today = DateTimeHelper.UtcToday.ToString(UserCultureLocalizationHelper.ShortDateFormat);

			Assert.AreEqual(3, revisions.Count);
			
			
			Assert.AreEqual("CC0", revisions[0].EntityId);
			Assert.AreEqual(today, revisions[0].RevisionDateTime.Split(' ')[0]);
			// SerialNumber is a string. The asserts expect it to count this entity's revisions
			// from "1" in RevisionId order.
			Assert.AreEqual("1", revisions[0].SerialNumber);
			// RevisionType on the returned item is a string, so the expected enum value goes
			// through ToStringEnum before the comparison.
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), revisions[0].RevisionType);

			Assert.AreEqual("CC0", revisions[1].EntityId);
			Assert.AreEqual(today, revisions[1].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("2", revisions[1].SerialNumber);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), revisions[1].RevisionType);

			Assert.AreEqual("CC0", revisions[2].EntityId);
			Assert.AreEqual(today, revisions[2].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("3", revisions[2].SerialNumber);
			Assert.AreEqual(RevisionType.Deleted.ToStringEnum(), revisions[2].RevisionType);

		}

		/// <summary>
		/// Checks that a revision view model rebuilds the currency as it was at a given revision:
		/// DecimalsNumber 2 at the first, 3 at the second.
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetRevisionViewModelTestSimple()
		{
			//Save the Test Data for this scenario
			var repo = IocContainer.Get<IRepository<Currency, string>>();
			// The pause comes after the property change but before the second Update, so the two
			// saves land in separate revisions.
			var curr1 = new Currency() { Id = "CC5", Description = "Test audit ccy", DecimalsNumber = 2 };
			repo.Update(curr1);
			curr1.DecimalsNumber = 3;
			System.Threading.Thread.Sleep(1000);
			repo.Update(curr1);

			// A direct Envers query for CC5's revisions. With selectEntitiesOnly false and
			// selectDeletedEntities true, plus two projections, each result row is an array
			// holding the revision number and then the revision type.
			var query = IocContainer.Get<ISessionHelper>().AuditReader().CreateQuery()
				.ForRevisionsOfEntity(typeof(Currency), false, true)
				.Add(AuditEntity.Id().Eq("CC5"))
				.AddProjection(AuditEntity.RevisionNumber())
				.AddProjection(AuditEntity.RevisionType());
			// Declared dynamic so rows and their cells can be indexed without casting the untyped
			// result list.
			dynamic resultList = query.GetResultList();

			// The row order is not assumed. c0 is the index of the Added row and c1 the other one.
			// If row 0 is Added, c0 is 0 and c1 is 1; otherwise they swap.
			var c0 = (resultList[0][1] == RevisionType.Added) ? 0 : 1;
			var c1 = (resultList[0][1] == RevisionType.Added) ? 1 : 0;

			var today = DateTimeHelper.UtcToday.ToString(UserCultureLocalizationHelper.ShortDateFormat);

			// Takes the revision number from the Added row. The third argument is the serial
			// number supplied by the caller, and the assert expects it back as "1" in
			// RevisionInfo.
			RevisionViewModel<Currency, string> result1 = AuditHelper<Currency, string>.GetRevisionViewModel("CC5", resultList[c0][0], 1);
			Assert.AreEqual("CC5", result1.AuditedEntity.Entity.Id);
			// The first revision must still hold DecimalsNumber 2, the value before the change to
			// 3.
			Assert.AreEqual(2, (int)result1.AuditedEntity.Entity.DecimalsNumber);
			Assert.AreEqual("1", result1.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result1.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), result1.RevisionInfo.RevisionType);
			
			// Uses the other row, the Modified revision, with serial number 2. The entity must
			// show the updated DecimalsNumber.
			RevisionViewModel<Currency, string> result2 = AuditHelper<Currency, string>.GetRevisionViewModel("CC5", resultList[c1][0], 2);
			Assert.AreEqual("CC5", result2.AuditedEntity.Entity.Id);
			Assert.AreEqual(3, (int)result2.AuditedEntity.Entity.DecimalsNumber);
			Assert.AreEqual("2", result2.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result2.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), result2.RevisionInfo.RevisionType);

		}

		/// <summary>
		/// Checks that saving and deleting an Account2Auth extender counts toward the account's own
		/// history. It expects four revisions: account added, extender added, extender deleted,
		/// account deleted.
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetRevisionsListForEntityTestWithOneExtender1()
		{
			//Save the Test Data for this scenario
			var account2Repo = IocContainer.Get<IRepository<Account, long>>();
			var account2auth = IocContainer.Get<IRepository<Account2Auth, long>>();
			// Required references come from seeded master data. FirstOrDefault returns null when
			// no row with a non-empty Code exists, so the save would then run without that
			// reference.
			var account = new Account()
			{
				Code = "ACC7",
				Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR", EagerLoadingMode.None),
				AccOwner = IocContainer.Get<IRepository<Company, int>>().Queryable.FirstOrDefault(c => c.Code != ""),
				Branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.FirstOrDefault(b => b.Code != ""),
				Description = "Account",
				Format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(f => f.Code != ""),
			};

			// One shared group Guid ties the two identifiers of different types together.
			var guid = Guid.NewGuid();
			var identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban, IdentifierGroup = guid };
			// SetValue gets the identifier value as a formatted string. The test does not inspect
			// the stored value afterwards.
			identifier.SetValue("69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);
			identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local, IdentifierGroup = guid };
			identifier.SetValue("FR 65 69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);
			// The account is saved first, so the extender created next points at a persisted
			// account.
			account2Repo.Update(account);
			System.Threading.Thread.Sleep(1000);
			var account2AuthEnt = new Account2Auth()
			{
				Master = account,
				Notes = "AccAuth Audit test"
			};

			// Saving the extender must show up as a Modified revision of the account, not as a
			// separate entity history.
			account2auth.Update(account2AuthEnt);
			System.Threading.Thread.Sleep(1000);

			// Deleting the extender is expected to produce another Modified revision of the
			// account.
			account2auth.Delete(account2AuthEnt);
			System.Threading.Thread.Sleep(1000);
			account2Repo.Delete(account);

			//Testing...
			int totalNumber;
			// account.Id was assigned when the account was saved and can still be read from the
			// in-memory object after the delete.
			var revisions = AuditHelper<Account, long>.GetRevisionsListForEntity(account.Id, 0, 10, out totalNumber).OrderBy(x => x.RevisionId).ToList();
			var today = DateTimeHelper.UtcToday.ToString(UserCultureLocalizationHelper.ShortDateFormat);

			// Four revisions: Added, two Modified revisions from the extender's save and delete,
			// then Deleted.
			Assert.AreEqual(4, revisions.Count);
			
			Assert.AreEqual(account.Id, revisions[0].EntityId);
			Assert.AreEqual(today, revisions[0].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("1", revisions[0].SerialNumber);
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), revisions[0].RevisionType);

			Assert.AreEqual(account.Id, revisions[1].EntityId);
			Assert.AreEqual(today, revisions[1].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("2", revisions[1].SerialNumber);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), revisions[1].RevisionType);

			Assert.AreEqual(account.Id, revisions[2].EntityId);
			Assert.AreEqual(today, revisions[2].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("3", revisions[2].SerialNumber);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), revisions[2].RevisionType);

			Assert.AreEqual(account.Id, revisions[3].EntityId);
			Assert.AreEqual(today, revisions[3].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("4", revisions[3].SerialNumber);
			Assert.AreEqual(RevisionType.Deleted.ToStringEnum(), revisions[3].RevisionType);

		}



		/// <summary>
		/// Records changes to the account and its extender, sometimes in the same save, and expects
		/// six account revisions: one Added, four Modified, one Deleted.
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetRevisionsListForEntityTestWithOneExtender2()
		{
			//Save the Test Data for this scenario
			var account2Repo = IocContainer.Get<IRepository<Account, long>>();
			var account2auth = IocContainer.Get<IRepository<Account2Auth, long>>();
			// This account is never saved through its own repository before the extender save. The
			// first revision must still be Added, so the extender save is expected to persist the
			// new master too.
			var account = new Account()
			{
				Code = "A12",
				Description = "Account",
				Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR", EagerLoadingMode.None),
				AccOwner = IocContainer.Get<IRepository<Company, int>>().Queryable.FirstOrDefault(c => c.Code != ""),
				Branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.FirstOrDefault(b => b.Code != ""),
				Format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(f => f.Code != ""),
				Active = true
			};

			var guid = Guid.NewGuid();
			var identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban, IdentifierGroup = guid };
			identifier.SetValue("69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);
			identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local, IdentifierGroup = guid };
			identifier.SetValue("FR 65 69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);

			System.Threading.Thread.Sleep(1000);
			var account2AuthEnt = new Account2Auth()
			{
				Master = account,
				Notes = "AccAuth Audit test"
			};
			// This save must produce the account's Added revision.
			account2auth.Update(account2AuthEnt);
			System.Threading.Thread.Sleep(1000);
			// The master's description and the extender's notes change before a single Update, and
			// the test counts that as one Modified revision.
			account2AuthEnt.Master.Description = "Descr updated1";
			account2AuthEnt.Notes += "Notes updated1";
			account2auth.Update(account2AuthEnt);

			System.Threading.Thread.Sleep(1000);
			account2AuthEnt.Master.Description = "Descr updated2";
			// Only the master changes here, saved through the extender repository. It still yields
			// one account revision.
			account2auth.Update(account2AuthEnt);

			System.Threading.Thread.Sleep(1000);
			account2AuthEnt.Notes += "Notes updated2";
			// Only the extender's notes change. The test expects this as a Modified revision of
			// the account too.
			account2auth.Update(account2AuthEnt);
			System.Threading.Thread.Sleep(1000);

			account.Description = "Descr updated3";
			// A direct save of the account gives the fifth revision.
			account2Repo.Update(account);
			System.Threading.Thread.Sleep(1000);

			// The account is deleted while its extender was never deleted. The sixth revision is
			// expected to be Deleted.
			account2Repo.Delete(account);

			//Testing...
			int totalNumber;
			var revisions = AuditHelper<Account, long>.GetRevisionsListForEntity(account.Id, 0, 10, out totalNumber).OrderBy(x => x.RevisionId).ToList();
			var today = DateTimeHelper.UtcToday.ToString(UserCultureLocalizationHelper.ShortDateFormat);

			// Six revisions: Added, four Modified (both changed, master only, extender only,
			// direct account save), Deleted.
			Assert.AreEqual(6, revisions.Count);

			Assert.AreEqual(account.Id, revisions[0].EntityId);
			Assert.AreEqual(today, revisions[0].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("1", revisions[0].SerialNumber);
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), revisions[0].RevisionType);

			Assert.AreEqual(account.Id, revisions[1].EntityId);
			Assert.AreEqual(today, revisions[1].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("2", revisions[1].SerialNumber);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), revisions[1].RevisionType);

			Assert.AreEqual(account.Id, revisions[2].EntityId);
			Assert.AreEqual(today, revisions[2].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("3", revisions[2].SerialNumber);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), revisions[2].RevisionType);

			Assert.AreEqual(account.Id, revisions[3].EntityId);
			Assert.AreEqual(today, revisions[3].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("4", revisions[3].SerialNumber);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), revisions[3].RevisionType);

			Assert.AreEqual(account.Id, revisions[4].EntityId);
			Assert.AreEqual(today, revisions[4].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("5", revisions[4].SerialNumber);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), revisions[4].RevisionType);

			Assert.AreEqual(account.Id, revisions[5].EntityId);
			Assert.AreEqual(today, revisions[5].RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual("6", revisions[5].SerialNumber);
			Assert.AreEqual(RevisionType.Deleted.ToStringEnum(), revisions[5].RevisionType);

		}



		/// <summary>
		/// Checks that revision view models carry the extender state. It must be absent at the
		/// account's first revision and present with its notes at the revisions after it was saved.
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetRevisionViewModelTestWithOneExtender1()
		{
			//Save the Test Data for this scenario
			var account2Repo = IocContainer.Get<IRepository<Account, long>>();
			var account2auth = IocContainer.Get<IRepository<Account2Auth, long>>();
			var account = new Account()
			{
				Code = "A19",
				Description = "Account",
				Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR", EagerLoadingMode.None),
				AccOwner = IocContainer.Get<IRepository<Company, int>>().Queryable.FirstOrDefault(c => c.Code != ""),
				Branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.FirstOrDefault(b => b.Code != ""),
				Format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(f => f.Code != ""),
			};

			var guid = Guid.NewGuid();
			var identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban, IdentifierGroup = guid };
			identifier.SetValue("69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);
			identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local, IdentifierGroup = guid };
			identifier.SetValue("FR 65 69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);
			account2Repo.Update(account);
			var account2AuthEnt = new Account2Auth()
			{
				Master = account,
				Notes = "AccAuth Audit test"
			};

			// Separate revisions for account save, extender save, extender delete and account
			// delete depend on these pauses.
			System.Threading.Thread.Sleep(1000);
			account2auth.Update(account2AuthEnt);

			System.Threading.Thread.Sleep(1000);
			account2auth.Delete(account2AuthEnt);

			System.Threading.Thread.Sleep(1000);
			account2Repo.Delete(account);

			//Testing...
			int totalNumber;
			// The sorted revision ids give the lookups below; serials 1 to 3 are passed by the
			// caller.
			var revisions = AuditHelper<Account, long>.GetRevisionsListForEntity(account.Id, 0, 10, out totalNumber).OrderBy(x => x.RevisionId).ToList();
			var today = DateTimeHelper.UtcToday.ToString(UserCultureLocalizationHelper.ShortDateFormat);

			// Revision 1 is the account alone, before any extender existed.
			var result1 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[0].RevisionId, 1);
			Assert.AreEqual("A19", result1.AuditedEntity.Entity.Code);
			Assert.AreEqual("Account", result1.AuditedEntity.Entity.Description);
			// Extenders is keyed by extender type. At the first revision no Account2Auth entry may
			// exist.
			Assert.IsFalse(result1.AuditedEntity.Extenders.ContainsKey(typeof(Account2Auth)));
			Assert.AreEqual("1", result1.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result1.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), result1.RevisionInfo.RevisionType);

			// Revision 2 is the extender's save. Its notes must be readable through the
			// Account2Auth key after a cast.
			var result2 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[1].RevisionId, 2);
			Assert.AreEqual("A19", result2.AuditedEntity.Entity.Code);
			Assert.AreEqual("Account", result2.AuditedEntity.Entity.Description);
			Assert.AreEqual("AccAuth Audit test", (result2.AuditedEntity.Extenders[typeof(Account2Auth)] as Account2Auth).Notes);
			Assert.AreEqual("2", result2.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result2.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), result2.RevisionInfo.RevisionType);

			// Revision 3 is the one where the extender was deleted. The test expects the extender
			// entry to still be present with its original notes.
			var result3 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[2].RevisionId, 3);
			Assert.AreEqual("A19", result3.AuditedEntity.Entity.Code);
			Assert.AreEqual("Account", result3.AuditedEntity.Entity.Description);
			Assert.AreEqual("AccAuth Audit test", (result3.AuditedEntity.Extenders[typeof(Account2Auth)] as Account2Auth).Notes);
			Assert.AreEqual("3", result3.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result3.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), result3.RevisionInfo.RevisionType);

		}


		/// <summary>
		/// Checks that each revision view model rebuilds master and extender together as of that
		/// revision. Fields changed in one step must appear, and fields left alone must keep their
		/// earlier values.
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetRevisionViewModelTestWithOneExtender2()
		{
			//Save the Test Data for this scenario
			var account2Repo = IocContainer.Get<IRepository<Account, long>>();
			var account2auth = IocContainer.Get<IRepository<Account2Auth, long>>();
			// The account is saved only through the extender, as in the six-revision test above.
			var account = new Account()
			{
				Code = "A17",
				Description = "Account",
				Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR", EagerLoadingMode.None),
				AccOwner = IocContainer.Get<IRepository<Company, int>>().Queryable.FirstOrDefault(c => c.Code != ""),
				Branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.FirstOrDefault(b => b.Code != ""),
				Format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(f => f.Code != ""),
				Active = true
			};

			var guid = Guid.NewGuid();
			var identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban, IdentifierGroup = guid };
			identifier.SetValue("69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);
			identifier = new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local, IdentifierGroup = guid };
			identifier.SetValue("FR 65 69412 44611 TSKUN086T6V 75");
			account.Identifiers.Add(identifier);

			System.Threading.Thread.Sleep(1000);
			var account2AuthEnt = new Account2Auth()
			{
				Master = account,
				Notes = "AccAuth Audit test"
			};
			account2auth.Update(account2AuthEnt);
			System.Threading.Thread.Sleep(1000);
			account2AuthEnt.Master.Description = "Descr updated1";
			// The notes are replaced with "=" rather than appended, so each revision's expected
			// notes are an exact value.
			account2AuthEnt.Notes = "Notes updated1";
			account2auth.Update(account2AuthEnt);

			System.Threading.Thread.Sleep(1000);
			// Only the master changes. Revision 3 must show "Descr updated2" with notes still
			// "Notes updated1".
			account2AuthEnt.Master.Description = "Descr updated2";
			account2auth.Update(account2AuthEnt);

			System.Threading.Thread.Sleep(1000);
			// Only the extender changes. Revision 4 keeps "Descr updated2" and shows "Notes
			// updated2".
			account2AuthEnt.Notes = "Notes updated2";
			account2auth.Update(account2AuthEnt);
			System.Threading.Thread.Sleep(1000);

			account.Description = "Descr updated3";
			// A direct account save gives revision 5: the description changes and the extender
			// notes carry over.
			account2Repo.Update(account);
			System.Threading.Thread.Sleep(1000);


			// The extender is deleted before its master here. The revisions these deletes create
			// are not inspected below.
			account2auth.Delete(account2AuthEnt);

			account2Repo.Delete(account);

			//Testing...
			int totalNumber;
			// Only the first five revisions are checked. The list needs at least five items or the
			// indexing throws.
			var revisions = AuditHelper<Account, long>.GetRevisionsListForEntity(account.Id, 0, 10, out totalNumber).OrderBy(x => x.RevisionId).ToList();
			var today = DateTimeHelper.UtcToday.ToString(UserCultureLocalizationHelper.ShortDateFormat);

			var result1 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[0].RevisionId, 1);
			Assert.AreEqual("A17", result1.AuditedEntity.Entity.Code);
			Assert.AreEqual("Account", result1.AuditedEntity.Entity.Description);
			// Unlike the single-extender test, the first revision here already holds the extender,
			// because both were created by the same save.
			Assert.AreEqual("AccAuth Audit test", (result1.AuditedEntity.Extenders[typeof(Account2Auth)] as Account2Auth).Notes);
			Assert.AreEqual("1", result1.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result1.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Added.ToStringEnum(), result1.RevisionInfo.RevisionType);

			var result2 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[1].RevisionId, 2);
			Assert.AreEqual("A17", result2.AuditedEntity.Entity.Code);
			Assert.AreEqual("Descr updated1", result2.AuditedEntity.Entity.Description);
			Assert.AreEqual("Notes updated1", (result2.AuditedEntity.Extenders[typeof(Account2Auth)] as Account2Auth).Notes);
			Assert.AreEqual("2", result2.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result2.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), result2.RevisionInfo.RevisionType);

			var result3 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[2].RevisionId, 3);
			Assert.AreEqual("A17", result3.AuditedEntity.Entity.Code);
			Assert.AreEqual("Descr updated2", result3.AuditedEntity.Entity.Description);
			// Revision 3 changed only the master, so the extender notes must still read "Notes
			// updated1" from revision 2.
			Assert.AreEqual("Notes updated1", (result3.AuditedEntity.Extenders[typeof(Account2Auth)] as Account2Auth).Notes);
			Assert.AreEqual("3", result3.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result3.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), result3.RevisionInfo.RevisionType);

			var result4 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[3].RevisionId, 4);
			Assert.AreEqual("A17", result4.AuditedEntity.Entity.Code);
			Assert.AreEqual("Descr updated2", result4.AuditedEntity.Entity.Description);
			Assert.AreEqual("Notes updated2", (result4.AuditedEntity.Extenders[typeof(Account2Auth)] as Account2Auth).Notes);
			Assert.AreEqual("4", result4.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result4.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), result4.RevisionInfo.RevisionType);

			var result5 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[4].RevisionId, 5);
			Assert.AreEqual("A17", result5.AuditedEntity.Entity.Code);
			Assert.AreEqual("Descr updated3", result5.AuditedEntity.Entity.Description);
			Assert.AreEqual("Notes updated2", (result5.AuditedEntity.Extenders[typeof(Account2Auth)] as Account2Auth).Notes);
			Assert.AreEqual("5", result5.RevisionInfo.SerialNumber);
			Assert.AreEqual(today, result5.RevisionInfo.RevisionDateTime.Split(' ')[0]);
			Assert.AreEqual(RevisionType.Modified.ToStringEnum(), result5.RevisionInfo.RevisionType);
		}



		/// <summary>
		/// Checks that changes inside the account's Identifiers collection are rebuilt per
		/// revision: an edited value, a removal with promotion to main, and additions.
		/// </summary>
		[TestMethod]
		[TestCategory("Nightly")]
		public void GetRevisionViewModelTestWithPseudoComponentsCollectionProperty()
		{
			//Save the Test Data for this scenario
			var account2Repo = IocContainer.Get<IRepository<Account, long>>();
			var account = new Account()
			{
				Code = "A17",
				Description = "Account",
				Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR", EagerLoadingMode.None),
				AccOwner = IocContainer.Get<IRepository<Company, int>>().Queryable.FirstOrDefault(c => c.Code != ""),
				Branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.FirstOrDefault(b => b.Code != ""),
				Format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(f => f.Code != ""),
			};

			// The first identifier is flagged Main with value "test1" and the second is not, with
			// "test2". Each gets its own group Guid.
			account.Identifiers.Add(new BankAccountIdentifierC() { Main = true, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban, IdentifierGroup = Guid.NewGuid(), ValueNoCS = "test1" });
			account.Identifiers.Add(new BankAccountIdentifierC() { Main = false, IdentifierType = MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local, IdentifierGroup = Guid.NewGuid(), ValueNoCS = "test2" });
			account2Repo.Update(account);
			System.Threading.Thread.Sleep(1000);

			// The test expects GetMain to return the identifier flagged Main, so this edits
			// "test1".
			account.Identifiers.GetMain().ValueNoCS = "updatedTest1";
			account2Repo.Update(account);
			System.Threading.Thread.Sleep(1000);

			// Removes the main identifier, then promotes the one left, renames it and marks it
			// Main. Revision 3 must therefore hold exactly one identifier.
			account.Identifiers.Remove(account.Identifiers.GetMain());
			account.Identifiers.First().Main = true;
			account.Identifiers.First().ValueNoCS = "updatedTest2";
			account2Repo.Update(account);
			System.Threading.Thread.Sleep(1000);

			// The two new identifiers set only ValueNoCS, with other fields left at their
			// defaults.
			account.Identifiers.Add(new BankAccountIdentifierC() { ValueNoCS = "new1" });
			account.Identifiers.Add(new BankAccountIdentifierC() { ValueNoCS = "new2" });
			// The account is not deleted afterwards, so four revisions are expected and indexed
			// below.
			account2Repo.Update(account);

			//Testing...
			int totalNumber;
			var revisions = AuditHelper<Account, long>.GetRevisionsListForEntity(account.Id, 0, 10, out totalNumber).OrderBy(x => x.RevisionId).ToList();

			var result1 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[0].RevisionId, 1);
			// Revision 1 must show the original main value and both identifiers.
			Assert.AreEqual("test1", result1.AuditedEntity.Entity.Identifiers.GetMain().ValueNoCS);
			Assert.AreEqual(2, result1.AuditedEntity.Entity.Identifiers.Count);

			var result2 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[1].RevisionId, 2);
			// Revision 2 changed only a value, so the count stays 2 with the updated main value.
			Assert.AreEqual("updatedTest1", result2.AuditedEntity.Entity.Identifiers.GetMain().ValueNoCS);
			Assert.AreEqual(2, result2.AuditedEntity.Entity.Identifiers.Count);

			var result3 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[2].RevisionId, 3);
			// Single() throws unless exactly one identifier exists, so it checks the count along
			// with the value.
			Assert.AreEqual("updatedTest2", result3.AuditedEntity.Entity.Identifiers.Single().ValueNoCS);
			Assert.AreEqual(1, result3.AuditedEntity.Entity.Identifiers.Count);

			var result4 = AuditHelper<Account, long>.GetRevisionViewModel(account.Id, revisions[3].RevisionId, 4);
			// Revision 4 must contain the promoted identifier and the two additions, three in
			// total. The checks do not depend on their order.
			Assert.IsTrue(result4.AuditedEntity.Entity.Identifiers.Any(x => x.ValueNoCS == "new1"));
			Assert.IsTrue(result4.AuditedEntity.Entity.Identifiers.Any(x => x.ValueNoCS == "new2"));
			Assert.IsTrue(result4.AuditedEntity.Entity.Identifiers.Any(x => x.ValueNoCS == "updatedTest2"));
			Assert.AreEqual(3, result4.AuditedEntity.Entity.Identifiers.Count);
		}






		#endregion
	}
}
