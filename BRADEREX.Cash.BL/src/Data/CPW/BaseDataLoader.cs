/*
 * Loads cash-flow amounts for a grid of date periods from SQL Server, multiplies them by currency
 * rates and rounds them, then totals them in memory. PrepareRates runs first: in one batch it
 * creates a temp table of ask, bid and average rates for each account currency and a temp table of
 * the periods, which LoadRawData, LoadRawAgrData and GetTotalAgr all join. LoadRawData fills
 * RawData with one row per period and grouping combination, and GetTotalByCodesByGroupings filters
 * those rows and sums them per period. Opening figures come from rows dated the day before the
 * first period, either summed in SQL by GetTotalAgr or loaded per account by LoadRawAgrData and
 * summed by GetTotalAgrByAcc. Derived classes supply the code table, the impact entity type and
 * several SQL fragments through overridable hooks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public abstract partial class BaseDataLoader<TStatusEnum>
        where TStatusEnum : struct, Enum
    {
        /// <summary>
        /// Names starting with # are session-local temporary tables in SQL Server; PrepareRates
        /// creates both and the queries here join them, so they must exist when those queries run.
        /// </summary>
        protected const string RATES_TMPTABLE = "#CS_CPW_RATE";
        protected const string PERIODS_TMPTABLE = "#CS_CPW_PERIOD";

        public abstract void PrepareImapactsForCube(DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Copies every setting from config; only a null config is rejected, and the members inside
        /// it are not checked here.
        /// </summary>
        protected BaseDataLoader(BaseDataLoaderConfig<TStatusEnum> config)
        {
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            this.Accounts = config.Accounts;
            this.Columns = config.Columns;
            this.DateType = config.DateType;
            this.Codes = config.Codes;
            this.Statuses = config.Statuses;
            this.Groupings = config.Groupings;
            this.RateProvider = config.RateProvider;
            this.DecimalsNumber = config.DecimalsNumber;
            this.RateType = config.RateType;
        }

        protected IReadOnlyCollection<Account2Cash> Accounts { get; }

        /// <summary>
        /// Used for date filtering and for converting period index (calculated in data source query) to period object.
        /// </summary>
        protected IList<ICashGridPeriod> Columns { get; }

        /// <summary>
        /// value date/trading date
        /// </summary>
        protected CashDateType DateType { get; }

        protected IReadOnlyList<string> Codes { get; }

        protected IList<TStatusEnum> Statuses { get; }

        protected IList<CashGridGrouping> Groupings { get; }

        protected ICurrencyRateProvider RateProvider { get; }

        protected int DecimalsNumber { get; }

        protected RateTypeOptions RateType { get; }

        /// <summary>
        /// Entity type whose table holds the impact rows, joined as CFL in every query; the queries
        /// read its metadata, so it has to be assigned before GetTotalAgr, LoadRawData or
        /// LoadRawAgrData run.
        /// </summary>
        protected Type ImpactType { get; set; }

        /// <summary>
        /// One row per period and grouping combination, filled by LoadRawData and read by
        /// GetTotalByCodesByGroupings.
        /// </summary>
        protected IList<CashGridRawData<TStatusEnum>> RawData { get; set; }

        /// <summary>
        /// Opening amounts per account, code and status, filled by LoadRawAgrData and read by
        /// GetTotalAgrByAcc.
        /// </summary>
        protected IList<CashGridRawData<TStatusEnum>> RawAgrData { get; set; }

        /// <summary>
        /// Metadata of the table joined as FCD, whose CODE column drives the code filters and the
        /// code grouping.
        /// </summary>
        protected abstract EntityMapMetaData GetCodeMetadata();

        /// <summary>
        /// Returns a one-element array with the opening total: AmountAgr times the average rate,
        /// summed over rows dated the day before the first period and rounded to DecimalsNumber
        /// places, 0 when no row matches. With loadFull false, only the configured codes plus
        /// SYSTECH and the configured statuses are kept, and SYSTECH rows pass whatever their
        /// status.
        /// </summary>
        protected virtual decimal[] GetTotalAgr(bool loadFull)
        {
            EntityMapMetaData cfmd = EntityMetaDataManager.EntityMetaData(this.ImpactType);
            EntityMapMetaData fmd = this.GetCodeMetadata();
            EntityMapMetaData acmd = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
            EntityMapMetaData admd = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
            EntityMapMetaData curmd = EntityMetaDataManager.EntityMetaData(typeof(Currency));
            EntityMapMetaDataRel currel = admd.Relations.FirstOrDefault(x => x.Value.PropertyName == "Currency").Value;

            // GetCodesSQLFilter already starts with "and ", so the result reads "and FCD.CODE ...
            // in (...) and (status test)" and can follow the date condition directly.
            string filter = loadFull ? string.Empty : this.GetCodesSQLFilter(this.Codes, true) + " and " + this.GetStatusSQLFilter(null);

            string cmd = $@"
SELECT ROUND(ISNULL(SUM({"AmountAgr".ToUpperInvariant()}*RT.AVG),0), {DecimalsNumber.ToStringInvariant()}) AS AMOUNT
FROM {cfmd.TableName} CFL
    JOIN {admd.TableName} ACC ON CFL.{acmd.PKName} = ACC.{admd.PKName}
    JOIN {RATES_TMPTABLE} RT ON ACC.{currel.DBColName} COLLATE DATABASE_DEFAULT = RT.{curmd.PKName} COLLATE DATABASE_DEFAULT
    LEFT JOIN {fmd.TableName} FCD ON CFL.{fmd.PKName} = FCD.{fmd.PKName}
WHERE CFL.{this.GetDateColName()} = {SlidingDateCalculator.ConvertDateToSQLDateStr(this.Columns[0].StartDate.AddDays(-1))}
    {filter}
";
            return this.ReadDecimals(cmd, 1);
        }

        /// <summary>
        /// Alias of the table supplying DIRECTION and the sub-category CODE column; the rate
        /// choice, MIN(DIRECTION) and the sub-category grouping all use it.
        /// </summary>
        protected virtual string GetDirectionTableAlias()
        {
            return "FCD";
        }

        /// <summary>
        /// Picks the date column matching DateType: VALUEDATE for value dates, TRNDATE for any
        /// other value.
        /// </summary>
        protected string GetDateColName()
        {
            return this.DateType switch
            {
                CashDateType.Value => "ValueDate".ToUpperInvariant(),
                _ => "TrnDate".ToUpperInvariant(),
            };
        }

        protected virtual string GetStatusColName()
        {
            return "Status".ToUpperInvariant();
        }

        /// <summary>
        /// Builds a parenthesised condition: a single status when one is given, otherwise the
        /// configured Statuses as an IN list. Rows whose code is SYSTECH pass either way. It refers
        /// to the FCD alias, so the query must join the code table under that name.
        /// </summary>
        protected string GetStatusSQLFilter(byte? status = null)
        {
            string filter = status != null
                ? "CFL." + this.GetStatusColName() + " = " + status.Value.ToStringInvariant()
                : "CFL." + this.GetStatusColName() + " in (" + string.Join(",", this.Statuses.Select(a => a.ToStringEnumVal()).ToArray()) + ")";

            return "(" + filter + " or FCD." + "Code".ToUpperInvariant() + " COLLATE DATABASE_DEFAULT = 'SYSTECH')";
        }

        /// <summary>
        /// Returns an IN condition on FCD.CODE prefixed with "and " so it can be appended to a
        /// WHERE clause. Example: codes A and O'B with includeSysCode give "and FCD.CODE COLLATE
        /// DATABASE_DEFAULT in ('A','O''B','SYSTECH')".
        /// </summary>
        protected virtual string GetCodesSQLFilter(IReadOnlyList<string> codes, bool includeSysCode = false)
        {
            if (codes == null)
            {
                throw new ArgumentNullException(nameof(codes));
            }

            IReadOnlyList<string> c1 = codes;
            if (includeSysCode)
            {
                // Union drops duplicates, so a list already holding SYSTECH keeps one copy.
                c1 = codes.Union(new[] { "SYSTECH" }).ToList();
            }

            // An empty list would produce "in ()", which SQL Server rejects; a single empty string
            // keeps the syntax valid.
            if (c1.Count == 0)
            {
                c1 = new List<string>() { string.Empty };
            }

            string filter = "FCD." + "Code".ToUpperInvariant() + " COLLATE DATABASE_DEFAULT in (" + string.Join(",", c1.Select(c => "'" + c?.Replace("'", "''") + "'").ToArray()) + ")";

            // CPW_BC_EMPTY stands for rows with no matching code row, where the LEFT JOIN yields
            // NULL, so listing it also admits FCD.CODE IS NULL.
            if (c1.Any(c => c == "CPW_BC_EMPTY"))
            {
                filter = $"(FCD.{"CODE"} is null or {filter})";
            }

            return "and " + filter;
        }

        protected virtual string GetDateSQLFilter()
        {
            return string.Empty;
        }

        protected virtual string GetCodeSQLJoin()
        {
            return string.Empty;
        }

        /// <summary>
        /// Reads the first result row and returns its first count columns as decimals, with NULL
        /// mapped to 0.
        /// </summary>
        protected decimal[] ReadDecimals(string sql, int count)
        {
            IDbCommand cmd = IocContainer.Get<ISessionHelper>().CreateCommand(sql).CreateDbCommand();
            using IDataReader r = cmd.ExecuteReader();
            r.Read();
            decimal[] result = new decimal[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = r.IsDBNull(i) ? decimal.Zero : r.GetDecimal(i);
            }

            return result;
        }

        /// <summary>
        /// Reads the first column of up to count rows in order; NULL values and rows the query does
        /// not return stay 0.
        /// </summary>
        protected decimal[] ReadDecimalRows(string sql, int count)
        {
            IDbCommand cmd = IocContainer.Get<ISessionHelper>().CreateCommand(sql).CreateDbCommand();
            using IDataReader r = cmd.ExecuteReader();
            decimal[] result = new decimal[count];
            for (int i = 0; r.Read() && i < count; i++)
            {
                result[i] = r.IsDBNull(0) ? decimal.Zero : r.GetDecimal(0);
            }

            return result;
        }

        /// <summary>
        /// Builds and runs one batch that recreates the rate table with one row per distinct
        /// currency of the accounts' master accounts, then recreates the period table from
        /// GetTempTablesSQL. The key column takes the Currency primary key name so the queries can
        /// join on it.
        /// </summary>
        protected void PrepareRates()
        {
            IModelHelper mhlp = IocContainer.Get<IModelHelper>();
            var curmd = EntityMetaDataManager.EntityMetaData(typeof(Currency));
            StringBuilder crsb = PooledStringBuilder.Get(512)
                .Append(@"
IF OBJECT_ID('tempdb..").Append(RATES_TMPTABLE).Append(@"') IS NOT NULL DROP TABLE ").Append(RATES_TMPTABLE).Append(@";
CREATE TABLE ").Append(RATES_TMPTABLE).Append(@" (
    ").Append(curmd.PKName).Append(@" NVARCHAR(3) NOT NULL,
    ASK DECIMAL(38, 17) NOT NULL,
    BID DECIMAL(38, 17) NOT NULL,
    AVG DECIMAL(38, 17) NOT NULL,
    PRIMARY KEY (").Append(curmd.PKName).Append(@")
);

INSERT INTO ").Append(RATES_TMPTABLE).Append(@"
VALUES ");

            foreach (Currency cur in this.Accounts.Select(x => x.Master.Currency).Distinct())
            {
                CurrencyRate rate = this.RateProvider.GetRate(cur);
                // Currency ids are quoted with doubled apostrophes; rates are written with
                // ToStringInvariant.
                crsb.Append("('").Append(cur.Id?.Replace("'", "''")).Append("', ").Append(rate.Ask.ToStringInvariant()).Append(", ")
                    .Append(rate.Bid.ToStringInvariant()).Append(", ").Append(rate.Avg.ToStringInvariant()).Append("),");
            }

            // Removes the comma after the last tuple before the INSERT is closed.
            crsb.TrimEnd(',');
            crsb.Append(';');
            crsb.Append(this.GetTempTablesSQL());
            mhlp.ExecuteSQL(PooledStringBuilder.GetStringAndRelease(crsb), true);
        }

        /// <summary>
        /// Returns SQL that recreates the period table with one row per column; PERIOD_ID is the
        /// column's index, which is how LoadRawData rows map back to Columns and how
        /// GetTotalByCodesByGroupings buckets them. Example: three columns give ids 0, 1 and 2.
        /// </summary>
        protected virtual string GetTempTablesSQL()
        {
            StringBuilder peribuilder = PooledStringBuilder.Get(512)
                .Append(@"
IF OBJECT_ID('tempdb..").Append(PERIODS_TMPTABLE).Append(@"') IS NOT NULL DROP TABLE ").Append(PERIODS_TMPTABLE).Append(@";
CREATE TABLE ").Append(PERIODS_TMPTABLE).Append(@" (
    PERIOD_ID SMALLINT NOT NULL,
    STARTDATE DATE NOT NULL,
    ENDDATE DATE NOT NULL,
    PRIMARY KEY (PERIOD_ID)
);

INSERT INTO ").Append(PERIODS_TMPTABLE).Append(@"
VALUES ");
            for (int i = 0; i < this.Columns.Count; i++)
            {
                peribuilder.Append('(').Append(i.ToStringInvariant()).Append(", ")
                    .Append(SlidingDateCalculator.ConvertDateToSQLDateStr(this.Columns[i].StartDate)).Append(", ")
                    .Append(SlidingDateCalculator.ConvertDateToSQLDateStr(this.Columns[i].EndDate)).Append("),");
            }

            peribuilder = peribuilder.TrimEnd(',');
            peribuilder.Append(';');
            return PooledStringBuilder.GetStringAndRelease(peribuilder);
        }

        /// <summary>
        /// Amount expression summed per period: AMOUNTC plus AMOUNTD.
        /// </summary>
        protected virtual string GetAmountSQLSelect()
        {
            return $"({"AmountC".ToUpperInvariant()} + {"AmountD".ToUpperInvariant()})";
        }

        /// <summary>
        /// BETWEEN is inclusive, so a row dated on a period's start or end date falls in that
        /// period.
        /// </summary>
        protected virtual string GetPeriodsSQLJoinCondition()
        {
            return "CFL." + this.GetDateColName() + " between PRD.STARTDATE and PRD.ENDDATE";
        }

        /// <summary>
        /// Loads one row per period and dimension combination into RawData, replacing any earlier
        /// list; a period with no matching rows produces no row.
        /// </summary>
        public virtual void LoadRawData()
        {
            EntityMapMetaData cfmd = EntityMetaDataManager.EntityMetaData(this.ImpactType);
            EntityMapMetaData fmd = this.GetCodeMetadata();
            EntityMapMetaData acmd = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
            EntityMapMetaData admd = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
            EntityMapMetaData curmd = EntityMetaDataManager.EntityMetaData(typeof(Currency));
            EntityMapMetaDataRel currel = admd.Relations.FirstOrDefault(x => x.Value.PropertyName == "Currency").Value;

            // With ask/bid rates, SYSTECH rows use the average, rows whose direction is 1 use the
            // bid and all others, including a NULL direction, use the ask; any other rate type
            // uses the average.
            string rateField = this.RateType == RateTypeOptions.AskBid
                ? $@"
        (CASE
            WHEN FCD.{"Code".ToUpperInvariant()} COLLATE DATABASE_DEFAULT = 'SYSTECH' THEN RT.AVG
            WHEN {this.GetDirectionTableAlias()}.DIRECTION = 1 THEN RT.BID
            ELSE RT.ASK
        END)
"
                : "RT.AVG";

            // GetDimensionsSQL is emitted in both SELECT and GROUP BY; both calls build the same
            // text from Groupings, so every selected dimension is also grouped.
            string cmd = $@"
SELECT
    PRD.PERIOD_ID
    ,ROUND(ISNULL(SUM(
        {this.GetAmountSQLSelect()}*{rateField}
    ),0), {DecimalsNumber.ToStringInvariant()}) AS AMOUNT
    ,MIN({this.GetDirectionTableAlias()}.DIRECTION)
    {this.GetDimensionsSQL()}
FROM {PERIODS_TMPTABLE} PRD
    JOIN {cfmd.TableName} CFL ON {this.GetPeriodsSQLJoinCondition()}
    JOIN {admd.TableName} ACC ON CFL.{acmd.PKName} = ACC.{admd.PKName}
    JOIN {RATES_TMPTABLE} RT ON ACC.{currel.DBColName} COLLATE DATABASE_DEFAULT = RT.{curmd.PKName} COLLATE DATABASE_DEFAULT
    LEFT JOIN {fmd.TableName} FCD ON CFL.{fmd.PKName} = FCD.{fmd.PKName}
    {this.GetCodeSQLJoin()}
WHERE {this.GetStatusSQLFilter(null)}
    {this.GetCodesSQLFilter(this.Codes)}
    {this.GetDateSQLFilter()}
group by PRD.PERIOD_ID
    {this.GetDimensionsSQL()}
order by PRD.PERIOD_ID asc
";
            this.RawData = new List<CashGridRawData<TStatusEnum>>();
            using IDataReader r = IocContainer.Get<ISessionHelper>().CreateCommand(cmd).ExecuteReader();
            while (r.Read())
            {
                int ord = 0;
                // A NULL direction, as when no code row joined, becomes 0.
                CashGridRawData<TStatusEnum> cd = new()
                {
                    Period = r.GetInt16(ord),
                    Amount = r.GetDecimal(++ord),
                    Direction = (TrxDirection)(!r.IsDBNull(++ord) ? r.GetByte(ord) : 0),
                };
                // ord is now 2, the last ordinal read; FillDimensionsData pre-increments before
                // each read.
                this.FillDimensionsData(r, cd, ord);
                this.RawData.Add(cd);
            }
        }

        /// <summary>
        /// Reads one column per grouping after index, in the order GetDimensionsSQL emitted them,
        /// and returns the ordinal of the last column read so an override can continue from there.
        /// Grouping types without a case consume no column, matching GetDimensionsSQL.
        /// </summary>
        protected virtual int FillDimensionsData(IDataReader r, CashGridRawData<TStatusEnum> item, int index)
        {
            if (r == null)
            {
                throw new ArgumentNullException(nameof(r));
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            for (int i = 0; i < this.Groupings.Count; i++)
            {
                switch (this.Groupings[i].Type)
                {
                    case CashGridGroupingType.Code:
                        // A NULL code becomes the CPW_BC_EMPTY marker, which the code filters
                        // recognise.
                        item.Code = r.IsDBNull(++index) ? "CPW_BC_EMPTY" : r.GetString(index);
                        break;
                    case CashGridGroupingType.SubCategory:
                        item.CatCode = r.IsDBNull(++index) ? null : r.GetString(index);
                        break;
                    case CashGridGroupingType.Status:
                        // Status is read as a byte, so the column must be a SQL tinyint.
                        item.Status = (TStatusEnum)Enum.ToObject(typeof(TStatusEnum), r.GetByte(++index));
                        break;
                }
            }

            return index;
        }

        protected virtual string GetDimensionsSQL()
        {
            StringBuilder result = PooledStringBuilder.Get(512);
            for (int i = 0; i < this.Groupings.Count; i++)
            {
                switch (this.Groupings[i].Type)
                {
                    case CashGridGroupingType.Code:
                        result.Append(",FCD.CODE");
                        break;
                    case CashGridGroupingType.SubCategory:
                        result.Append(',').Append(this.GetDirectionTableAlias()).Append(".CODE");
                        break;
                    case CashGridGroupingType.Status:
                        result.Append(",CFL.").Append(this.GetStatusColName());
                        break;
                }
            }

            return PooledStringBuilder.GetStringAndRelease(result);
        }

        /// <summary>
        /// Filters RawData by codes, the param hook and the first groupingLevel grouping keys, then
        /// sums amounts per period index; reverseSign negates each total. Example: rows (period 0,
        /// 10), (0, 5), (2, -3) with three columns give [15, 0, -3], or [-15, 0, 3] reversed.
        /// </summary>
        protected IReadOnlyList<decimal> GetTotalByCodesByGroupings(IReadOnlyList<string> codes, string param, int groupingLevel, string[] groupingKeys, bool reverseSign = false)
        {
            decimal[] result = new decimal[this.Columns.Count];
            IQueryable<CashGridRawData<TStatusEnum>> q = this.GetFilteredByCodes(this.RawData.AsQueryable(), codes);
            q = this.GetFilteredByParam(q, param);
            q = this.GetFilteredByGroupings(q, groupingLevel, groupingKeys);
            // Materialised once so each period pass scans the filtered list instead of reapplying
            // the filters.
            List<CashGridRawData<TStatusEnum>> q2 = q.ToList();
            for (int i = 0; i < this.Columns.Count; i++)
            {
                result[i] = q2.Where(x => x.Period == i).Sum(x => x.Amount);
                if (reverseSign)
                {
                    result[i] *= decimal.MinusOne;
                }
            }

            return result;
        }

        /// <summary>
        /// Exact match on Code; rows without a code carry CPW_BC_EMPTY, so codes must include that
        /// marker for them to count.
        /// </summary>
        protected virtual IQueryable<CashGridRawData<TStatusEnum>> GetFilteredByCodes(IQueryable<CashGridRawData<TStatusEnum>> q, IReadOnlyList<string> codes)
        {
            return q.Where(c => codes.Contains(c.Code));
        }

        /// <summary>
        /// Hook for derived loaders; the base keeps all rows and ignores param.
        /// </summary>
        protected virtual IQueryable<CashGridRawData<TStatusEnum>> GetFilteredByParam(IQueryable<CashGridRawData<TStatusEnum>> q, string param)
        {
            return q;
        }

        /// <summary>
        /// Keeps the rows whose value of each of the first groupingLevel groupings is the matching
        /// key, reading the column FillDimensionsData filled for that grouping.
        /// </summary>
        protected IQueryable<CashGridRawData<TStatusEnum>> GetFilteredByGroupings(IQueryable<CashGridRawData<TStatusEnum>> q, int groupingLevel, string[] groupingKeys)
        {
            if (groupingKeys == null)
                throw new ArgumentNullException(nameof(groupingKeys));
            // groupingKeys needs at least groupingLevel entries, and groupingLevel must not exceed
            // Groupings.Count, or indexing throws.
            for (var i = 0; i < groupingLevel; i++)
            {
                // Declared inside the loop so each Where lambda captures its own key.
                var key = groupingKeys[i];
                switch (this.Groupings[i].Type)
                {
                    case CashGridGroupingType.Code:
                        q = q.Where(x => x.Code == key);
                        break;
                    case CashGridGroupingType.SubCategory:
                        q = q.Where(x => x.CatCode == key);
                        break;
                    case CashGridGroupingType.Status:
                        // Enum.Parse accepts a member name or a numeric value and throws on any
                        // other text.
                        var status = (TStatusEnum)Enum.Parse(typeof(TStatusEnum), key);
                        q = q.Where(x => x.Status.Equals(status));
                        break;
                }
            }
            return q;
        }

        /// <summary>
        /// Loads opening amounts for the day before the first period, grouped by account code, code
        /// and status with no code or status filter, so GetTotalAgrByAcc can apply either filter in
        /// memory.
        /// </summary>
        protected virtual void LoadRawAgrData()
        {
            EntityMapMetaData cfmd = EntityMetaDataManager.EntityMetaData(this.ImpactType);
            EntityMapMetaData fmd = this.GetCodeMetadata();
            EntityMapMetaData acmd = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
            EntityMapMetaData admd = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
            EntityMapMetaData curmd = EntityMetaDataManager.EntityMetaData(typeof(Currency));
            EntityMapMetaDataRel currel = admd.Relations.First(x => x.Value.PropertyName == "Currency").Value;

            string cmd = $@"
SELECT ROUND(ISNULL(SUM({"AmountAgr".ToUpperInvariant()}*RT.AVG),0), {DecimalsNumber.ToStringInvariant()}) AS AMOUNT
    , ACC.CODE, FCD.CODE, CFL.STATUS
FROM {cfmd.TableName} CFL
    JOIN {admd.TableName} ACC ON CFL.{acmd.PKName} = ACC.{admd.PKName}
    JOIN {RATES_TMPTABLE} RT ON ACC.{currel.DBColName} COLLATE DATABASE_DEFAULT = RT.{curmd.PKName} COLLATE DATABASE_DEFAULT
    LEFT JOIN {fmd.TableName} FCD ON CFL.{fmd.PKName} = FCD.{fmd.PKName}
WHERE CFL.{this.GetDateColName()} = {SlidingDateCalculator.ConvertDateToSQLDateStr(this.Columns[0].StartDate.AddDays(-1))}
GROUP BY ACC.CODE, FCD.CODE, CFL.STATUS
";
            this.RawAgrData = new List<CashGridRawData<TStatusEnum>>();
            using IDataReader r = IocContainer.Get<ISessionHelper>().CreateCommand(cmd).ExecuteReader();
            while (r.Read())
            {
                int ord = 0;
                CashGridRawData<TStatusEnum> cd = new()
                {
                    Amount = r.GetDecimal(ord),
                    Account = r.GetString(++ord),
                    Code = r.IsDBNull(++ord) ? "CPW_BC_EMPTY" : r.GetString(ord),
                    Status = (TStatusEnum)Enum.ToObject(typeof(TStatusEnum), r.GetByte(++ord)),
                };
                this.RawAgrData.Add(cd);
            }
        }

        /// <summary>
        /// Sums RawAgrData for one account; unless loadFull, it applies in memory the same rule
        /// GetTotalAgr uses in SQL: configured codes plus SYSTECH, and configured statuses or a
        /// SYSTECH code. No matching rows sum to 0.
        /// </summary>
        protected decimal GetTotalAgrByAcc(string accCode, bool loadFull)
        {
            IQueryable<CashGridRawData<TStatusEnum>> q = this.RawAgrData.AsQueryable().Where(x => x.Account == accCode);
            {
                if (!loadFull)
                {
                    List<string> codes = this.Codes.Union(new[] { "SYSTECH" }).ToList();
                    q = this.GetFilteredByCodes(q, codes);
                    q = q.Where(c => this.Statuses.Contains(c.Status) || c.Code == "SYSTECH");
                }
            }

            return q.Sum(x => x.Amount);
        }
    }
}
