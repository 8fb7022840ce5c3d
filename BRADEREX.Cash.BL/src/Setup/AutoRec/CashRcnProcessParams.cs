/*
 * Holds the cash reconciliation process parameters and uses them to pick cash accounts. Companies,
 * banks and bank branches are added next to the base's Accounts set. GetAccts builds one predicate
 * for each non-empty set, joins them with AND, and loads the matching Account2Cash rows with their
 * masters. FilterNotEmptyAccs then keeps only the ids a raw SQL query finds in the bank
 * transaction table with reconciled or not-reconciled state. The other classes handle JSON import
 * resolution, rights, the NHibernate mapping of the three link tables, a validator that needs at
 * least one filter set, and the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	[EntityCategory(typeof(ManagementCategoryCash), EntityUsage.AllPossible, false, 10)]
	[DisplayResource(typeof(SR))]
	[EntityDisplayText(typeof(CashRcnProcessParams), "{0}", new[] { "Description" })]
	[ClassId("B5EFAE14-A7FD-4146-98FB-DE4E18B1B6CD")]
	[DisplayEntityName("ReconciliationProcessParams", typeof(SR))]
	public class CashRcnProcessParams : RcnProcessParamsBase<CashRcnProcessParams, CashRcnProcess2Params, CashRcnProcess, CashRcnRule, CashRcnProcess2Rule, Account2Cash>
	{
		#region Коллекции параметризации ПДС правил наполнения таблиц

		private ISet<Company> _companies;
		/// <summary>
		/// Компании.
		/// </summary>
		public virtual ISet<Company> Companies
		{
			get
			{
				// Never returns null. A missing set, including one cleared by setting null,
				// becomes an empty HashSet on first read, and that set is kept in the field.
				return _companies ?? (_companies = new HashSet<Company>());
			}

			set
			{
				_companies = value;
			}
		}

		private ISet<Bank> _banks;

		/// <summary>
		/// Банки.
		/// </summary>
		public virtual ISet<Bank> Banks
		{
			get
			{
				// Same lazy creation as Companies, so callers can add to Banks without a null
				// check.
				return _banks ?? (_banks = new HashSet<Bank>());
			}
			set
			{
				_banks = value;
			}
		}

		private ISet<BankBranch> _bankbranches;

		/// <summary>
		/// Отделения банков.
		/// </summary>
		public virtual ISet<BankBranch> BankBranches
		{
			get
			{
				// Same lazy creation as Companies.
				return _bankbranches ?? (_bankbranches = new HashSet<BankBranch>());
			}
			set
			{
				_bankbranches = value;
			}
		}
		#endregion

		public override bool UseReconciliationDateFormula()
		{
			// Cash parameters always answer false here, overriding whatever the base decides.
			return false;
		}
		
		/// <summary>
		/// Возвращает список счетов с учетом параметров сверки.
		/// </summary>
		/// <returns></returns>
		public override IList<Account2Cash> GetAccts()
		{
			// Only the repository is obtained here; no query runs until ToList below.
			var allAccs = IocContainer.Get<IRepository<Account2Cash, long>>();

			// Null means no filter yet. Each block below either starts the predicate or ANDs onto
			// it, so every filled set narrows the result. Example: Companies {1} and Banks {5}
			// select only accounts owned by company 1 whose branch belongs to bank 5.
			Expression<Func<Account2Cash, bool>> finalExpression = null;
			
			// Chosen accounts are matched against x.Master.Id, so they identify the master
			// accounts of the Account2Cash rows.
			if (this.Accounts?.Count > 0)
			{
				// accIds stays a lazy sequence and is enumerated when the LINQ provider translates
				// Contains.
				var accIds = this.Accounts.Select(x => x.Id);
				finalExpression = (x => accIds.Contains(x.Master.Id));
			}

			if (Companies?.Count > 0)
			{
				var cmpIds = Companies.Select(x => x.Id);
				finalExpression = (finalExpression == null) ? (x => cmpIds.Contains(x.Master.AccOwner.Id)) : finalExpression.CombineANDIdExpression(x => cmpIds.Contains(x.Master.AccOwner.Id));
			}
				
			if (BankBranches?.Count > 0)
			{
				var branchIds = BankBranches.Select(x => x.Id);
				// Branch is reached by casting Master to the general-setup Account type, and the
				// same cast is used for the bank filter below.
				finalExpression = (finalExpression == null) ? (x => branchIds.Contains(((GeneralSetup.BL.Account)x.Master).Branch.Id)) : finalExpression.CombineANDIdExpression(x => branchIds.Contains(((GeneralSetup.BL.Account)x.Master).Branch.Id));
			}

			if (Banks?.Count > 0)
			{
				var bankIds = Banks.Select(x => x.Id);
				finalExpression = (finalExpression == null) ? (x => bankIds.Contains(((GeneralSetup.BL.Account)x.Master).Branch.Bank.Id)) : finalExpression.CombineANDIdExpression(x => bankIds.Contains(((GeneralSetup.BL.Account)x.Master).Branch.Bank.Id));
			}

			if (finalExpression == null)
			{
				// With no set filled the predicate is always false, so no accounts are returned
				// rather than all of them.
				finalExpression = (_ => false);
			}

			// Masters are loaded eagerly so later reads of acc.Master need no separate load for
			// each account.
			var accList = EagerFetch.Fetch(allAccs.Queryable.Where(finalExpression), acc => acc.Master).ToList();

			// An empty list skips FilterNotEmptyAccs, which would otherwise build an empty IN ()
			// list in its SQL.
			if (accList.Count > 0)
				return FilterNotEmptyAccs(accList);
			else
				return accList;
		}

		/// <summary>
		/// Отфильтровывает счета,в которых есть операции и возвращает список таких счетов.
		/// </summary>
		/// <param name="notFilteredAccs">Не фильтрованные счета.</param>
		/// <returns></returns>
		public virtual IList<Account2Cash> FilterNotEmptyAccs(IList<Account2Cash> notFilteredAccs)
		{
			var filteredIds = new List<long>();

			// Ids are joined into text and placed directly in the SQL, e.g. accounts 3 and 7 give
			// "IN (3,7)".
			var notFilteredAccIds = string.Join(",", notFilteredAccs.Select(a => a.Id));

			// Both states are turned into their enum string values and written unquoted into the
			// RECSTATE comparisons.
			var validateStrUnRec = ReconciledEntityState.NotReconciled.ToStringEnumVal();
			var validateStrRec = ReconciledEntityState.Reconciled.ToStringEnumVal();
			// Table and key names come from mapping metadata, so the SQL follows the mapped names
			// and does not hard-code them.
			var transTableName = EntityMetaDataManager.EntityMetaData(typeof (BankTransaction)).TableName;

			var accMapMetaData = EntityMetaDataManager.EntityMetaData(typeof (Account2Cash));

			// Returns input account keys that also appear in the transaction table, in the column
			// named like the account key, on rows whose RECSTATE is either state.
			var sql = "SELECT "+ accMapMetaData.PKName +" FROM "+ accMapMetaData.TableName +
						"\r\nWHERE "+ accMapMetaData.PKName + @" IN (SELECT "+ accMapMetaData.PKName + " FROM "+ transTableName + 
						" WHERE RECSTATE = "+ validateStrUnRec + " OR RECSTATE = "+validateStrRec+")" +
						"\r\nAND "+ accMapMetaData.PKName + " IN (" + notFilteredAccIds + ")";

			using (var reader = IocContainer.Get<ISessionHelper>().CreateCommand(sql).ExecuteReader())
			{
				while (reader.Read())
				{
					// Column 0 is read as Int64 to match the long ids of Account2Cash.
					var accountId = reader.GetInt64(0);
					filteredIds.Add(accountId);
				}
			}

			// Keeps the already loaded entities, with their masters, in input order instead of
			// loading them again.
			return notFilteredAccs.Where(acc => filteredIds.Contains(acc.Id)).ToList();
		}
	}

	public class CashRcnProcessParamsJSONImportExportProcessor : JSONImportExportProcessor<CashRcnProcessParams, long>
	{
		protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<CashRcnProcessParams, long> entityWithExtenders,
			JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel,
			ImportContext importContext)
		{
			if (importContext == null) throw new ArgumentNullException(nameof(importContext));

            // A null entityWithExtenders or a master of another type both end in
            // ArgumentException.
            CashRcnProcessParams processParams = entityWithExtenders?.MasterEntity as CashRcnProcessParams;
			if (processParams == null) throw new ArgumentException("entityWithExtenders has wrong MasterEntity", nameof (entityWithExtenders));

			// Accounts are matched through their master code (a.Master.Code, a.MasterCode); the
			// other three sets are matched by Code.
			importContext.ResolveCollection(
				processParams,
				pp => pp.Accounts,
				a => a.Master.Code,
				a => a.MasterCode);
			importContext.ResolveCollection(
				processParams,
				pp => pp.BankBranches,
				a => a.Code);
			importContext.ResolveCollection(
				processParams,
				pp => pp.Banks,
				a => a.Code);
			importContext.ResolveCollection(
				processParams,
				pp => pp.Companies,
				a => a.Code);
			processParams.Processes.ForEach(pp =>
			{
				// Id is reset to 0 so the link is saved as a new row, Owner points it at the
				// imported parameters, and Process is swapped for the entity resolved by code.
				pp.Id = 0;
				pp.Owner = processParams;
				pp.Process = importContext.ResolveEntity(pp.Process, p => p.Code);
			});
		}
	}

	public class CashRcnProcessParamsJSONExportImportConfiguration : JSONExportImportConfiguration<CashRcnProcessParams>
	{
		public override void Init()
		{
			SetExportAvailability(JSONExportImportAvailability.Available);
			SetImportAvailability(JSONExportImportAvailability.Available);
		}
	}

	[ClassId("BD963385-C99A-4C05-B0EF-B1E9224D59D9")]
	public class CashRcnProcessParamsRights : RunRcnRights<CashRcnProcessParams>
	{
		public override string NodeName => SR.ReconciliationProcessParams;

        public override Type ParentNode => typeof(RightsCategoryManagment);
	}

	public class CashRcnProcessParamsRightDef : RepositoryFunctionalRightDef<CashRcnProcessParams, long, IRepositoryExtended<CashRcnProcessParams, long>, CashRcnProcessParamsRights>
	{
	}

	public class CashRcnProcessParamsNhibMap : RcnProcessParamsBaseNhibMap<CashRcnProcessParams, CashRcnProcess2Params, CashRcnProcess, CashRcnRule, CashRcnProcess2Rule, Account2Cash>
	{
		/// <summary>
		/// The base maps the main table and the accounts link table; the constructor adds one
		/// many-to-many link table for each of the other three sets.
		/// </summary>
		public CashRcnProcessParamsNhibMap() : base("CPRCSPM", "CPRCSPM_2_ACC")
		{
			MappingConvention.TableName(this, x => x.Companies, "CPRCSPM_2_CMP");
			Set(x => x.Companies, colmap =>
				{
					// Inverse(false) makes this side own the link rows, so NHibernate writes the
					// link table when the set changes.
					colmap.Inverse(false);
				}, map =>
				{
					map.ManyToMany();
				});

			MappingConvention.TableName(this, x => x.BankBranches, "CPRCSPM_2_BNKBR");
			Set(x => x.BankBranches, colmap =>
				{
					colmap.Inverse(false);
				}, map =>
				{
					map.ManyToMany();
				});

			MappingConvention.TableName(this, x => x.Banks, "CPRCSPM_2_BNK");
			Set(x => x.Banks, colmap =>
				{
					colmap.Inverse(false);
				}, map =>
				{
					map.ManyToMany();
				});
		}
	}

	public class CashRcnProcessParamsValidator : RcnProcessParamsBaseValidator<CashRcnProcessParams, CashRcnProcess2Params, Account2Cash>
	{
		public CashRcnProcessParamsValidator()
		{
			ValidateInstance.By((CashRcnProcessParams res, IConstraintValidatorContext validationContext) =>
			{
				bool result = true;
				// Fails only when all four sets are null or empty; any one non-empty set passes.
				if ((res.Companies == null || res.Companies.Count == 0) && (res.Banks == null || res.Banks.Count == 0) && (res.BankBranches == null || res.BankBranches.Count == 0) && (res.Accounts == null || res.Accounts.Count == 0))
				{
					result = false;
					// The same message is attached to all four properties so each selection field
					// is marked invalid.
					validationContext.AddInvalid<CashRcnProcessParams, ISet<Account2Cash>>(SR.ValidationErrAccNotFilled, pp => pp.Accounts);
					validationContext.AddInvalid<CashRcnProcessParams, ISet<BankBranch>>(SR.ValidationErrAccNotFilled, pp => pp.BankBranches);
					validationContext.AddInvalid<CashRcnProcessParams, ISet<Company>>(SR.ValidationErrAccNotFilled, pp => pp.Companies);
					validationContext.AddInvalid<CashRcnProcessParams, ISet<Bank>>(SR.ValidationErrAccNotFilled, pp => pp.Banks);
				}
				return result;
			});
		}
	}

	public class CashRcnProcessParamsRepository : RcnProcessParamsBaseRepository<CashRcnProcessParams, CashRcnProcess, CashRcnProcess2Params, CashRcnRule, CashRcnProcess2Rule, Account2Cash>
	{
	}
}
