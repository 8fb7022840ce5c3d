/*
 * Sums debit and credit amounts of unreconciled entries per account in one raw SQL query. The
 * table and column names come from an EntriesSumByAccSchema, and the two stock schemas, one for
 * bank entries and one for GL entries, are built from entity metadata and cached. Every requested
 * account gets a row, with zeros when nothing matches, because the sums are left-joined onto a
 * derived table of all the requested ids. Without a date limit an entry counts when its RECSTATE
 * is outside 2 and 4. With a date limit it counts when it is dated on or before the limit and has
 * no qualifying reconciliation result by that date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Helpers
{
    public static class EntriesDataHelper
    {
        public static IDictionary<long, DebitCreditAmountPair> GetNonRecEntriesSumByAcc(
            EntriesSumByAccSchema curSchema, IReadOnlyCollection<long> accIds, DateTime dateTo)
        {
            if (curSchema == null)
                throw new ArgumentNullException("curSchema");

            var res = new Dictionary<long, DebitCreditAmountPair>();
            // The schema is checked before this, so a null schema throws even when there are no
            // ids; no ids returns an empty dictionary without touching the database.
            if (accIds.IsNullOrEmpty())
                return res;

            var hasFiltrByDate = dateTo != DateTime.MaxValue;
            var mgr = IocContainer.Get<ISessionHelper>();

            // Builds the VALUES row list for the derived table of all ids; for ids 5 and 7 it
            // yields "(5),(7)," and then "(5),(7)" once the trailing comma is trimmed.
            var valuesStatement = accIds.Aggregate(string.Empty, (current, id) => current + "(" + id.ToStringInvariant() + "),");
            valuesStatement = valuesStatement.TrimEndChar(',');

            // This IN text filters the entry rows in both queries; when the id count exceeds
            // MaxInParamsCount it also replaces the VALUES list as the source of the all-ids
            // derived table.
            var inStatement = SqlInStatementHelper.GetInStatement(
                accIds.ToList(), SqlInStatementHelper.GetDefaultTableName(1));

            // The undated query fills only placeholders 0, 1, 2 and 5, so the two nulls are
            // unused. The dated query first counts, per entry, all linked results, those of type 0
            // or 1, and those of type 0 or 1 dated after @dateTo. It then sums entries that have
            // no links or no type 0/1 result, or that have such a result dated after @dateTo. An
            // entry dated before the limit but matched by a result dated after it therefore still
            // counts as open at that date.
            var sql = !hasFiltrByDate 
                ? 
                string.Format(@"
SELECT
    CAST(allAccIds.accId as BIGINT) as accId,
    ISNULL(Sums.TotalDebit, 0)  AS TotalDebit,
    ISNULL(Sums.TotalCredit, 0) AS TotalCredit
FROM
    (
        {5}
    ) as allAccIds(accId)
LEFT JOIN
(
    SELECT
        CAST (s.{1} as BIGINT) as accId,
        SUM (CASE WHEN s.ISDEBIT = 1 THEN s.AMOUNT ELSE 0 END ) AS TotalDebit,
        SUM (CASE WHEN s.ISDEBIT = 0 THEN s.AMOUNT ELSE 0 END ) AS TotalCredit
    FROM {0} s
    WHERE s.{1} in ({2})
          AND NOT s.RECSTATE in (2, 4) --Not recor canceled   
    GROUP BY s.{1}
) AS Sums ON allAccIds.accId = Sums.accId"
            , curSchema.EntryTable, curSchema.AccId, inStatement
            , null
            , null
            , (accIds.Count > SqlInStatementHelper.MaxInParamsCount ? inStatement : "VALUES " + valuesStatement))
                :
                string.Format(@"
WITH RecCounts (entryId, AllResultsCount, RecResultsCount, FutureRecResultsCount)
AS
(
   SELECT
        s.{0},
        COUNT(e1.{3}) as AllResultsCount,
        SUM (CASE WHEN res.RESTP IN (0,1) THEN 1 ELSE 0 END) RecResultsCount,
        SUM (CASE WHEN res.RESTP IN (0,1) AND res.RECONCILIATIONDATE > @dateTo THEN 1 ELSE 0 END) FutureRecResultsCount
    FROM {1} s
    LEFT JOIN {5} e1 ON s.{0} = e1.{0}
    LEFT JOIN {4} res ON res.{6} = e1.{6}
    WHERE s.{0} > 0 AND s.{2} in ({8})
    GROUP BY s.{0}
)
SELECT
    CAST(allAccIds.accId as BIGINT) as accId,
    ISNULL(Sums.TotalDebit, 0)  AS TotalDebit,
    ISNULL(Sums.TotalCredit, 0) AS TotalCredit
FROM
    (
        {7}
    ) as allAccIds(accId)
LEFT JOIN
(
    SELECT
        CAST (s.{2} as BIGINT) as accId,
        SUM (CASE WHEN s.ISDEBIT = 1 THEN s.AMOUNT ELSE 0 END ) AS TotalDebit,
        SUM (CASE WHEN s.ISDEBIT = 0 THEN s.AMOUNT ELSE 0 END ) AS TotalCredit
    FROM {1} s
    JOIN RecCounts r ON s.{0} = r.entryId  -- LEFT not left because we calc count of Reconciled by each acc
    WHERE s.{0} > 0 AND s.{2} in ({8})
        AND s.TRNDATE <= @dateTo
        AND (     (r.AllResultsCount = 0 OR r.RecResultsCount = 0)
               OR (r.RecResultsCount > 0 AND r.FutureRecResultsCount > 0) -- if rec res date bigger than dateTo
            )
    GROUP BY s.{2}
) AS Sums ON allAccIds.accId = Sums.accId",
                    curSchema.EntryId, 
                    curSchema.EntryTable,
                    curSchema.AccId, 
                    curSchema.Ent2ResId, 
                    curSchema.ResTable, 
                    curSchema.Ent2ResTable, 
                    curSchema.ResId, 
                    (accIds.Count > SqlInStatementHelper.MaxInParamsCount ? inStatement : "VALUES " + valuesStatement), 
                    inStatement);

            
            // Only the dated query references @dateTo, so the parameter is added just in that
            // branch.
            using (var com = mgr.CreateCommand(sql).CreateDbCommand())
            {
                if (hasFiltrByDate)
                {
                    var dateParam = com.CreateParameter();
                    dateParam.ParameterName = "dateTo";
                    dateParam.Value = dateTo;
                    com.Parameters.Add(dateParam);
                }
                using (var reader = com.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 0 is cast to BIGINT and columns 1 and 2 are wrapped in ISNULL, so
                        // these typed reads never see a null. A duplicate id in the VALUES list
                        // yields a second row, and Add throws for it.
                        res.Add(reader.GetInt64(0), new DebitCreditAmountPair(reader.GetDecimal(1), reader.GetDecimal(2)));
                    }
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Holds the table and column names that GetNonRecEntriesSumByAcc splices into its SQL. AccId
    /// is taken from the primary key name of the account-to-rec metadata and is used as the account
    /// column of the entry table.
    /// </summary>
    public class EntriesSumByAccSchema
    {
        public EntriesSumByAccSchema(string entryTable, string entryId, string resTable, string resId, string ent2ResTable, string ent2ResId, string accId)
        {
            EntryTable = entryTable;
            EntryId = entryId;
            ResTable = resTable;
            ResId = resId;
            Ent2ResTable = ent2ResTable;
            Ent2ResId = ent2ResId;
            AccId = accId;
        }

        /// <summary>
        /// Each is built on the first read of its property and reused after that.
        /// </summary>
        private static EntriesSumByAccSchema _bnkEntry;
        private static EntriesSumByAccSchema _glEntry;

        public static EntriesSumByAccSchema BnkEntryMd
        {
            get
            {
                if (_bnkEntry != null)
                    return _bnkEntry;

                var entryMd = EntityMetaDataManager.EntityMetaData(typeof(BnkStatement));
                var resMd = EntityMetaDataManager.EntityMetaData(typeof(RcnBnkGlResult));
                var ent2ResMd = EntityMetaDataManager.EntityMetaData(typeof(RcnBnkGl2Bnk));
                var acc2RecMd = EntityMetaDataManager.EntityMetaData(typeof(Account2Rec));

                // Both stock schemas share the RcnBnkGlResult table; they differ in the entry
                // table, the entry-to-result link table and the account key.
                return _bnkEntry = new EntriesSumByAccSchema(entryMd.TableName, entryMd.PKName,
                                                        resMd.TableName, resMd.PKName,
                                                        ent2ResMd.TableName, ent2ResMd.PKName,
                                                        acc2RecMd.PKName);
            }
        }

        public static EntriesSumByAccSchema GlEntryMd
        {
            get
            {
                if (_glEntry != null)
                    return _glEntry;

                var entryMd = EntityMetaDataManager.EntityMetaData(typeof(GlStatement));
                var resMd = EntityMetaDataManager.EntityMetaData(typeof(RcnBnkGlResult));
                var ent2ResMd = EntityMetaDataManager.EntityMetaData(typeof(RcnBnkGl2Gl));
                var acc2RecMd = EntityMetaDataManager.EntityMetaData(typeof(GlAccount2Rec));
                
                return _glEntry = new EntriesSumByAccSchema(entryMd.TableName, entryMd.PKName,
                                                        resMd.TableName, resMd.PKName,
                                                        ent2ResMd.TableName, ent2ResMd.PKName,
                                                        acc2RecMd.PKName);
            }
        }
       
        public string EntryTable { get; }
        public string EntryId { get; }
        public string ResTable { get;  }
        public string ResId { get; }
        public string Ent2ResTable { get; }
        public string Ent2ResId { get; }
        public string AccId { get;  }
    }
}
