/*
 * Builds SQL text that copies data from reconciled entity-one rows onto the matched entity-two
 * rows: UDF values into the entity-two "_U" table, and SEPA column values into the SEPA table.
 * UpdateUdfs and GenerateUDF only return statements for the caller to run. UpdateSepa also
 * materializes temp tables through TmpTHelper and stores their names in the shared
 * _sepaFieldsHelper. Inside UpdateSepa, GetFromStatement supplies the joins from flows to bank
 * transactions, details and statement entries, and GetConcatSepaVal supplies aggregate select
 * items for when several entity-one rows feed one entity-two row. Each insert into a target table
 * skips keys already present there.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using NHibernate;
using System;
using System.Linq;
using System.Reflection;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
  public partial class CashRcnEngine
  {
    #region Utility methods for manual and generated flows

    #region UDFs

        /// <summary>
        /// Returns two statements, the update first and the insert second, and sets _updatedUdfs.
        /// The update only rewrites UDF rows that already exist for a matched entity-two record.
        /// Each value column takes the first non-null value from an entity-one UDF row that is
        /// linked through the same result ID, whose owner is Reconciled or PreReconciled, and whose
        /// definition shares the target definition's UDF type. ISNULL keeps the current value when
        /// none qualifies, so values are never cleared. The insert covers matched records that have
        /// no UDF rows yet.
        /// </summary>
        private string[] UpdateUdfs(string currentResultTableName, EntityMapMetaData e1Md, EntityMapMetaData e2Md)
        {
            // UDFs should be sticky. If there are multiple bank transaction that are AR then update any UDF values with values in the bank transactions
            // If any of the bank transactions for this cash flow have a value for that udf then update the cash flow 
            // Deals with
            // conflicts in udf values for the same udf def (which value is right), so pick the first.
            // not all udf def types may be configured on the Cash Flow entity, so find the ones relevant
            string updateUDFs =
        "/*-NO_IN_REPLACE-*/\r\n" +
        "UPDATE " + e2Md.TableName + "_U SET\r\n" +
        "VER = " + e2Md.TableName + "_U.VER + 1,\r\n" +
        "VALUESTR = ISNULL((SELECT TOP 1 BKTRNU.VALUESTR FROM " + e1Md.TableName + "_U BKTRNU INNER JOIN " + currentResultTableName + "_e1 RES1 ON RES1.E1_ID = BKTRNU." + e1Md.PKName + " INNER JOIN " + currentResultTableName + "_e2 RES2 ON RES2.ID = RES1.ID INNER JOIN TH_UDFDEF UDFDEF ON UDFDEF.UDFDEF_ID = BKTRNU.UDFDEF_ID INNER JOIN " + e1Md.TableName + " BKTRN ON BKTRN." + e1Md.PKName + " = BKTRNU." + e1Md.PKName + " \r\n" +
        "WHERE RES2.E2_ID = " + e2Md.TableName + "_U." + e2Md.PKName + " AND BKTRNU.VALUESTR IS NOT NULL AND BKTRN.RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") AND UDFDEF.UDFTP_ID = (SELECT UDFTP_ID FROM TH_UDFDEF WHERE UDFDEF_ID = " + e2Md.TableName + "_U.UDFDEF_ID)), " + e2Md.TableName + "_U.VALUESTR),\r\n" +
        "VALUENUM = ISNULL((SELECT TOP 1 BKTRNU.VALUENUM FROM " + e1Md.TableName + "_U BKTRNU INNER JOIN " + currentResultTableName + "_e1 RES1 ON RES1.E1_ID = BKTRNU." + e1Md.PKName + " INNER JOIN " + currentResultTableName + "_e2 RES2 ON RES2.ID = RES1.ID INNER JOIN TH_UDFDEF UDFDEF ON UDFDEF.UDFDEF_ID = BKTRNU.UDFDEF_ID INNER JOIN " + e1Md.TableName + " BKTRN ON BKTRN." + e1Md.PKName + " = BKTRNU." + e1Md.PKName + " \r\n" +
        "WHERE RES2.E2_ID = " + e2Md.TableName + "_U." + e2Md.PKName + " AND BKTRNU.VALUENUM IS NOT NULL AND BKTRN.RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") AND UDFDEF.UDFTP_ID = (SELECT UDFTP_ID FROM TH_UDFDEF WHERE UDFDEF_ID = " + e2Md.TableName + "_U.UDFDEF_ID)), " + e2Md.TableName + "_U.VALUENUM),\r\n" +
        "VALUEDATE = ISNULL((SELECT TOP 1 BKTRNU.VALUEDATE FROM " + e1Md.TableName + "_U BKTRNU INNER JOIN " + currentResultTableName + "_e1 RES1 ON RES1.E1_ID = BKTRNU." + e1Md.PKName + " INNER JOIN " + currentResultTableName + "_e2 RES2 ON RES2.ID = RES1.ID INNER JOIN TH_UDFDEF UDFDEF ON UDFDEF.UDFDEF_ID = BKTRNU.UDFDEF_ID INNER JOIN " + e1Md.TableName + " BKTRN ON BKTRN." + e1Md.PKName + " = BKTRNU." + e1Md.PKName + " \r\n" +
        "WHERE RES2.E2_ID = " + e2Md.TableName + "_U." + e2Md.PKName + " AND BKTRNU.VALUEDATE IS NOT NULL AND BKTRN.RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") AND UDFDEF.UDFTP_ID = (SELECT UDFTP_ID FROM TH_UDFDEF WHERE UDFDEF_ID = " + e2Md.TableName + "_U.UDFDEF_ID)), " + e2Md.TableName + "_U.VALUEDATE),\r\n" +
        "VALUEBOOL = ISNULL((SELECT TOP 1 BKTRNU.VALUEBOOL FROM " + e1Md.TableName + "_U BKTRNU INNER JOIN " + currentResultTableName + "_e1 RES1 ON RES1.E1_ID = BKTRNU." + e1Md.PKName + " INNER JOIN " + currentResultTableName + "_e2 RES2 ON RES2.ID = RES1.ID INNER JOIN TH_UDFDEF UDFDEF ON UDFDEF.UDFDEF_ID = BKTRNU.UDFDEF_ID INNER JOIN " + e1Md.TableName + " BKTRN ON BKTRN." + e1Md.PKName + " = BKTRNU." + e1Md.PKName + " \r\n" +
        "WHERE RES2.E2_ID = " + e2Md.TableName + "_U." + e2Md.PKName + " AND BKTRNU.VALUEBOOL IS NOT NULL AND BKTRN.RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") AND UDFDEF.UDFTP_ID = (SELECT UDFTP_ID FROM TH_UDFDEF WHERE UDFDEF_ID = " + e2Md.TableName + "_U.UDFDEF_ID)), " + e2Md.TableName + "_U.VALUEBOOL)\r\n" +
        "FROM " + currentResultTableName + "_e2 RES2 INNER JOIN " + e2Md.TableName + "_U ON RES2.E2_ID = " + e2Md.TableName + "_U." + e2Md.PKName + "\r\n" +
        "WHERE RES2.E2_ID = " + e2Md.TableName + "_U." + e2Md.PKName + " ";

            // Definition and type metadata give the table and key names needed to map a bank-side
            // definition to the CashFlow definition of the same UDF type.
            EntityMapMetaData udfDefMd = EntityMetaDataManager.EntityMetaData(typeof(UDFDef));
            EntityMapMetaData udfTypeMd = EntityMetaDataManager.EntityMetaData(typeof(UDFType));
            // For each entity-one UDF row linked to a result, DEFB is its own definition and DEFC
            // is any CashFlow definition of the same UDF type, so one bank value can yield a row
            // per matching CashFlow definition. Each value column is the first non-null value for
            // that bank definition on the same E1_ID, and VER starts at 1. Unlike the update, no
            // RECSTATE filter applies here. The NOT IN excludes any entity-two record that has
            // even one UDF row.
            string addUDfsToInsert = "INSERT INTO " + e2Md.TableName + "_U (" + e2Md.PKName + ", " + udfDefMd.PKName + ", VER , VALUESTR, VALUEDATE, VALUENUM, VALUEBOOL, UDFDICT_ID)\r\n" +
        "SELECT DISTINCT RES2.E2_ID,\r\n" +
        "DEFC." + udfDefMd.PKName + ", 1,\r\n" +
        "(SELECT TOP 1 SUBBK.VALUESTR FROM " + e1Md.TableName + "_U SUBBK \r\n" +
        "INNER JOIN " + currentResultTableName + "_e1 SUBRES1 ON SUBRES1.E1_ID = SUBBK." + e1Md.PKName + " \r\n" +
        "INNER JOIN " + currentResultTableName + "_e2 SUBRES2 ON SUBRES2.E2_ID = RES2.E2_ID\r\n" +
        "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUESTR IS NOT NULL AND SUBRES1.E1_ID = RES1.E1_ID AND SUBRES2.E2_ID = RES2.E2_ID),\r\n" +
        "(SELECT TOP 1 SUBBK.VALUEDATE FROM " + e1Md.TableName + "_U SUBBK \r\n" +
        "INNER JOIN " + currentResultTableName + "_e1 SUBRES1 ON SUBRES1.E1_ID = SUBBK." + e1Md.PKName + " \r\n" +
        "INNER JOIN " + currentResultTableName + "_e2 SUBRES2 ON SUBRES2.E2_ID = RES2.E2_ID\r\n" +
        "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUEDATE IS NOT NULL AND SUBRES1.E1_ID = RES1.E1_ID AND SUBRES2.E2_ID = RES2.E2_ID),\r\n" +
        "(SELECT TOP 1 SUBBK.VALUENUM FROM " + e1Md.TableName + "_U SUBBK \r\n" +
        "INNER JOIN " + currentResultTableName + "_e1 SUBRES1 ON SUBRES1.E1_ID = SUBBK." + e1Md.PKName + " \r\n" +
        "INNER JOIN " + currentResultTableName + "_e2 SUBRES2 ON SUBRES2.E2_ID = RES2.E2_ID\r\n" +
        "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUENUM IS NOT NULL AND SUBRES1.E1_ID = RES1.E1_ID AND SUBRES2.E2_ID = RES2.E2_ID),\r\n" +
        "(SELECT TOP 1 SUBBK.VALUEBOOL FROM " + e1Md.TableName + "_U SUBBK \r\n" +
        "INNER JOIN " + currentResultTableName + "_e1 SUBRES1 ON SUBRES1.E1_ID = SUBBK." + e1Md.PKName + " \r\n" +
        "INNER JOIN " + currentResultTableName + "_e2 SUBRES2 ON SUBRES2.E2_ID = RES2.E2_ID\r\n" +
        "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUEBOOL IS NOT NULL AND SUBRES1.E1_ID = RES1.E1_ID AND SUBRES2.E2_ID = RES2.E2_ID),\r\n" +
        "(SELECT TOP 1 SUBBK.UDFDICT_ID FROM " + e1Md.TableName + "_U SUBBK \r\n" +
        "INNER JOIN " + currentResultTableName + "_e1 SUBRES1 ON SUBRES1.E1_ID = SUBBK." + e1Md.PKName + " \r\n" +
        "INNER JOIN " + currentResultTableName + "_e2 SUBRES2 ON SUBRES2.E2_ID = RES2.E2_ID\r\n" +
        "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.UDFDICT_ID IS NOT NULL AND SUBRES1.E1_ID = RES1.E1_ID AND SUBRES2.E2_ID = RES2.E2_ID)\r\n" +
        "FROM " + e1Md.TableName + "_U BKTRNU \r\n" +
        "INNER JOIN " + currentResultTableName + "_e1 RES1 ON BKTRNU." + e1Md.PKName + " = RES1.E1_ID\r\n" +
        "INNER JOIN " + currentResultTableName + "_e2 RES2 ON RES1.ID = RES2.ID\r\n" +
        "INNER JOIN " + udfDefMd.TableName + " DEFB ON DEFB." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + "  \r\n" +
        "INNER JOIN " + udfTypeMd.TableName + " DEFTP ON DEFB." + udfTypeMd.PKName + " = DEFTP." + udfTypeMd.PKName + "\r\n" +
        "INNER JOIN " + udfDefMd.TableName + " DEFC ON DEFC." + udfTypeMd.PKName + " = DEFB." + udfTypeMd.PKName + " AND DEFC.ENTITY = 'CashFlow'\r\n" +
        "WHERE RES2.E2_ID NOT IN (SELECT " + e2Md.PKName + " FROM " + e2Md.TableName + "_U)";

            // The flag is set when the statements are built, not when they run.
            _updatedUdfs = true;
            return new[] { updateUDFs, addUDfsToInsert };
        }

    #endregion UDFs

    #region SEPA
    /// <summary>
    /// Builds one select item for grouped SEPA rows, read from the table named by
    /// SepaValuesToGroupTableName and correlated on RES.ID. Types other than string and decimal
    /// return an empty string, so no select item is produced for them.
    /// </summary>
    private string GetConcatSepaVal(string colName, Type type)
    {
      if (type == typeof(string))
      {
        // FOR XML PATH('') joins the group's distinct values with no separator, STUFF with length
        // 0 leaves that text unchanged, and SUBSTRING keeps at most 255 characters; values 'AB'
        // and 'CD' become one string such as 'ABCD'. The group table name written here is replaced
        // in UpdateSepa once that table exists.
        return ", SUBSTRING((STUFF((SELECT DISTINCT CAST('' + " + colName + " AS VARCHAR(MAX)) FROM " + _sepaFieldsHelper.SepaValuesToGroupTableName + "  WHERE (" + _sepaFieldsHelper.SepaValuesToGroupTableName + ".ID = RES.ID) FOR XML PATH ('')), 1, 0, '')), 1, 255) AS " + colName;
      }
      else if (type == typeof(decimal))
      {
        // Amounts are summed per flow and result, so entries of 10.50 and 4.50 give 15.00.
        return ", SUM(" + colName + ") AS " + colName;
      }
      return string.Empty;
    }

        /// <summary>
        /// Generation-flow counterpart of the UpdateUdfs insert. Bank UDF rows reach generated
        /// flows through the group number table, which maps entity-one keys to GROUP_NUM, and the
        /// generated flows table, which carries entity-two keys and GROUP_NUM. Each value is the
        /// first non-null one for the same bank definition and entity-one key, mapped to every
        /// CashFlow definition of the same UDF type. Only flows with no UDF rows get inserts, and
        /// the leading line break lets the text be appended to other SQL.
        /// </summary>
        private static string GenerateUDF(EntityMapMetaData e1Md, EntityMapMetaData e2Md, string groupNumsTableName,
            string genFlwsTableName)
        {
            var udfDefMd = EntityMetaDataManager.EntityMetaData(typeof (UDFDef));
            var udfTypeMd = EntityMetaDataManager.EntityMetaData(typeof (UDFType));
            return
                "\r\n" +
                "INSERT INTO " + e2Md.TableName + "_U (" + e2Md.PKName + ", " + udfDefMd.PKName +
                ", VER , VALUESTR, VALUEDATE, VALUENUM, VALUEBOOL, UDFDICT_ID)\r\n" +
                "SELECT DISTINCT FLW." + e2Md.PKName + ",\r\n" +
                "DEFC." + udfDefMd.PKName + ",\r\n" +
                "1,\r\n" +
                "(SELECT TOP 1 SUBBK.VALUESTR FROM " + e1Md.TableName + "_U SUBBK \r\n" +
                "INNER JOIN " + groupNumsTableName + " SUBGN ON SUBGN." + e1Md.PKName + " = SUBBK." + e1Md.PKName + "\r\n" +
                "INNER JOIN " + genFlwsTableName + " FLW ON FLW." + e2Md.PKName + " = FLW." + e2Md.PKName +
                " AND SUBGN.GROUP_NUM = FLW.GROUP_NUM\r\n" +
                "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUESTR IS NOT NULL AND SUBGN." +
                e1Md.PKName + " = GN." + e1Md.PKName + " AND FLW." + e2Md.PKName + " = FLW." + e2Md.PKName + "),\r\n" +
                "(SELECT TOP 1 SUBBK.VALUEDATE FROM " + e1Md.TableName + "_U SUBBK \r\n" +
                "INNER JOIN " + groupNumsTableName + " SUBGN ON SUBGN." + e1Md.PKName + " = SUBBK." + e1Md.PKName + "\r\n" +
                "INNER JOIN " + genFlwsTableName + " FLW ON FLW." + e2Md.PKName + " = FLW." + e2Md.PKName +
                " AND SUBGN.GROUP_NUM = FLW.GROUP_NUM\r\n" +
                "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUEDATE IS NOT NULL AND SUBGN." +
                e1Md.PKName + " = GN." + e1Md.PKName + " AND FLW." + e2Md.PKName + " = FLW." + e2Md.PKName + "),\r\n" +
                "(SELECT TOP 1 SUBBK.VALUENUM FROM " + e1Md.TableName + "_U SUBBK \r\n" +
                "INNER JOIN " + groupNumsTableName + " SUBGN ON SUBGN." + e1Md.PKName + " = SUBBK." + e1Md.PKName + "\r\n" +
                "INNER JOIN " + genFlwsTableName + " FLW ON FLW." + e2Md.PKName + " = FLW." + e2Md.PKName +
                " AND SUBGN.GROUP_NUM = FLW.GROUP_NUM\r\n" +
                "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUENUM IS NOT NULL AND SUBGN." +
                e1Md.PKName + " = GN." + e1Md.PKName + " AND FLW." + e2Md.PKName + " = FLW." + e2Md.PKName + "),\r\n" +
                "(SELECT TOP 1 SUBBK.VALUEBOOL FROM " + e1Md.TableName + "_U SUBBK \r\n" +
                "INNER JOIN " + groupNumsTableName + " SUBGN ON SUBGN." + e1Md.PKName + " = SUBBK." + e1Md.PKName + "\r\n" +
                "INNER JOIN " + genFlwsTableName + " FLW ON FLW." + e2Md.PKName + " = FLW." + e2Md.PKName +
                " AND SUBGN.GROUP_NUM = FLW.GROUP_NUM\r\n" +
                "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.VALUEBOOL IS NOT NULL AND SUBGN." +
                e1Md.PKName + " = GN." + e1Md.PKName + " AND FLW." + e2Md.PKName + " = FLW." + e2Md.PKName + "),\r\n" +
                "(SELECT TOP 1 SUBBK.UDFDICT_ID FROM " + e1Md.TableName + "_U SUBBK \r\n" +
                "INNER JOIN " + groupNumsTableName + " SUBGN ON SUBGN." + e1Md.PKName + " = SUBBK." + e1Md.PKName + "\r\n" +
                "INNER JOIN " + genFlwsTableName + " FLW ON FLW." + e2Md.PKName + " = FLW." + e2Md.PKName +
                " AND SUBGN.GROUP_NUM = FLW.GROUP_NUM\r\n" +
                "WHERE SUBBK." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName + " AND SUBBK.UDFDICT_ID IS NOT NULL AND SUBGN." +
                e1Md.PKName + " = GN." + e1Md.PKName + " AND FLW." + e2Md.PKName + " = FLW." + e2Md.PKName + ")\r\n" +
                "FROM " + e1Md.TableName + "_U BKTRNU \r\n" +
                "INNER JOIN " + groupNumsTableName + " GN ON GN." + e1Md.PKName + " = BKTRNU." + e1Md.PKName + "\r\n" +
                "INNER JOIN " + genFlwsTableName + " FLW ON FLW." + e2Md.PKName + " = FLW." + e2Md.PKName +
                " AND GN.GROUP_NUM = FLW.GROUP_NUM\r\n" +
                "INNER JOIN " + udfDefMd.TableName + " DEFB ON DEFB." + udfDefMd.PKName + " = BKTRNU." + udfDefMd.PKName +
                "  \r\n" +
                "INNER JOIN " + udfTypeMd.TableName + " DEFTP ON DEFB." + udfTypeMd.PKName + " = DEFTP." + udfTypeMd.PKName +
                "\r\n" +
                "INNER JOIN " + udfDefMd.TableName + " DEFC ON DEFC." + udfTypeMd.PKName + " = DEFB." + udfTypeMd.PKName +
                " AND DEFC.ENTITY = 'CashFlow'\r\n" +
                "WHERE FLW." + e2Md.PKName + " NOT IN (SELECT " + e2Md.PKName + " FROM " + e2Md.TableName + "_U)";
        }

    //Takes massive query string and splits it into builder to maintain
    //less memory footprint
    private string UpdateSepa(string tmpTableName, EntityMapMetaData e1Md, EntityMapMetaData e2Md, CashRcnRule rule, string e2TableName = null, bool isGeneration = false)
    {
      // The SEPA type from GetSepaType gives the target table and key, and its properties drive
      // the column loop below.
      var sepaMd = EntityMetaDataManager.EntityMetaData(GetSepaType());

      // The helper is created on first use and kept, so the temp table names it holds carry over
      // to later calls and are passed back to TmpTHelper.
      _sepaFieldsHelper = _sepaFieldsHelper ?? new SepaFieldsHelper();
      var updateStrTableName = e2Md.TableName;
      var fromStatement = GetFromStatement(tmpTableName, e1Md, e2Md, rule, e2TableName, isGeneration);
      // Outside generation, only this rule's reconciliation and reconciliation-proposition results
      // supply values. In generation mode no filter is added, so every row of the FROM clause
      // counts.
      var deleteWhereStatement = !isGeneration ? "WHERE RES.RUL_ID = " + rule.Id.ToStringInvariant() + " AND RES.RESTP IN (" + ((byte)RcnType.Reconciliation).ToStringInvariant() + ", " + ((byte)RcnType.ReconProposition).ToStringInvariant() + ")" : "";

      var sessions = IocContainer.Get<ISessionHelper>().SessionFactory;
      var stmtType = typeof(BnkFileStatementEntry);
      var stmtEntType = typeof(BnkFileStatementEntryDetails);
      // NHibernate class metadata, cast to AbstractEntityPersister, maps each property name of the
      // two statement types to its columns and mapped type.
      var stmtColNames = (NHibernate.Persister.Entity.AbstractEntityPersister)sessions.GetClassMetadata(stmtType.ToString());
      var stmtEntColNames = (NHibernate.Persister.Entity.AbstractEntityPersister)sessions.GetClassMetadata(stmtEntType.ToString());
      var sepaType = GetSepaType();
      // Three builders grow in step. updateSb gets "COL = SEPAVAL.COL" items, insertSb gets the
      // matching select items, and groupColsSb lists the same columns, starting with VER, for the
      // final insert.
      var updateSb = PooledStringBuilder.Get(512)
        .Append("/*-NO_IN_REPLACE-*/\r\nUPDATE ").Append(sepaMd.TableName).Append(" SET VER = ").Append(updateStrTableName).Append("_SP.VER + 1");

      var insertSb = PooledStringBuilder.Get(512)
     .Append("SELECT DISTINCT CF.").Append(e2Md.PKName).Append(", 1 AS VER");
      var groupColsSb = PooledStringBuilder.Get(512).Append("VER");

      var groupBy = string.Empty;
      var rulApplySb = string.Empty;
      var rulApplyFrom = string.Empty;
      
      // When several entity-one rows can feed one entity-two row outside generation, the select is
      // grouped per flow and result. rulApplySb then collects each result ID with its raw SEPA
      // columns through FromGroupValsStatement, and the aggregates read from that.
      if (rule.Ent1GroupingType != RcnRuleGroupingType.One && !isGeneration)
      {
        groupBy = "GROUP BY CF." + e2Md.PKName + ", RES.ID";
        rulApplySb = "SELECT DISTINCT RES1.ID ";
        rulApplyFrom = FromGroupValsStatement;
      }

      // Each SEPA property is matched by name to a property of the statement entry or its details,
      // and properties found on neither are skipped.
      foreach (var propInfo in sepaType.GetProperties())
      {
        var stmtPropInfo = stmtType.GetProperty(propInfo.Name);
        var stmtEntPropInfo = stmtEntType.GetProperty(propInfo.Name);
        if (stmtPropInfo == null && stmtEntPropInfo == null) continue;

        if (stmtPropInfo != null)
        {
          var colN = stmtColNames.GetPropertyColumnNames(propInfo.Name)[0];
          var colT = stmtColNames.GetPropertyType(propInfo.Name);

          // VER is set separately, and columns ending in "_ID" are not copied. This continue also
          // skips the details check for the same property.
          if (colN == "VER" || colN.EndsWith("_ID", StringComparison.Ordinal)) continue;

          updateSb.Append(Environment.NewLine).Append(", ").Append(colN).Append(" = ").Append("SEPAVAL").Append('.').Append(colN);
          // The select item depends on the mode: generation reads the column from CF, one-to-one
          // grouping reads it straight from BNKENT, and grouped mode concatenates or sums it
          // through GetConcatSepaVal.
          insertSb.Append(Environment.NewLine).Append(isGeneration ? ", CF." + colN : rule.Ent1GroupingType == RcnRuleGroupingType.One ? ", BNKENT." + colN : GetConcatSepaVal(colN, colT.ReturnedClass));
          groupColsSb.Append(", ").Append(colN);
          rulApplySb = rule.Ent1GroupingType != RcnRuleGroupingType.One && !isGeneration ? rulApplySb + Environment.NewLine + ", BNKENT." + colN : rulApplySb;
        }
        // The same steps run for the details type, reading from BNKDTLS.
        if (stmtEntPropInfo != null)
        {
          var colN = stmtEntColNames.GetPropertyColumnNames(propInfo.Name)[0];
          var colT = stmtEntColNames.GetPropertyType(propInfo.Name);
         
          if (colN == "VER" || colN.EndsWith("_ID", StringComparison.Ordinal)) continue;
          updateSb.Append(Environment.NewLine).Append(", ").Append(colN).Append(" = ").Append("SEPAVAL").Append('.').Append(colN);
          insertSb.Append(Environment.NewLine).Append(isGeneration ? ", CF." + colN : rule.Ent1GroupingType == RcnRuleGroupingType.One ? ", BNKDTLS." + colN : GetConcatSepaVal(colN, colT.ReturnedClass));
          groupColsSb.Append(", ").Append(colN);
          rulApplySb = rule.Ent1GroupingType != RcnRuleGroupingType.One && !isGeneration ? rulApplySb + Environment.NewLine + ", BNKDTLS." + colN : rulApplySb;
        }
      }

      //Grouping
      if (rule.Ent1GroupingType != RcnRuleGroupingType.One && !isGeneration)
      {
        // The aggregate items were written with the previous group table name. After the group
        // select is materialized, that name is replaced by the new table's name throughout
        // insertSb. This block must follow the loop, because rulApplySb is only complete then.
        var oldGroupName = _sepaFieldsHelper.SepaValuesToGroupTableName;
        rulApplySb = rulApplySb + Environment.NewLine + rulApplyFrom;
        var tmpGroupTable = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(rulApplySb, _sepaFieldsHelper.SepaValuesToGroupTableName);
        _sepaFieldsHelper.SepaValuesToGroupTableName = tmpGroupTable.TableName;
        insertSb = insertSb.Replace(oldGroupName, _sepaFieldsHelper.SepaValuesToGroupTableName);
      }

      // The FROM clause, rule filter and optional GROUP BY finish the select. It is stored into a
      // temp table whose name SepaValuesTableName keeps for the returned statements.
      insertSb.Append(Environment.NewLine).Append(fromStatement).Append(Environment.NewLine).Append(deleteWhereStatement).Append(Environment.NewLine).Append(groupBy);
      var resultTable = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(PooledStringBuilder.GetStringAndRelease(insertSb), _sepaFieldsHelper.SepaValuesTableName);
      _sepaFieldsHelper.SepaValuesTableName = resultTable.TableName;

      // Pooled builders are released as their text is taken, so none may be used afterward.
      var groupColsStr = PooledStringBuilder.GetStringAndRelease(groupColsSb);
      // The returned update sets SEPA rows whose key equals a flow key in the values table, with
      // VER one above the "_SP" row's VER. The insert then adds rows for flow keys not yet in the
      // SEPA table, so SEPA rows share their flow's key. The temp tables must still exist when the
      // caller runs this text.
      return PooledStringBuilder.GetStringAndRelease(updateSb) + @"
FROM " + _sepaFieldsHelper.SepaValuesTableName + @" SEPAVAL
WHERE " + sepaMd.PKName + " = SEPAVAL." + e2Md.PKName + @"

INSERT INTO " + sepaMd.TableName + " (" + sepaMd.PKName + ", " + groupColsStr + ")" +
"\r\nSELECT DISTINCT " + e2Md.PKName + ", " + groupColsStr + " FROM " + _sepaFieldsHelper.SepaValuesTableName + " WHERE " + e2Md.PKName + " NOT IN (SELECT " + sepaMd.PKName + " FROM " + sepaMd.TableName + ")";
    }

    /// <summary>
    /// CF is e2TableName when given, else the entity-two table. Each flow joins to its bank
    /// transaction, then to statement details through the transaction's details key, then to the
    /// statement entry through the details' entry key. These are inner joins, so a flow whose
    /// transaction lacks details or an entry drops out.
    /// </summary>
    private static string GetFromStatement(string tmpTableName, EntityMapMetaData e1Md, EntityMapMetaData e2Md, CashRcnRule rule, string e2TableName = null, bool isGeneration = false)
    {
      var stmtMd = EntityMetaDataManager.EntityMetaData(typeof(BnkFileStatementEntry));
      var stmtEntMd = EntityMetaDataManager.EntityMetaData(typeof(BnkFileStatementEntryDetails));
      // For one-to-one grouping, a LEFT JOIN to the flow's "_SP" table is added after the
      // result-table joins. It keeps every flow row and is not used in the generation branch.
      var notOnCfSepaTable = rule.Ent1GroupingType == RcnRuleGroupingType.One ? "LEFT JOIN " + e2Md.TableName + "_SP SP ON SP.CSHFL_SP_ID = CF." + e2Md.PKName : "";
      // In generation, flows join #groupnum by GROUP_NUM, so the CF table must carry that column,
      // and the entity-one key comes from GN. Otherwise flows reach entity-one keys through the
      // result tables _e2, the base table and _e1 on a shared ID.
      var genJoinToTempTbl = isGeneration ? "INNER JOIN #groupnum GN ON GN.GROUP_NUM = CF.GROUP_NUM" : "INNER JOIN " + tmpTableName + @"_e2 RES2 ON CF." + e2Md.PKName + @" = RES2.E2_ID
INNER JOIN " + tmpTableName + @" RES ON RES.ID = RES2.ID
INNER JOIN " + tmpTableName + @"_e1 RES1 ON RES1.ID = RES.ID AND RES1.ID = RES2.ID
" + notOnCfSepaTable;
      var insertE1Field = isGeneration ? "GN." + e1Md.PKName : "RES1.E1_ID";
      var updateStrTableName = e2TableName ?? e2Md.TableName; //For generated flows, Process run in update mode when Auto-Gen list checked setting

      return @"FROM " + updateStrTableName + @" CF 
" + genJoinToTempTbl + @"
INNER JOIN " + e1Md.TableName + @" BNKTR ON BNKTR." + e1Md.PKName + @" =  " + insertE1Field + @"
INNER JOIN " + stmtEntMd.TableName + @" BNKDTLS ON BNKDTLS." + stmtEntMd.PKName + " = BNKTR." + stmtEntMd.PKName + @"
INNER JOIN " + stmtMd.TableName + " BNKENT ON BNKENT." + stmtMd.PKName + " = BNKDTLS." + stmtMd.PKName;
    }
    #endregion SEPA
    #endregion Utility methods for manual and generated flows
  }
}
