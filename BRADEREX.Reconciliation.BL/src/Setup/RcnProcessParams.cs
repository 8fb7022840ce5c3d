/*
 * Defines reconciliation process parameters that choose which accounts a run covers, along with
 * their rights, NHibernate mapping, validator and JSON import/export wiring. Accounts, companies,
 * banks and bank branches act as filters. GetAccts turns the filled filters into one LINQ
 * predicate over Account2Rec and loads the matches. FilterNotEmptyAccs then keeps only the
 * accounts that have statements in reconcilable states up to the reconciliation date. The mapping
 * stores the three extra filter sets in their own many-to-many tables, and the JSON processor
 * re-links imported filters and processes by code.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.RecEngine;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.BL.Setup;

/// <summary>
/// Accounts and Processes come from the generic base class; this class adds the company, bank and
/// branch filters and the account-selection logic.
/// </summary>
[EntityDisplayText(typeof(RcnProcessParams), "{0}", new[] { "Description" })]
[DisplayResource(typeof(SR))]
[DisplayEntityName("ReconciliationProcessParams", typeof(SR))]
[ClassId("A5ACF14E-19ED-4DB2-AC21-AA8D3239753F")]
[EntityCategory(typeof(ManagementCategoryRec), MiroLin.BL.EntityUsage.EntityUsage.AllPossible, false, 10)]
public class RcnProcessParams : RcnProcessParamsBase<RcnProcessParams, RcnProcess2Params, RcnProcess, RcnRule, RcnProcess2Rule, Account2Rec>
{
  // Left null until the first read; the getter then creates an empty HashSet, so the property
  // never yields null, even after being set to null. Banks and BankBranches follow the same rule.
  private ISet<Company> _companies;
  public virtual ISet<Company> Companies
  {
    get
    {
      return _companies ?? (_companies = new HashSet<Company>());
    }
    set { _companies = value; }
  }

  private ISet<Bank> _banks;
  public virtual ISet<Bank> Banks
  {
    get
    {
      return _banks ?? (_banks = new HashSet<Bank>());
    }
    set { _banks = value; }
  }

  private ISet<BankBranch> _bankbranches;
  public virtual ISet<BankBranch> BankBranches
  {
    get
    {
      return _bankbranches ?? (_bankbranches = new HashSet<BankBranch>());
    }
    set { _bankbranches = value; }
  }

  // Returns true unconditionally for this parameter type; FilterNotEmptyAccs reads
  // ReconciliationDateFormula for its date cut-off.
  public override bool UseReconciliationDateFormula()
  {
    return true;
  }

  public override IList<Account2Rec> GetAccts()
  {
    IRepository<Account2Rec, long> rep = IocContainer.Get<IRepository<Account2Rec, long>>();
    // Starts null so that the first non-empty filter becomes the predicate as it is, and each
    // later one is merged into it through CombineANDIdExpression; empty filters add nothing. For
    // example, Companies {3} and Banks {7} give a predicate on owner id 3, merged with one on bank
    // id 7 reached through the master account's branch.
    Expression<Func<Account2Rec, bool>> query = null;
    if (Accounts?.Count > 0)
    {
      IEnumerable<long> accIds = Accounts.Select(x => x.Id);
      // Account filters compare against the master account id, not the Account2Rec id; every
      // filter navigates through Master.
      query = x => accIds.Contains(x.Master.Id);
    }
    if (Companies?.Count > 0)
    {
      IEnumerable<int> cmpIds = Companies.Select(x => x.Id);
      query = query == null ? x => cmpIds.Contains(x.Master.AccOwner.Id) : query.CombineANDIdExpression(x => cmpIds.Contains(x.Master.AccOwner.Id));
    }
    if (BankBranches?.Count > 0)
    {
      IEnumerable<int> branchIds = BankBranches.Select(x => x.Id);
      query = query == null ? x => branchIds.Contains(x.Master.Branch.Id) : query.CombineANDIdExpression(x => branchIds.Contains(x.Master.Branch.Id));
    }
    if (Banks?.Count > 0)
    {
      IEnumerable<int> bankIds = Banks.Select(x => x.Id);
      query = query == null ? x => bankIds.Contains(x.Master.Branch.Bank.Id) : query.CombineANDIdExpression(x => bankIds.Contains(x.Master.Branch.Bank.Id));
    }
    //1. Неправильный набор параметров
    if (query == null)
      query = _ => false;
    // With no filter filled, the predicate is always false and the result is empty. Fetch loads
    // Master in the same query, so callers receive accounts with it already populated.
    List<Account2Rec> notFilledAccs = rep.Queryable.Where(query).Fetch(acc => acc.Master).ToList();
    // Returning here also ensures that GetAccts never calls FilterNotEmptyAccs with an empty id
    // list.
    if (notFilledAccs.Count <= 0)
    {
      return notFilledAccs;
    }

    return FilterNotEmptyAccs(notFilledAccs);
  }

  // Runs one raw SQL query to find which of the given accounts have qualifying statements, then
  // returns those accounts in their original order.
  public virtual IList<Account2Rec> FilterNotEmptyAccs(IList<Account2Rec> notFilteredAccs)
  {
    var filteredIds = new List<long>();
    // The comma-separated ids are inlined into the IN clause; ids 10 and 11 give "10,11".
    var accIds = string.Join(",", notFilteredAccs.Select(a => a.Id));

    //Поиск правил в фильтруемых счетах
    IEnumerable<RcnProcess> prcs = Processes.Select(p => p.Process);
    var rules = new List<RcnRule>();
    // Only cancellation rules of the linked processes are collected; their types decide which
    // statement sources the SQL checks.
    foreach (RcnProcess process in prcs)
    {
      rules.AddRange(process.Rules.Where(x => x.Rule.RuleType == RuleType.Ent1Cancellation ||
                                                x.Rule.RuleType == RuleType.Ent2Cancellation)
                                      .Select(r => r.Rule));
    }

    // A statement qualifies if its RECSTATE equals any one of these three converted enum values.
    string stateRecBank = ReconciledEntityState.NotReconciled.ToStringEnumVal();
    string stateRecManualBank = ReconciledEntityState.PreReconciled.ToStringEnumVal();
    string stateNonBank = ReconciledEntityState.PreCanceled.ToStringEnumVal();

    var tableNameBankStm = EntityMetaDataManager.EntityMetaData(typeof(BnkStatement)).TableName;
    var tableNameGlStm = EntityMetaDataManager.EntityMetaData(typeof(GlStatement)).TableName;
    var accMetaData = EntityMetaDataManager.EntityMetaData(typeof(Account2Rec));
    var accGlMetaData = EntityMetaDataManager.EntityMetaData(typeof(GlAccount2Rec));

    // Resolves the formula to a fixed date, which is inlined as the TRNDATE upper bound in both
    // subqueries.
    string recDate = SlidingDateCalculator.FixSlidingDate(ReconciliationDateFormula);

    // 3. В САЛДОВОМ ДВИЖКЕ ПРОВЕРИТЬ счета принадлежащие выбранным ф-ом, на наличие выписок,подходящих для пользовательских правил
    string externStatemParam = $"SELECT {accMetaData.PKName} FROM {accMetaData.TableName}\r\nWHERE {accMetaData.PKName} IN ({accIds})" +
                             // Выписки, принадлежащие выбранным счетам в Банковской выписке
                             (rules.All(r => r.RuleType != RuleType.Ent2Cancellation) ?
                             $"AND {accMetaData.PKName} IN " +
                             $"(SELECT {accMetaData.PKName} FROM {tableNameBankStm} " +
                             $"WHERE (RECSTATE = {stateRecBank} OR RECSTATE = {stateRecManualBank} OR RECSTATE = {stateNonBank})" +
                             $" AND TRNDATE <= {recDate})" :
                             string.Empty) +

                             // Выписки, принадлежащие выбранным счетам в Главной книге
                             (rules.All(r => r.RuleType != RuleType.Ent1Cancellation) ?
                             $"AND {accMetaData.PKName} IN " +
                             $"(SELECT {accGlMetaData.TableName}.{accMetaData.PKName} FROM {accGlMetaData.TableName} " +
                             $"INNER JOIN {accMetaData.TableName} ON {accGlMetaData.TableName}.{accMetaData.PKName}" +
                             $" = {accMetaData.TableName}.{accMetaData.PKName} INNER JOIN {tableNameGlStm} ON {tableNameGlStm}.{accGlMetaData.PKName} " +
                             $"= {accGlMetaData.TableName}.{accGlMetaData.PKName} WHERE (RECSTATE = {stateRecBank} OR RECSTATE = {stateRecManualBank} OR RECSTATE = {stateNonBank})" +
                             $" AND TRNDATE <= {recDate})" :
                             string.Empty);

    // The bank statement subquery is added unless some rule is Ent2Cancellation, and the general
    // ledger subquery unless some rule is Ent1Cancellation. With only Ent1Cancellation rules, just
    // the bank subquery applies. With no cancellation rules, both apply, so an account needs
    // statements in both sources. With both types present, neither applies and every passed id
    // comes back.
    using (IDataReader reader = IocContainer.Get<ISessionHelper>().CreateCommand(externStatemParam).ExecuteReader())
    {
      while (reader.Read())
      {
        var id = reader.GetInt64(0);
        filteredIds.Add(id);
      }
    }
    // Keeps only the Account2Rec objects whose id was returned by the query.
    return notFilteredAccs.Where(acc => filteredIds.Contains(acc.Id)).ToList();
  }
}

[ClassId("F1B0B72E-6A28-4CFE-A8CB-B939844EE8B6")]
public class RcnProcessParamsRights : RunRcnRights<RcnProcessParams>
{
  public override string NodeName
  {
    get { return SR.ReconciliationProcessParams; }
  }

  public override Type ParentNode
  {
    get { return typeof(RightsCategoryManagment); }
  }
}

public class RcnProcessParamsRightDef : RepositoryFunctionalRightDef<RcnProcessParams, long, IRepositoryExtended<RcnProcessParams, long>, RcnProcessParamsRights>
{
}

public class RcnProcessParamsNhibMap : RcnProcessParamsBaseNhibMap<RcnProcessParams, RcnProcess2Params, RcnProcess, RcnRule, RcnProcess2Rule, Account2Rec>
{
  /// <summary>
  /// The two strings go to the base map; the constructor then adds three many-to-many sets, each
  /// with its own link table. Inverse(false) makes this side own the link rows, so changes to the
  /// company, bank or branch sets are saved through this entity.
  /// </summary>
  public RcnProcessParamsNhibMap()
    : base("RPRCSPM", "RPRCSPM_2_ACC")
  {
    this.TableName(x => x.Companies, "PRCSPM_2_CMP");
    Set(x => x.Companies,
      colmap => { colmap.Inverse(false); },
      map => { map.ManyToMany(); });

    this.TableName(x => x.BankBranches, "PRCSPM_2_BNKBR");
    Set(x => x.BankBranches,
      colmap => { colmap.Inverse(false); },
      map => { map.ManyToMany(); });

    this.TableName(x => x.Banks, "PRCSPM_2_BNK");
    Set(x => x.Banks,
      colmap => { colmap.Inverse(false); },
      map => { map.ManyToMany(); });
  }
}

public class RcnProcessParamsValidator : RcnProcessParamsBaseValidator<RcnProcessParams, RcnProcess2Params, Account2Rec>
{
  /// <summary>
  /// Null and empty count alike as unset, so the check fails only when all four filters are unset;
  /// filling any single one of them passes.
  /// </summary>
  public RcnProcessParamsValidator()
  {
    // Должен быть указан хотя бы один из следующих фильтров: контрагент, банк, филиал банка или счет
    ValidateInstance.By((res, validationContext) =>
    {
      bool success = true;
      if ((res.Companies == null || res.Companies.Count == 0) &&
          (res.Banks == null || res.Banks.Count == 0) &&
          (res.BankBranches == null || res.BankBranches.Count == 0) &&
          (res.Accounts == null || res.Accounts.Count == 0))
      {
        success = false;
        validationContext.AddInvalid(SR.ValidationErrAccNotFilled);
      }
      return success;
    });
  }
}
public class RcnProcessParamsJSONImportExportProcessor : JSONImportExportProcessor<RcnProcessParams, long>
{
  /// <summary>
  /// Runs after deserialization to replace imported references with existing entities. The context
  /// is checked first, then the master entity's presence and type. Accounts are matched through
  /// their master's code, with MasterCode as the second key selector, and the other filters are
  /// matched by their own code.
  /// </summary>
  protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<RcnProcessParams, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, MiroLin.BL.Serialization.JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
  {
    if (importContext == null)
      throw new ArgumentNullException(nameof(importContext));
    var rcnProcessParams = entityWithExtenders?.MasterEntity as RcnProcessParams;
    if (rcnProcessParams == null)
      throw new ArgumentException($"{nameof(entityWithExtenders)}.{nameof(entityWithExtenders.MasterEntity)} is null or has wrong type", nameof(entityWithExtenders));

    importContext.ResolveCollection(rcnProcessParams, e => e.Accounts, e => e.Master.Code, e => e.MasterCode);
    importContext.ResolveCollection(rcnProcessParams, e => e.Companies, e => e.Code);
    importContext.ResolveCollection(rcnProcessParams, e => e.Banks, e => e.Code);
    importContext.ResolveCollection(rcnProcessParams, e => e.BankBranches, e => e.Code);

    rcnProcessParams.Processes.ForEach(
                                       pp =>
                                       {
                                         // Clears the exported id and points Owner at this
                                         // imported instance, so that each link belongs to it; the
                                         // process is then looked up by its code.
                                         pp.Id = 0;
                                         pp.Owner = rcnProcessParams;
                                         pp.Process = importContext.ResolveEntity<RcnProcess>(pp.Process, p => p.Code, true);
                                       }
                                      );
  }
}
public class RcnProcessParamsJSONExportImportConfiguration : JSONExportImportConfiguration<RcnProcessParams>
{
  public override void Init()
  {
    base.SetExportAvailability(JSONExportImportAvailability.Available);
    base.SetImportAvailability(JSONExportImportAvailability.Available);
  }
}
// Инфраструктура ================================================

public class RcnProcessParamsRepository : RcnProcessParamsBaseRepository<RcnProcessParams, RcnProcess, RcnProcess2Params, RcnRule, RcnProcess2Rule, Account2Rec>
{
}
