using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
  /// <summary>
  /// Движок для сверки операций по счету
  /// </summary>
  public partial class CashRcnEngine : RcnEngineBase<BankTransaction, long, CashFlow, long, CashRcnProcess, CashRcnProcess2Rule, 
    CashRcnProcessParams, CashRcnProcess2Params, CashRcnRule, CashRcnPrm, RcnBnkFlowResult, 
    RcnBnkFlow2Bnk, RcnBnkFlow2Flow, CashRcnEngineStat, Account2Cash, CashRcnRuleElement>
  {
    /// <summary>
    /// Модифицировать SQL вставки операций в таблицу результатов в зависимости от типа правила.
    /// </summary>
    /// <param name="sql">SQL (чтобы не вносились искажения в потери, которые в сочетании с EXCLUDE вызывают ошибки).</param>
    /// <param name="prms">Параметры правила.</param>
    /// <param name="ruleType">Тип правила.</param>
    /// <returns>Скорректированный SQL.</returns>
    protected override string TuneInsertMainResultSql(string sql, Dictionary<string, string> prms, RuleType ruleType)
    {
      if (sql == null) throw new ArgumentNullException(nameof(sql));
      if (prms == null) throw new ArgumentNullException(nameof(prms));
      // The field list here and the select lists in the switch must stay in the same order and
      // count. The default branch leaves {SelectFieldsList} in place.
      sql = sql.Replace("{InsertFieldsList}", ", CSH2ACC_ID, DISCREPANCY, ISDISCREPANCYDEBIT, SUM1, SUM2");
      // The recon date is substituted only when set. When it is empty, the {ReconciliationDate}
      // placeholder stays in the SQL.
      if (!string.IsNullOrEmpty(prms["ReconDate"]))
        sql = sql.Replace("{ReconciliationDate}", SlidingDateCalculator.FixSlidingDate(prms["ReconDate"]));
      // Single quotes are doubled because the value is inlined into the SQL as a string literal.
      var acc = prms["Acc"]?.Replace("'", "''");
      switch (ruleType)
      {
        case RuleType.Reconciliation:
          // The discrepancy is stored as an absolute value, with its sign kept in the debit flag.
          // For example, Discr = -5 stores 5 and flag 1. When RESTP is 0, the second sum has the
          // discrepancy added to the cash amount, for example 100 + (-5) = 95. For any other RESTP
          // the cash amount is used as is.
          return sql.Replace("{SelectFieldsList}", ", '" + acc + "', ABS(Discr), CASE WHEN Discr < 0 THEN 1 ELSE 0 END, CrBnkAmnt, CASE WHEN RESTP = 0 THEN (CrCshAmnt + Discr) ELSE CrCshAmnt END");
        default:
          return sql;
      }
    }

    /// <summary>
    /// The account's Results and Unreconciled rows join the rows the base adds, before
    /// GetStatisticsWithResultString sets their results.
    /// </summary>
    protected override OperationRegistry UpdateOperationResults(OperationRegistry operation, string accId, IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> dict)
    {
      var accountCode = GetAccountCode(accId);
      operation.OperationStatistics.Add(new OperationStatistics { EntityCode = accountCode, OperationCode = OperationStatistics.OperationCodeEnum.Results.ToStringEnum() });
      operation.OperationStatistics.Add(new OperationStatistics { EntityCode = accountCode, OperationCode = OperationStatistics.OperationCodeEnum.Unreconciled.ToStringEnum() });
      return base.UpdateOperationResults(operation, accId, dict);
    }

    /// <summary>
    /// Получить список статистических данных с корректировкой статистических строк по суммам.
    /// </summary>
    /// <param name="operation">Операция.</param>
    /// <param name="dict">Словарь для возможной корректировки сумм - необходима только для переноса для одиночных транзакций.</param>
    /// <returns>Статистика (совместно с результатами).</returns>
    protected override ISet<OperationStatistics> GetStatisticsWithResultString(OperationRegistry operation, IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> dict)
    {
      if (operation == null) throw new ArgumentNullException(nameof(operation));
      var rep = IocContainer.Get<IRepository<CashRcnEngineStat, long>>();
      long groups = 0, records1 = 0, records2 = 0, prGroups = 0, prent1New = 0, prent2New = 0;
      var operationId = operation.Id;
      var res = operation.OperationStatistics;
      // Without this check, First() on an empty grouping would throw. A run with no stat rows
      // therefore reports zeros.
      if (rep.Queryable.Any(x => x.Run.Id == operationId))
      {
        var groupSums = rep.Queryable.
          Where(x => x.Run.Id == operationId).
          GroupBy(x => x.Run.Id).
          Select(x => new { RecResults = x.Sum(el => el.RecResults), RecEnt1 = x.Sum(el => el.RecEnt1), RecEnt2 = x.Sum(el => el.RecEnt2),
            PreResults = x.Sum(el => el.PreResults), PreEnt1New = x.Sum(el => el.PreEnt1New), PreEnt2New = x.Sum(el => el.PreEnt2New)}).
          First();
        groups = groupSums.RecResults;
        records1 = groupSums.RecEnt1;
        records2 = groupSums.RecEnt2;
        prGroups = groupSums.PreResults;
        prent1New = groupSums.PreEnt1New;
        prent2New = groupSums.PreEnt2New;
      }
      var recResultText = "Results: " + groups.ToStringInvariant() + ";" + Environment.NewLine +
                 "Bank Transactions: " + records1.ToStringInvariant() + ";" + Environment.NewLine +
                 "Cash Flows: " + records2.ToStringInvariant() + ";";
      var preRecResultText = "Results: " + prGroups.ToStringInvariant() + ";" + Environment.NewLine +
                 "Bank Transactions: " + prent1New.ToStringInvariant() + ";" + Environment.NewLine +
                 "Cash Flows: " + prent2New.ToStringInvariant() + ";";
      // Both the Results and Unreconciled statistics rows must already exist. First() throws if
      // either is missing.
      res.First(x => x.OperationCode == OperationStatistics.OperationCodeEnum.Results.ToStringEnum()).Result = recResultText;
      res.First(x => x.OperationCode == OperationStatistics.OperationCodeEnum.Unreconciled.ToStringEnum()).Result = preRecResultText;
      // Миграция результата в ссылку для одиночных транзакций.
      if (dict != null)
      {
        // The totals are copied into the link dictionary only when the caller passes one, under
        // the codes whose links GetFilterLink makes (reconciled and pre-reconciled results).
        AddOrUpdateOperationResult(dict, OperationStatistics.OperationCodeEnum.REC, operation.Job.Id, groups);
        AddOrUpdateOperationResult(dict, OperationStatistics.OperationCodeEnum.PREREC, operation.Job.Id, prGroups);
      }
      return res;
    }

    /// <summary>
    /// Нужна ли доработка: добавление начальных данных статистики после вставки её поля, задаваемые движком.
    /// </summary>
    /// <param name="stat">Начальная статистика с заполненными данными, задаваемыми движком.</param>
    /// <param name="prms">Параметры правила.</param>
    protected override void FineTuneInitialStatistics(CashRcnEngineStat stat, IDictionary<string, string> prms)
    {
      if (stat == null) throw new ArgumentNullException(nameof(stat));
      if (prms == null) throw new ArgumentNullException(nameof(prms));
      // prms["Acc"] must be a numeric ID. A non-number makes long.Parse throw. A proxy is
      // assigned, so the account is not loaded here.
      stat.Account = IocContainer.Get<IRepository<Account2Cash, long>>().GetProxy(long.Parse(prms["Acc"]));
    }

    /// <summary>
    /// Получить SQL обновления статистических строк предварительными записями.
    /// </summary>
    /// <param name="tableName">Имя таблицы статистики.</param>
    /// <param name="resTableName">Имя таблицы предварительных результатов.</param>
    /// <param name="currRunID">ID текущего прогона.</param>
    /// <returns>Обновленный SQL.</returns>
    protected override string GetStatSql(string tableName, string resTableName, long currRunID)
    {
      return string.Format(Cult.Inv(), @"/*-NO_IN_REPLACE-*/
UPDATE {0}
SET RECRESULTS += (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2}),
    RECENT1 += (SELECT COUNT(*) FROM {1}, {1}_e1 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2} AND {1}.ID = {1}_e1.ID),
    RECENT2 += (SELECT COUNT(*) FROM {1}, {1}_e2 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2} AND {1}.ID = {1}_e2.ID),
    PRERESULTS += (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3}),
    PREENT1NEW += (SELECT COUNT(*) FROM {1}, {1}_e1 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3} AND {1}.ID = {1}_e1.ID AND {1}_e1.CURSTATE = 1 AND {1}_e1.NEWSTATE IN (1,2)),
    PREENT2NEW += (SELECT COUNT(*) FROM {1}, {1}_e2 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3} AND {1}.ID = {1}_e2.ID AND {1}_e2.CURSTATE = 1 AND {1}_e2.NEWSTATE IN (1,2))
