/*
 * Flow loader for the day-position grid, where every column must be a CashDayPositionGridPeriod;
 * otherwise the casts throw InvalidCastException. Columns are matched to flows by account rather
 * than by date. The temp table pairs each column index with its account ids, the join goes through
 * ACCID, and the date filter is fixed to the first column's start date. The opening amounts are
 * read for the day before that date.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using System;
using System.Linq;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public class FlowDayPositionDataLoader: FlowCashDataLoader
    {
        #region Constructor
        public FlowDayPositionDataLoader(BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr) : base(config, loadAllRows, showCodeDescr)
        {
        }
        #endregion
        #region Methods
        //Helpers
        #region GetFilteredByAcc
        protected override IQueryable<CashFlow> GetFilteredByAcc(IQueryable<CashFlow> q, ICashGridPeriod date, string param)
        {
            if (date == null)
            {
                throw new ArgumentNullException(nameof(date));
            }
    
            // Keeps flows of any account listed in the column period passed in; param is not used.
            var accIds = ((CashDayPositionGridPeriod)date).Accounts.Select(a => a.Id).ToArray();
            return q.Where(c => accIds.Contains(c.Account.Id));
        }
        #endregion
        protected override decimal[] GetTotalAgr(bool loadFull)
        {
            var cfl = EntityMetaDataManager.EntityMetaData(ImpactType);
            var fcd = GetCodeMetadata();
            var acm = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
            var acc = EntityMetaDataManager.EntityMetaData(typeof(GeneralSetup.BL.AccountBase));
            var cur = EntityMetaDataManager.EntityMetaData(typeof(GeneralSetup.BL.Currency));
            // This relation gives the account's currency column, which is joined to the rate table
            // to convert each amount.
            var rel = acc.Relations.FirstOrDefault(x => x.Value.PropertyName == "Currency").Value;
    
            // With loadFull, the code and status filters are skipped.
            string codeFilter = loadFull
                ? ""
                : GetCodesSQLFilter(Codes) + " and " + GetStatusSQLFilter(null);
    
            // Unmatched periods are kept by "is null" and summed to 0 by ISNULL, so there is one
            // rounded row per period, in period order.
            var sql = $@"
SELECT ROUND(ISNULL(SUM({"AmountAgr".ToUpperInvariant()}*RT.AVG),0), {DecimalsNumber.ToStringInvariant()}) AS AMOUNT
FROM #CS_CPW_PERIOD PRD
    LEFT JOIN {cfl.TableName} CFL ON {GetPeriodsSQLJoinCondition()}
    LEFT JOIN {acc.TableName} ACC ON CFL.{acm.PKName} = ACC.{acc.PKName}
    LEFT JOIN #CS_CPW_RATE RT ON ACC.{rel.DBColName} COLLATE DATABASE_DEFAULT = RT.{cur.PKName} COLLATE DATABASE_DEFAULT
    LEFT JOIN {fcd.TableName} FCD ON CFL.{fcd.PKName} = FCD.{fcd.PKName}
WHERE CFL.{acm.PKName} is null or
    (CFL.{GetDateColName()} = {MiroLin.BL.SlidingDate.SlidingDateCalculator.ConvertDateToSQLDateStr(Columns[0].StartDate.AddDays(-1))}
    {codeFilter})
group by PRD.PERIOD_ID order by PRD.PERIOD_ID asc
";
            return ReadDecimalRows(sql, Columns.Count);
        }
    
        protected override string GetTempTablesSQL()
        {
            var sbInsert = PooledStringBuilder.Get(512);
            sbInsert.Append(@"
IF OBJECT_ID('tempdb..").Append(PERIODS_TMPTABLE)
                    .Append("') IS NOT NULL DROP TABLE ")
                    .Append(PERIODS_TMPTABLE)
                    .Append(@";
CREATE TABLE ").Append(PERIODS_TMPTABLE).Append(@" (
    PERIOD_ID SMALLINT NOT NULL,
    ACCID BIGINT NOT NULL  
);

INSERT INTO ")
                    .Append(PERIODS_TMPTABLE)
                    .Append(@"
VALUES ");

            // One row is written per column and account. For example, column 0 with accounts 5 and
            // 7 plus column 1 with account 5 gives (0,'5'),(0,'7'),(1,'5'), and the trailing comma
            // is trimmed afterwards.
            for (int i = 0; i < Columns.Count; i++)
            {
                foreach (var acc in ((CashDayPositionGridPeriod)Columns[i]).Accounts)
                {
                    sbInsert.Append('(')
                            .Append(i.ToStringInvariant())
                            .Append(", '")
                            .Append(acc.Id.ToStringInvariant())
                            .Append("'),");
                }
            }
            sbInsert = sbInsert.TrimEnd(',');
            sbInsert.Append(';');
    

            return PooledStringBuilder.GetStringAndRelease(sbInsert);
        }
        protected override string GetPeriodsSQLJoinCondition()
        {
            var acm = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));

            return "CFL." + acm.PKName + " = PRD.ACCID";
        }
        protected override string GetDateSQLFilter()
        {
            // Only Columns[0].StartDate is used, so every column is filtered to that same day.
            return $"and CFL.{GetDateColName()} = {MiroLin.BL.SlidingDate.SlidingDateCalculator.ConvertDateToSQLDateStr(Columns[0].StartDate)}";
        }

        #endregion
    }
}
