/*
 * Tests for Excel import and export, for unique code and description generation on a repository,
 * and for a JSON export-then-import round trip whose result is compared with the source entity.
 * Each test first sets a super current user while functional right checks are suspended. The JSON
 * round trip runs inside a transaction that is rolled back, so the imported copy is not kept.
 * TestExportImportAction loads an entity with its extenders, exports it to JSON, optionally edits
 * the text, imports it under a chosen code, reloads the result by that code and hands both to
 * EntityCompareAssert. EntityCompareAssert compares the master properties by reflection, then each
 * non-null extender, then the UDFs, skipping identity, version, audit and owner properties.
 */
namespace Presentation.Test
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using Microsoft.VisualStudio.TestTools.UnitTesting;
	using MiroLin;
	using MiroLin.BL;
	using MiroLin.BL.Envers;
	using MiroLin.BL.Serialization;
	using MiroLin.Tech.BL.Envers;
	using MiroLin.Tech.BL.ExportImport.Excel;
	using MiroLin.Tech.BL.ExportImport.JSON;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Users;
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.AccAuthorization.BL;

	[TestClass]
	public class TestImportExport
	{
		[ClassInitialize]
		public static void MyClassInitialize(TestContext testContext)
		{
		}


		[TestInitialize]
		public void MyTestInitialize()
		{
			// The right check is suspended only for the duration of this using statement, which
			// covers the setting of the current user.
			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
				InitTests.SetSuperCurrentUser();
		}

		[TestMethod]
		public void ImportExcelSetup()
		{
			// Imports from the "Setup" source into "ImportResult"; the meaning of the two boolean
			// flags is defined by ExcelImportHelper.
			ExcelImportHelper.ImportDataFromExcel("Setup", "ImportResult", true, false);
		}

		[TestMethod]
		public void ExportExcelSetup()
		{
			// Right checks stay suspended around both the read of every Bank row and the export.
			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
				ExcelImportHelper.ExportDataToExcel(IocContainer.Get<IRepository<Bank, int>>().GetAll());
		}

		[TestMethod]
		public void TestNameGeneration()
		{
			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
			{
				InitTests.SetSuperCurrentUser();

				var repo = IocContainer.Get<IRepository<GlType, short>>();

				// The existing FACT description is the base for the unique description; First
				// throws if there is no FACT row, so the test needs that seed row.
				string glTypeDesc = repo.Queryable.First(x => x.Code == "FACT").Description;

				string newCode = repo.GetUniqueCodeValue("FACT");
				string newDesc = repo.GetUniqueStringValue(x => x.Description, glTypeDesc);

				// With only FACT present, the generator is expected to append 1 to both the code
				// and the description.
				Assert.AreEqual("FACT1", newCode);
				Assert.AreEqual(glTypeDesc + "1", newDesc);

				var glTypeToIns = new GlType { Code = newCode, Description = newDesc };
				// Storing FACT1 makes that value taken, so the next calls must yield FACT2; the
				// finally block deletes the row even when those assertions fail.
				repo.Update(glTypeToIns);
				try
				{
					newCode = repo.GetUniqueCodeValue("FACT");
					newDesc = repo.GetUniqueStringValue(x => x.Description, glTypeDesc);

					Assert.AreEqual("FACT2", newCode);
					Assert.AreEqual(glTypeDesc + "2", newDesc);
				}
				finally
				{
					repo.Delete(glTypeToIns);
				}
			}
		}

		[TestMethod]
		[TestCategory("Nightly")]
		public void TestImportExportJSON()
		{
			// Everything imported inside the try block is rolled back; after a normal finish the
			// session is also cleared.
			var trans = IocContainer.Get<ISessionHelper>().BeginTransaction();
			try
			{
				TestImportExportJSON_Account();
			}
			finally
			{
				trans.Rollback();
			}
			IocContainer.Get<ISessionHelper>().Clear();
		}

		protected static void TestImportExportJSON_Profile()
		{
			TestExportImportAction<UserProfile, long>("General", ImportActionEnum.New, json => json, acc => acc.Code);
			TestExportImportAction<UserProfile, long>("General", ImportActionEnum.Replace, json => json);
		}

		protected static void TestImportExportJSON_User()
		{
			TestExportImportAction<User, int>("TestA", ImportActionEnum.New, json => json, acc => acc.Code);
			TestExportImportAction<User, int>("sys_batcher", ImportActionEnum.Replace, json => json);
		}

		protected static void TestImportExportJSON_Account()
		{
			// The Account is imported as New after one identifier value in the JSON text is
			// swapped. Code, Identifiers and IdentifiersGroups are left out of the comparison
			// because the copy gets a new code.
			TestExportImportAction<Account, long>(
				"CMP1ACC1",
				ImportActionEnum.New,
				json => json.Replace("SKUN086T6V", "SKUN186T6V"),
				acc => acc.Code,
				acc => acc.Identifiers,
				acc => acc.IdentifiersGroups
			);
			// The Replace import targets ACC0 under its own code, so Code is compared, while the
			// identifier collections are still skipped.
			TestExportImportAction<Account, long>("ACC0", ImportActionEnum.Replace, json => json, acc => acc.Identifiers, acc => acc.IdentifiersGroups);
		}

		/// <summary>
		/// ignoredMasterProps names master properties that are excluded from the comparison, in
		/// addition to those that AddPropsToIgnore adds.
		/// </summary>
		protected static void TestExportImportAction<TEntity, TId>(string targetCode, ImportActionEnum importAction, Func<string, string> jsonStrModificator, params Expression<Func<TEntity, object>>[] ignoredMasterProps)
			where TEntity : Entity<TId>, IEntityWithCode
			where TId : IEquatable<TId>
		{
			if (jsonStrModificator == null)
				throw new ArgumentNullException("jsonStrModificator");

			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
			{
				var repo = IocContainer.Get<IRepository<TEntity, TId>>();

				// First throws if no entity has targetCode; cascaded loading makes extenders and
				// collections available for the comparison.
				var entityToExport = repo.GetWithExtenders(repo.Queryable.First(a => a.Code == targetCode).Id, EagerLoadingMode.CascadeDetails);

				var jsonStr = jsonStrModificator(JSONImportExportHelper.ExportEntitiesJSON(typeof(TEntity), new[] { entityToExport.Entity.Id }));

				// For New the code gets a GUID suffix, so "CMP1ACC1" gains 36 more characters and
				// the import makes a distinct row that can be found by code; for Replace the code
				// is unchanged.
				string newCode = entityToExport.Entity.Code + (importAction == ImportActionEnum.New ? Guid.NewGuid().ToString() : "");

				var JSONImportResult = new JsonImportDetailsModel(entityToExport, importAction, newCode);

				var importCtx = new ImportContext();
				JSONImportExportHelper.ImportEntitiesJSON(typeof(TEntity), jsonStr, JSONImportResult, importCtx);

				// Only the first item's result is checked, because a single id was exported.
				var itemImportInfo = JSONImportResult.Items.First();
				if (itemImportInfo.Value.ImportResult == JsonImportResult.Failed)
					Assert.Fail(string.Join("; ", itemImportInfo.Value.ImportErrorMessages));

				// FirstOrDefault yields the default id if no row has newCode, and the comparison
				// then decides the outcome.
				var matchingEntityId = repo.Queryable.Where(a => a.Code == newCode).Select(a => a.Id).FirstOrDefault();
				var importedEntity = repo.GetWithExtenders(matchingEntityId, EagerLoadingMode.CascadeDetails);

				EntityCompareAssert.AreEqual(entityToExport, importedEntity, ignoredMasterProps);
			}
		}

		protected static class EntityCompareAssert
		{
			/// <summary>
			/// Returns null when the entities are equal, otherwise a message for the first
			/// difference found. Only public instance properties that are readable, writable and
			/// have a virtual getter are compared, and each one is skipped when its
			/// PropertyPathInfo is in ignoredProps.
			/// </summary>
			private static string CheckAreEqual(object entity1, object entity2, params PropertyPathInfo[] ignoredProps)
			{
				if (entity1 == null && entity2 == null)
					return null;
				if (entity1 == null || entity2 == null)
					return "Entities are not equal, one is null.";
				if (entity1.GetType() != entity2.GetType())
					return "Entities are of different type.";

				var entity1Props = entity1.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
					.Where(prop => prop.CanRead && prop.CanWrite && prop.GetGetMethod().IsVirtual)
					.ToList();

				foreach (var prop1 in entity1Props)
				{
					if (ignoredProps.Contains(new PropertyPathInfo(prop1)))
					{
						continue;
					}

					var val1 = prop1.GetValue(entity1);
					var val2 = prop1.GetValue(entity2);
					if (val1 == null && val2 == null)
						continue;
					// The case where both values are null was handled above, so a null on just one
					// side gives differing types here; past this check both values are non-null.
					if (val1?.GetType() != val2?.GetType())
						return $"Entities props '{prop1.Name}' are of different type.";

					var val1type = val1.GetType();
					// Value types, strings, entities and Cmp are compared with Equals, so for
					// entities the result depends on their Equals.
					if (val1type.IsValueType || val1 is string || val1 is IEntity || val1 is Cmp)
					{
						if (!val1.Equals(val2))
							return $"Entities props '{prop1.Name}' are different.";
					}
					else if (val1 is System.Collections.IEnumerable val1Enum && val2 is System.Collections.IEnumerable val2Enum)
					{
						// Contents are compared as a multiset and order is ignored. Each non-null
						// element of the first collection must occur as often in the second as in
						// the first, and the totals must match. For example, {a,a,b} against
						// {a,b,b} fails at a, with 1 found against 2 expected.
						var val1enumer = val1Enum.GetEnumerator();
						var val2enumer = val2Enum.GetEnumerator();

						Type type = null;
						val1enumer.Reset();
						while (val1enumer.MoveNext())
						{
							if (val1enumer.Current != null)
							{
								type = type ?? val1enumer.Current.GetType();

								val2enumer.Reset();
								int found = 0;
								while (val2enumer.MoveNext())
									if (val1enumer.Current.Equals(val2enumer.Current))
										found++;
								if (found != val1Enum.Cast<object>().Count(x => val1enumer.Current.Equals(x)))
									return $"Entities props '{prop1.Name}' contain different elements.";
							}
						}
						if (val1Enum.Cast<object>().Count() != val2Enum.Cast<object>().Count())
							return $"Entities props '{prop1.Name}' contain different elements.";
					}
					else
						return $"Cannot compare entities of type {val1type.Name}.";
				}

				return null;
			}

			/// <summary>
			/// Returns a copy of alreadyIgnoredProps plus Id. Depending on the interfaces the
			/// entity implements, it also adds Ver, ModifiedBy, Master, CreationDateTime and
			/// ModificationDateTime, and it adds Owner when TryCreatePropertyPathInfo returns a
			/// path. A null entity returns alreadyIgnoredProps as it was passed.
			/// </summary>
			private static List<PropertyPathInfo> AddPropsToIgnore(IEntity entity, List<PropertyPathInfo> alreadyIgnoredProps = null)
			{
				//! nested function TryAdd
				void TryAdd(List<PropertyPathInfo> props, PropertyPathInfo prop)
				{
					// Null lists and null paths are ignored, and duplicates are not added twice.
					if (props == null || prop is null)
					{
						return;
					}

					if (!props.Contains(prop))
					{
						props.Add(prop);
					}
				}


				if (entity == null)
					return alreadyIgnoredProps;

				// Copying keeps the caller's list unchanged.
				var propsToIgnore = alreadyIgnoredProps?.ToList() ?? new List<PropertyPathInfo>();
				var entityType = entity.GetType();
				TryAdd(propsToIgnore, new PropertyPathInfo(entityType, nameof(entity.Id)));
				if (entity is IEntityVersioned)
					TryAdd(propsToIgnore, new PropertyPathInfo(entityType, nameof(IEntityVersioned.Ver)));
				if (entity is IModificationTimeStampsAndUser)
					TryAdd(propsToIgnore, new PropertyPathInfo(entityType, nameof(IModificationTimeStampsAndUser.ModifiedBy)));
				if (entity is IEntityExtender)
					TryAdd(propsToIgnore, new PropertyPathInfo(entityType, nameof(IEntityExtender.Master)));
				if (entity is IModificationTimeStamps)
				{
					TryAdd(propsToIgnore, new PropertyPathInfo(entityType, nameof(IModificationTimeStamps.CreationDateTime)));
					TryAdd(propsToIgnore, new PropertyPathInfo(entityType, nameof(IModificationTimeStamps.ModificationDateTime)));
				}
				TryAdd(propsToIgnore, PropertyPathInfo.TryCreatePropertyPathInfo(entityType, "Owner"));

				return propsToIgnore;
			}

			public static void AreEqual<T, TId>(EntityWithExtenders<T, TId> entity1, EntityWithExtenders<T, TId> entity2, params Expression<Func<T, object>>[] ignoredMasterProps)
				where T : Entity<TId>
				where TId : IEquatable<TId>
			{
				// The master's ignore list combines the caller's expressions with the identity and
				// audit properties.
				var masterPropsToIgnore = AddPropsToIgnore(entity1?.MasterEntity, ignoredMasterProps.Select(PropertyPathInfo.New).ToList()).ToArray();
				var errorDescription = CheckAreEqual(entity1?.MasterEntity, entity2?.MasterEntity, masterPropsToIgnore);
				if (errorDescription != null)
					throw new AssertFailedException(errorDescription);

				// Only the non-null extenders of entity1 are checked, and entity2 must hold the
				// same key; extenders present only in entity2 are not examined.
				foreach (var extType in entity1.Extenders.Keys.Where(k => entity1.Extenders[k] != null))
				{
					var extEntity1 = entity1.Extenders[extType];
					Assert.IsTrue(entity2.Extenders.ContainsKey(extType));
					var extEntity2 = entity2.Extenders[extType];
					var extPropsToIgnore = AddPropsToIgnore(extEntity1).ToArray();
					errorDescription = CheckAreEqual(extEntity1, extEntity2, extPropsToIgnore);
					if (errorDescription != null)
						throw new AssertFailedException(errorDescription);
				}

				// Each UDF of entity1 needs a counterpart in entity2 with the same code and an
				// equal value, where two nulls count as equal; extra UDFs in entity2 go
				// undetected.
				foreach (var udf in entity1.UDFs)
				{
					if (!entity2.UDFs.Any(u => u.Code == udf.Code
						&& ((u.Value == null && udf.Value == null) || (udf.Value != null && udf.Value.Equals(u.Value)))))
						throw new AssertFailedException("Entities UDFs are different.");
				}
			}
		}
	}
}