WHERE RUNID = {4} AND RUL_ID IN (SELECT RUL_ID FROM {1})",
    tableName, resTableName, ((byte) RcnType.Reconciliation).ToStringInvariant(), 
    ((byte) RcnType.ReconProposition).ToStringInvariant(), currRunID.ToStringInvariant());
    }

    /// <summary>
    /// Получить результаты статистики одерации для журнала.
    /// </summary>
    /// <param name="ruleType">Тип правила.</param>
    /// <param name="statRepo">Репозиторий статистики.</param>
    /// <param name="currRunID">ID текущего прогона.</param>
    /// <returns>Результат.</returns>
    protected override string GetStatResults(RuleType ruleType, IRepository<CashRcnEngineStat, long> statRepo, long currRunID)
    {
      if (statRepo == null) throw new ArgumentNullException(nameof(statRepo));
      // Only statement reconciliation reports the group totals here. All other rule types use the
      // base text.
      if (ruleType != RuleType.Reconciliation)
        return base.GetStatResults(ruleType, statRepo, currRunID);
      // This assumes stat rows exist for the run. With none, First() throws.
      var groupSums = statRepo.Queryable.
          Where(x => x.Run.Id == currRunID).
          GroupBy(x => x.Run.Id).
          Select(x => new { RunID = x.Key, RecResults = x.Sum(el => el.RecResults), PreResults = x.Sum(el => el.PreResults)}).
          First();
      return ruleType.ToStringEnum() + " results: Rec Groups=" + groupSums.RecResults.ToStringInvariant() + 
        "; PreRec Groups=" + groupSums.PreResults.ToStringInvariant() + ";";
    }

    /// <summary>
    /// Получить код счета по его ID.
    /// </summary>
    /// <param name="accId">ID счета.</param>
    /// <returns>Код.</returns>
    protected override string GetAccountCode(string accId)
    {
      // accId must parse as a long.
      return IocContainer.Get<IRepository<AccountBaseCompany, long>>().Get(long.Parse(accId), EagerLoadingMode.FirstLevelRelations).Code;
    }

    /// <summary>
    /// Получить метаданные мепа целевой сущности с колонкой ID счета.
    /// </summary>
    /// <returns>Метаданные.</returns>
    protected override EntityMapMetaData GetAccountMetadata()
    {
      return EntityMetaDataManager.EntityMetaData(typeof(CashBnkBalanceImpact));
    }

    /// <summary>
    /// Создать сущности для проведения.
    /// </summary>
    /// <param name="resultsTableName">Имя таблицы предварительных результатов.</param>
    /// <param name="pE2IdsTableName">Имя таблицы ID полученных предварительных записей целевой сущности.</param>
    /// <param name="pE2IdColName">Имя колонки ID целевой предварительной записи сущности.</param>
    /// <param name="prms">Параметры правила.</param>
    /// <param name="isGeneration">Это создание сущностей приложением а не проведение на основе предварительные записей.</param>
    /// <returns>Список SQL сущностей.</returns>
    protected override IList<string> CreateAuditEntities(string resultsTableName, string pE2IdsTableName, string pE2IdColName, 
      IDictionary<string, string> prms, bool isGeneration = false)
    {
      var regVerSql = base.CreateAuditEntities(resultsTableName, pE2IdsTableName, pE2IdColName, prms, isGeneration);
      // Generation audits as revision type 0, and posting from pre-matched records audits as type
      // 1.
      var revType = isGeneration ? "0" : "1";
      // CS_CSHFL_A
      var cf2Sql = @"/*-NO_IN_REPLACE-*/
INSERT INTO CS_CSHFL_A (REVTYPE, ISDEBIT, STATUS, TRNDATE, VALUEDATE, NUMBER, TRNAMOUNT, AMOUNT, DESCRIPTION, REFERENCE, INTERCO, CSH2ACC_ID, BUDGCDS_ID, FLOWCDS_ID, CUR_ID, CSHFL_ID, REV)
SELECT " + revType + @", ISDEBIT, STATUS, TRNDATE, VALUEDATE, NUMBER, TRNAMOUNT, AMOUNT, DESCRIPTION, REFERENCE, INTERCO, CSH2ACC_ID, BUDGCDS_ID, FLOWCDS_ID, CUR_ID, CSHFL_ID, (SELECT REVNUM FROM #revData)
FROM CS_CSHFL WHERE CSHFL_ID IN (SELECT " + pE2IdColName + " FROM " + pE2IdsTableName + ")";
      // The statements are added after the base scripts so that they run in this order.
      regVerSql.Add(cf2Sql);
      // CS_CSHFL_SP_A
      if (_sepaFieldsHelper != null)
      {
        // On a regular run, the SEPA audit row's revision type is 1 unless the latest existing
        // audit row for that cash flow has type 2, in which case it is 0. This mirrors how the
        // cash flow UDF audit rows are typed. With isGeneration every row gets 0.
        var spRevType = isGeneration ? "0" : "(SELECT CASE WHEN (SELECT TOP 1 REVTYPE FROM CS_CSHFL_SP_A WHERE CSHFL_SP_ID = CSHFL_ID ORDER BY REV DESC) != 2 THEN 1 ELSE 0 END)";
        var cf2SpSql = @"/*-NO_IN_REPLACE-*/
INSERT INTO CS_CSHFL_SP_A (CSHFL_SP_ID, REV, REVTYPE, REMITTANCEINFORMATION, ACCOUNTSERVICERREFERENCE, ACCOUNTSERVICERREFERENCE2, ADDITIONALTRANSACTIONINFO, INSTRUCTIONID, TRANSACTIONID, ENDTOENDID, MANDATEID, INSTRUCTEDAMOUNT, INSTRUCTEDAMOUNTSOURCECURRENCY,
INSTRUCTEDAMOUNTEXCHANGERATE, DEBTORNAME, DEBTORID, DEBTORCODE, DEBTORACCOUNT, DEBTORACCOUNTID, ULTIMATEDEBTORNAME, ULTIMATEDEBTORID, ULTIMATEDEBTORCODE, CREDITORNAME, CREDITORID, CREDITORCODE, CREDITORACCOUNT, ULTIMATECREDITORNAME,
ULTIMATECREDITORID, ULTIMATECREDITORANYBIC, REMITTANCEINFORMATIONREF, ADDITIONALINFORMATION1, ADDITIONALINFORMATION2, ADDITIONALINFORMATION3, ADDITIONALINFORMATION4, ADDITIONALINFORMATION5, ADDITIONALINFORMATION6)
SELECT DISTINCT CSHFL_ID, (SELECT REVNUM FROM #revData), " + spRevType + @", REMITTANCEINFORMATION, ACCOUNTSERVICERREFERENCE, ACCOUNTSERVICERREFERENCE2, ADDITIONALTRANSACTIONINFO, INSTRUCTIONID, TRANSACTIONID, ENDTOENDID, MANDATEID, INSTRUCTEDAMOUNT, INSTRUCTEDAMOUNTSOURCECURRENCY,
INSTRUCTEDAMOUNTEXCHANGERATE, DEBTORNAME, DEBTORID, DEBTORCODE, DEBTORACCOUNT, DEBTORACCOUNTID, ULTIMATEDEBTORNAME, ULTIMATEDEBTORID, ULTIMATEDEBTORCODE, CREDITORNAME, CREDITORID, CREDITORCODE, CREDITORACCOUNT, ULTIMATECREDITORNAME,
ULTIMATECREDITORID, ULTIMATECREDITORANYBIC, REMITTANCEINFORMATIONREF, ADDITIONALINFORMATION1, ADDITIONALINFORMATION2, ADDITIONALINFORMATION3, ADDITIONALINFORMATION4, ADDITIONALINFORMATION5, ADDITIONALINFORMATION6
FROM " + _sepaFieldsHelper.SepaValuesTableName;
        regVerSql.Add(cf2SpSql);
      }
      // CS_CSHFL_U_A
      if (_updatedUdfs && !isGeneration)
      {
        // UDF audit rows are written only when UDFs were updated and only on regular runs, not on
        // generation. The definition ID is re-resolved through its type to the definition whose
        // entity is 'CashFlow'. The revision type is 1 unless the latest audit row for the same
        // cash flow and definition has type 2, otherwise 0.
        var cf2USql = @"INSERT INTO CS_CSHFL_U_A (CSHFL_ID, UDFDEF_ID, REV, REVTYPE, VALUESTR, VALUEDATE, VALUENUM, VALUEBOOL, UDFDICT_ID)
SELECT DISTINCT RES2.E2_ID, (SELECT DEF.UDFDEF_ID FROM TH_UDFDEF DEF WHERE DEF.ENTITY = 'CashFlow' AND DEF.UDFTP_ID = (SELECT DEF.UDFTP_ID FROM TH_UDFDEF DEF WHERE DEF.UDFDEF_ID = CSHFLU.UDFDEF_ID)),
(SELECT REVNUM FROM #revData), (SELECT CASE WHEN (SELECT TOP 1 REVTYPE FROM CS_CSHFL_U_A WHERE CSHFL_ID = RES2.E2_ID AND UDFDEF_ID = (SELECT DEF.UDFDEF_ID FROM TH_UDFDEF DEF WHERE DEF.ENTITY = 'CashFlow' AND DEF.UDFTP_ID = (SELECT DEF.UDFTP_ID FROM TH_UDFDEF DEF WHERE DEF.UDFDEF_ID = CSHFLU.UDFDEF_ID)) ORDER BY REV DESC) != 2 THEN 1 ELSE 0 END), CSHFLU.VALUESTR, CSHFLU.VALUEDATE, CSHFLU.VALUENUM, CSHFLU.VALUEBOOL, CSHFLU.UDFDICT_ID
FROM CS_CSHFL_U CSHFLU 
INNER JOIN " + resultsTableName + @"_e2 RES2 ON CSHFLU.CSHFL_ID = RES2.E2_ID
WHERE RES2.E2_ID IN (SELECT CSHFL_ID FROM CS_CSHFL_U)";
        regVerSql.Add(cf2USql);
      }
      return regVerSql;
    }

    private void SetBudgetCodesToReconciledCF(EntityMapMetaData e2Md, string accId, string resTableName)
    {
      var scripts = BudgetCodeUpdateSql(e2Md, resTableName, accId, false);
      ModelHelper.ExecuteScripts(scripts, false, false);
    }
  }
}
