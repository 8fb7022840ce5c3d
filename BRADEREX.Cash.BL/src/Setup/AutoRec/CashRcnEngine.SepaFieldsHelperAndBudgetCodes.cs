/*
 * Computes budget codes for cash flows and writes them to the flow table through generated SQL
 * UPDATE scripts. SetBudgetCodesToGeneratedCF builds the scripts for the generation flow table in
 * generation mode and then runs them. BudgetCodeUpdateSql reads the affected flow ids with a raw
 * query and reloads each flow with its relations. It asks the substitution-rule repository for a
 * default budget code and emits one UPDATE per flow that gets a code.
 */
using JetBrains.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.RecEngine;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
  public partial class CashRcnEngine : RcnEngineBase<BankTransaction, long, CashFlow,
    long, CashRcnProcess, CashRcnProcess2Rule, CashRcnProcessParams,
    CashRcnProcess2Params, CashRcnRule, CashRcnPrm,
    RcnBnkFlowResult, RcnBnkFlow2Bnk, RcnBnkFlow2Flow, CashRcnEngineStat, Account2Cash, CashRcnRuleElement>
  {

    #region class SepaFieldsHelper
    private class SepaFieldsHelper
    {
      public string SepaValuesTableName = "sepaval";
      public string SepaValuesToGroupTableName = "sepavalstogroup";
      public const string SEPA_VALUES_ALIAS = "SEPAVAL";
    }
    #endregion

    /// <summary>
    /// Runs in two steps: script building finishes completely before any UPDATE is executed, so the
    /// reads in BudgetCodeUpdateSql never see partially updated rows.
    /// </summary>
    private void SetBudgetCodesToGeneratedCF([NotNull] EntityMapMetaData e2Md, [NotNull] string accId)
    {
      var budgetCodeUpdateScripts = BudgetCodeUpdateSql(e2Md, GenerationModeHlpr.GenerationFlowTableName, accId,
        true);

      ModelHelper.ExecuteScripts(budgetCodeUpdateScripts, false, false);
    }

    //установка бюджетных кодов для генерируемых ПДС
    //при взаимодействии БС и ПДС 
    //строится ненагруженное SQL представление для ПДС (например, таблица фиктивных результатов в случае генерации ПДС)
    //с указанием по ПДС идентификаторов сопоставленных БС
    //(при множественных перезапусках опислания данные просто перезаписываются)
    private static IList<string> BudgetCodeUpdateSql([NotNull] EntityMapMetaData e2Md, [NotNull] string idsTmpTableName, [NotNull] string accId, bool isGeneration)
    {
      var updateScripts = new List<string>();

      var correspondenceBcRepository = IocContainer.Get<IBudgetCodeSubstitutionRuleRepository>();

      // With no substitution rules no flow can receive a code, so an empty script list is returned
      // and nothing is queried.
      if (correspondenceBcRepository.Queryable.ToList().Count == 0)
        return updateScripts;

      var bcMd = EntityMetaDataManager.EntityMetaData(typeof(BudgetCode));
      var flowCodeMd = EntityMetaDataManager.EntityMetaData(typeof(FlowCode));

      // In generation mode the id table is joined straight to the flow table on its key. Otherwise
      // flows are taken from the "_e2" companion of the id table, linked to the result table by ID
      // and filtered on RECSTATE against the listed reconciled state.
      var query = isGeneration
        ? "SELECT IDS." + e2Md.PKName + ", CF." + flowCodeMd.PKName + " FROM " + idsTmpTableName + " IDS INNER JOIN " +
          e2Md.TableName + " CF ON CF." + e2Md.PKName + " = IDS." + e2Md.PKName
        : "SELECT " + e2Md.PKName + ", " + flowCodeMd.PKName + " FROM " + e2Md.TableName + " WHERE " + e2Md.PKName + " IN (SELECT " + e2Md.PKName + " FROM " + e2Md.TableName + " FLW INNER JOIN " + idsTmpTableName + "_e2 RES2 ON RES2.E2_ID = FLW." + e2Md.PKName +
          " INNER JOIN " + idsTmpTableName + " RES ON RES2.ID = RES.ID WHERE FLW.RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal() + "))";

      var cashFlowIds = new List<long>();

      using (var reader = IocContainer.Get<ISessionHelper>().CreateCommand(query).ExecuteReader())
      {
        while (reader.Read())
        {
          // Only the first column, the flow key, is read; the second selected column is not used
          // here.
          cashFlowIds.Add(reader.GetInt64(0));
        }
      }

      var cashFlowRepository = IocContainer.Get<IRepository<CashFlow, long>>();
      foreach (CashFlow cashFlow in
              cashFlowRepository.Queryable.Where(f => cashFlowIds.Contains(f.Id)).ToList())
      {
        // Each flow is fetched again with first-level relations eagerly loaded, and that fuller
        // object is what GetDefaultBudgetCode receives.
        var ewExtCashflow = cashFlowRepository.GetWithExtenders(cashFlow.Id, EagerLoadingMode.FirstLevelRelations);
        var bc = correspondenceBcRepository.GetDefaultBudgetCode(ewExtCashflow);
        // A flow whose lookup returns null gets no script and keeps its current code. For example,
        // code id 12 on flow 345 gives "UPDATE <flow table> SET <code key> = 12 WHERE <flow key> =
        // 345".
        if (bc != null)
          updateScripts.Add("UPDATE " + e2Md.TableName + " SET " + bcMd.PKName + " = " +
                            bc.Id.ToStringInvariant() + " WHERE " + e2Md.PKName + " = " + cashFlow.Id.ToStringInvariant());
      }

      return updateScripts;

    }
  }
}
