/*
 * Loads balance-sheet-note rows for a filter in two SQL Server batches inside one session
 * transaction, then passes them to BalanceSheetNotesTreeBuilder. The first batch copies the
 * matching transactions of each type from ParseDimensionForTrnTypes into the
 * #CombinedDiBalanceTrns temp table. If that reports nothing inserted, the load stops with an
 * empty result. The second batch collects each transaction's payment schedule into a table
 * variable, sums amortization per date step, and derives an outstanding amount and a bid/ask
 * coefficient. GetResults then maps that output by column ordinal. The _dbNames and
 * _dimensionManagment fields are rebuilt on every ReadData call and feed both batches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    public class BalanceSheetNotesLoader
        : DiOutstandingLoaderBase<BalanceSheetNotesFilter,
     BalanceSheetNotesDto,
     BalanceSheetNotesStructure,
     BalanceSheetNotesValueObject,
     BalanceSheetNotesRights>
    {
        public BalanceSheetNotesLoader(ISessionHelper ses) : base(ses)
        {
        }

        protected override IReadOnlyCollection<BalanceSheetNotesDto> ReadData(BalanceSheetNotesFilter filter,
                                                                        BalanceSheetNotesStructure structure,
                                                                        IReadOnlyCollection<Expression<Func<BalanceSheetNotesDto, object>>> requiredFields,
                                                                        int page, int pageSize, out long count)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            // Both managers are recreated per call. InsertIntoStmnt later re-points _dbNames at
            // each transaction type in turn, and _dimensionManagment reads its database column
            // names lazily from that same instance.
            this._dbNames = new DiOutstandingDbFieldsManagment();
            _dimensionManagment = new BalanceTrnFieldsManagment(filter, this._dbNames);

            using (_ses.BeginTransaction())
            {
                // Moves the at-date one day later and writes it back into the filter itself. For a
                // user date D, the schedule and period queries see D+1, and CreateQueryForScheduls
                // steps back to D for the outstanding lookups.
                if (filter.IncludeAmortizationAtDate)
                {
                    filter.ATDate = DiDataLoaderHelper.ParseDateFromFilter(filter.ATDate).AddDays(1).ToString(BaseLocalizationHelper.CSharpDateFormat);
                }

                var (temporatyForTrnAlias, hasData) = GetAliasFromTempTable(filter);

                // An empty selection returns an empty array with count 0 before any rate table or
                // schedule query is built.
                if (!hasData)
                {
                    count = 0;
                    return Enumerable.Empty<BalanceSheetNotesDto>().ToArray();
                }

                var ratesTemporaryAlias = CreateRateTempTable(filter, temporatyForTrnAlias);
                var sqlForSchedules = CreateQueryForScheduls(filter, temporatyForTrnAlias, ratesTemporaryAlias, filter.IncludeAmortizationAtDate);
                var ptrbParser = GetUsedPtrBIdsWithCode(temporatyForTrnAlias);
                // One more value than date steps is read per row, matching the PERIOD columns plus
                // the trailing AFTER_PERIODS column from BSNPeriodsManagment. If the two counts
                // differ, the ordinals read in GetResults no longer line up.
                var data = GetResults(sqlForSchedules, ptrbParser, filter.DateSteps.Count + 1);
                // The count is of flat rows read, not of nodes in the tree returned below.
                count = data.Count;

                return new BalanceSheetNotesTreeBuilder().BuildTree(data,
                                                                   filter.Dimension.ToList(),
                                                                   filter.ReportCcy,
                                                                   filter.ReferenceCcy,
                                                                   filter.QuotationPlace,
                                                                   filter.DateSteps.Count + 1,
                                                                   filter.SwitchToChart,
                                                                   filter.InvMinusFin,
                                                                   filter.PercentageDisplay,
                                                                   filter.TotalOnlyDisplay);
            }
        }

        /// <summary>
        /// Reads each row by fixed ordinal, so the column order in GetCalculatedCollumns must stay
        /// in step: 0 to 18 are transaction fields, 19 OUTSTANDING, 20 MARGIN, 21 QP_KOOF and 22
        /// onward the period sums.
        /// </summary>
        private IReadOnlyCollection<BalanceSheetNotesValueObject> GetResults(string sql, Dictionary<int, string> ptrbParser, int periodsCount)
        {
            var cmd = _ses.CreateCommand(sql);
            var result = new List<BalanceSheetNotesValueObject>();

            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // QP_KOOF is the rate row's BID for financing rows and ASK otherwise. It
                    // scales the outstanding amount, the transaction amount and every period value
                    // but not the rate value or margin, so an outstanding of 1000 with a
                    // coefficient of 1.2 is stored as 1200.
                    decimal qpCoof = reader.GetDecimal(21);
                    decimal outstanding = reader.GetDecimal(19) * qpCoof;

                    // Party columns hold integer ids that are turned into codes through
                    // ptrbParser, and an id absent from that map makes the Dictionary indexer
                    // throw KeyNotFoundException. Dates are shifted from UTC to user time and
                    // formatted with the user's short date pattern under the invariant culture. An
                    // ISFINANCING of true gives Financing and false gives Investment.
                    var item = new BalanceSheetNotesValueObject
                    {
                        Id = reader.GetInt64(0),
                        TrxNumber = reader.GetString(1),
                        TrxCode = reader.GetString(2),
                        Description = DiDataLoaderHelper.GetDbNullOrSpecificValue(reader, (x, i) => x.GetString(i), 3),
                        Company = DiDataLoaderHelper.GetDbNullOrSpecificValue(reader, (x, i) => ptrbParser[x.GetInt32(i)], 4),
                        RateType = (RateType?)reader.GetByte(5),
                        Periodicity = (TrnPeriodicity?)reader.GetByte(6),
                        StartDate = reader.GetDateTime(7).FromUTCToUserDateTime().ToString(LocalizationHelper.CurrentUserCultureInfo.DateTimeFormat.ShortDatePattern, System.Globalization.CultureInfo.InvariantCulture),
                        EndDate = reader.GetDateTime(8).FromUTCToUserDateTime().ToString(LocalizationHelper.CurrentUserCultureInfo.DateTimeFormat.ShortDatePattern, System.Globalization.CultureInfo.InvariantCulture),
                        TrxCurrency = new Currency { Id = reader.GetString(9), DecimalsNumber = reader.GetByte(10) },
                        TrxAmount = reader.GetDecimal(11) * qpCoof,
                        Counterparty = DiDataLoaderHelper.GetDbNullOrSpecificValue(reader, (x, i) => ptrbParser[x.GetInt32(i)], 12),
                        IntermediaryCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(reader, (x, i) => ptrbParser[x.GetInt32(i)], 13),
                        PortfolioCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(reader, (x, i) => x.GetString(i), 14),
                        FolderCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(reader, (x, i) => x.GetString(i), 15),
                        Category = (reader.GetBoolean(16) == true ? DITransactionCategory.Financing : DITransactionCategory.Investment),
                        SubCategory = (DITransactionSubCategory)reader.GetByte(17),
                        RateValue = reader.GetDecimal(18),
                        OPAmount = outstanding,
                        Margin = reader.GetDecimal(20),
                    };

                    // Period sums start at ordinal 22. A period with no schedule rows arrives as
                    // SQL NULL and goes through GetDbNullOrSpecificValue before being scaled.
                    for (int i = 0; i < periodsCount; i++)
                    {
                        var val = DiDataLoaderHelper.GetDbNullOrSpecificValue(reader, (x, j) => x.GetDecimal(j) * qpCoof, i + 22);
                        item.Periods.Add(val);
                    }

                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Drops any earlier #CombinedDiBalanceTrns in the session, recreates it with the fixed
        /// columns plus one column per kept dimension, and fills it in the same batch. containsData
        /// is true when ExecuteNonQuery reports a non-zero count.
        /// </summary>
        private (string temporaryTableAlias, bool containsData) GetAliasFromTempTable(BalanceSheetNotesFilter filter)
        {
            // Each dimension adds a fragment such as ",[COMPANY] [INT]". The same FillQuery order
            // is reused for the INSERT column list and the SELECT aliases.
            var aditionalCollumns = _dimensionManagment.FillQuery(x => $",{x.TempTableColumnName} {x.SqlColumnType}", "\n    ");

            var sql = $@"IF(OBJECT_ID('tempdb..#CombinedDiBalanceTrns') IS NOT NULL) DROP TABLE #CombinedDiBalanceTrns
      CREATE TABLE #CombinedDiBalanceTrns (
          [ID] [BIGINT] NOT NULL PRIMARY KEY
          ,[CODE] [NVARCHAR](255)
          ,[NUMBER] [CHAR](18)
          ,[ISFINANCING] [BIT]
          ,[TRN_TYPE] [TINYINT]
          ,[PERIODICITY] [TINYINT] 
          ,[STARTDATE] [DATETIME]
          ,[ENDDATE] [DATETIME]
          ,[RATE_TYPE] [TINYINT]
          ,[CUR_ID] [nvarchar](3)
          ,[DECIMAL_CURR] [TINYINT]
          ,[TRN_AMOUNT] [DECIMAL](25,10)
          ,[DESCRIPTION] [NVARCHAR](255)
          ,[RATE_VALUE] [NUMERIC](20, 6)
          ,[MARGIN] [NUMERIC](20, 6)
          {aditionalCollumns}
      )
      ";

            sql += this.InstertValuesInTtSQl("#CombinedDiBalanceTrns", filter);

            var result = _ses.CreateCommand(sql).ExecuteNonQuery() != 0;
            return ("#CombinedDiBalanceTrns", result);
        }

        /// <summary>
        /// Builds one INSERT whose source is the UNION of one SELECT per transaction type. Its
        /// column list must match InsertIntoStmnt's SELECT position for position, including the
        /// dimension columns.
        /// </summary>
        private string InstertValuesInTtSQl(string tTalias, BalanceSheetNotesFilter filter)
        {
            var trnTypes = this.ParseDimensionForTrnTypes(filter.SubCategories.AsReadOnlyCollection(), filter.Categories.AsReadOnlyCollection());
            var aditionalCollumnsInsert = _dimensionManagment.FillQuery(x => $",{x.TempTableColumnName}", string.Empty);

            var result = $"INSERT INTO {tTalias} ([ID],[CODE],[NUMBER],[ISFINANCING],[TRN_TYPE],[PERIODICITY],[STARTDATE],[ENDDATE],[RATE_TYPE],[CUR_ID],[DECIMAL_CURR],[TRN_AMOUNT],[DESCRIPTION],[RATE_VALUE],[MARGIN]\n{aditionalCollumnsInsert})\n\n";
            List<string> inserts = new List<string>();

            foreach (var (trnType, _) in trnTypes)
            {
                inserts.Add(this.InsertIntoStmnt(trnType, filter));
            }

            return result + string.Join("UNION\n\n", inserts);
        }

        /// <summary>
        /// InitColumnsNamesByType must run first, because every _dbNames property read below and
        /// the lazy dimension names in aditionalCollumnsInsert resolve against the type set here.
        /// </summary>
        private string InsertIntoStmnt(Type trnType, BalanceSheetNotesFilter filter)
        {
            this._dbNames.InitColumnsNamesByType(trnType);

            var trnTableData = DiDataLoaderHelper.GetTableMetaData(trnType);
            var transactionType = DiDataLoaderHelper.GetTableMetaData(typeof(DITransactionType));
            var trnTpAlias = "trnTp";
            var aditionalCollumnsInsert = _dimensionManagment.FillQuery(x => $",[{x.DbCollName()}] AS {x.TempTableColumnName}", "\n\t");
            var currencyData = DiDataLoaderHelper.GetTableMetaData(typeof(Currency));
            var currenciesAlias = "curr";
            // The financing flag and type code are written as literals, so all rows from this
            // SELECT share one ISFINANCING and TRN_TYPE. Type code 5 also sets the third argument
            // of GetWhereStatementForTrn.
            var (isFin, trnType_) = GetDistributionForFinancingByTrnType(trnType);

            // The subclass table joins on the primary key, the transaction type table supplies
            // CODE through GNRLTYPE, and the currency table supplies the decimals count. Being
            // inner joins, they drop transactions lacking any of those rows.
            return $@"SELECT [{trnTableData.PKName}] AS ID,
        [{trnTpAlias}].[{this._dbNames.CODE}] AS [CODE],
        [{this._dbNames.TRNNUMBER}] AS [NUMBER],
        {isFin.ToStringInvariant()} AS [ISFINANCING],
        {trnType_.ToStringInvariant()} AS [TRN_TYPE],
        [{this._dbNames.PERIODICITY}] AS [PERIODICITY],
        [{this._dbNames.STARTDATE}] AS [STARTDATE],
        [{this._dbNames.ENDDATE}] AS [ENDDATE],
        [{this._dbNames.RATETYPE}] AS [RATE_TYPE],
        [{this._dbNames.TRNCURRECY}] AS [CUR_ID],
        [{currenciesAlias}].[{this._dbNames.DECIMALSNUMBER}] AS [DECIMAL_CURR],
        [{this._dbNames.TRNAMOUNT}] AS [TRN_AMOUNT],
        [{this._dbNames.DESCRIPTION}] AS [DESCRIPTION],
        [{this._dbNames.RATE}] AS [RATE_VALUE],
        [{this._dbNames.MARGIN}] AS [MARGIN]
        {aditionalCollumnsInsert}
FROM {trnTableData.TableName}
JOIN {this._dbNames._subClassMapData.TableName} AS subTable ON {this._dbNames._subClassMapData.PKName} = {trnTableData.PKName}
JOIN {transactionType.TableName} AS {trnTpAlias} ON [{trnTpAlias}].[{transactionType.PKName}] = [{this._dbNames.GNRLTYPE}]
JOIN {currencyData.TableName} AS {currenciesAlias} ON [{currenciesAlias}].[{currencyData.PKName}] = [{this._dbNames.TRNCURRECY}]
WHERE {this.GetWhereStatementForTrn(filter, trnTableData.PKName, trnType_ == 5, true)}
";
        }

        /// <summary>
        /// Builds the second batch: a table variable of schedule rows for every transaction in the
        /// temp table, the period table variable, then the final SELECT.
        /// </summary>
        private string CreateQueryForScheduls(BalanceSheetNotesFilter filter, string schdlAlias, string ratesAlias, bool includeEndDate)
        {
            StringBuilder builder = PooledStringBuilder.Get(512);
            var schdTableData = DiDataLoaderHelper.GetTableMetaData(typeof(PaymentScheduleBase));
            var schdTableAlias = "schd";

            var trnTypes = this.ParseDimensionForTrnTypes(filter.SubCategories.AsReadOnlyCollection(), filter.Categories.AsReadOnlyCollection());

            var atDate = DiDataLoaderHelper.ParsePlainDateFromFilterToSql(filter.ATDate);
            var atDateOutsatnding = atDate;

            // ReadData has already added a day here, so the outstanding date steps back to the
            // user's date while atDate keeps the later one.
            if (filter.IncludeAmortizationAtDate)
            {
                var tempDate = DiDataLoaderHelper.ParseDateFromFilter(filter.ATDate);
                tempDate = tempDate.AddDays(-1);
                atDateOutsatnding = DiDataLoaderHelper.ParsePlainDateFromFilterToSql(tempDate.ToString(BaseLocalizationHelper.CSharpDateFormat));
            }

            for (int i = 0; i < trnTypes.Count; i++)
            {
                var trnTableData = DiDataLoaderHelper.GetTableMetaData(trnTypes.ElementAt(i).Item1);
                var schdItemsTableData = DiDataLoaderHelper.GetTableMetaData(trnTypes.ElementAt(i).Item2);

                // Lists, per type, the schedule ids in its schedule-items table whose transaction
                // is in the temp table. " UNION " is placed only between entries.
                builder.Append($"SELECT {schdTableData.PKName} AS {schdTableData.PKName}, {trnTableData.PKName} AS TRN_ID\r\n" +
                               $"FROM {schdItemsTableData.TableName}\r\n" +
                               $"WHERE {trnTableData.PKName} IN (SELECT ID FROM {schdlAlias})\r\n");

                if (trnTypes.Count - 1 != i)
                {
                    builder.AppendLine(" UNION ");
                }
            }

            // GetStringAndRelease returns the pooled builder, so the builder is not touched after
            // this. Joining to the PaymentScheduleBase table fetches the maturity date,
            // amortization, principal and initial amount for each schedule id.
            var sqlTableVariable = "DECLARE @TrnUnionSchedule TABLE\r\n(\r\n    [TRN_ID] BIGINT\r\n    ,[MATURITYDATE] DATETIME\r\n" +
                                    "    ,[AMORTIZATION] DECIMAL(20, 4)\r\n    ,[PRINCIPAL] DECIMAL(20, 4)\r\n    ,[INITIAL] DECIMAL(20, 4)\r\n)\r\n" +
                                    "INSERT INTO @TrnUnionSchedule\r\nSELECT [TRN_ID]\r\n    ,[MATURITYDATE]\r\n    ,[AMORTIZATION]\r\n    ,[PRINCIPAL]\r\n" +
                                    "    ,[INITIAL]\r\nFROM\r\n    (\r\n    " + builder.GetStringAndRelease() + "    ) AS schdUnTrn\r\n" +
                                    $"JOIN {schdTableData.TableName} AS {schdTableAlias} ON {schdTableAlias}.{schdTableData.PKName} = schdUnTrn.{schdTableData.PKName}";

            var tableVariableName = "@TrnUnionSchedule";

            var periodManagment = new BSNPeriodsManagment(filter, tableVariableName, "AMORTIZATION", "MATURITYDATE", includeEndDate);
            var (sqlForPeriods, periodsTmpTable) = periodManagment.BuildQuery(schdlAlias);

            // periodManagment._colNames is set only by BuildQuery, so that call must come first.
            var payment = GetCalculatedCollumns(atDate, atDateOutsatnding, schdlAlias, ratesAlias, sqlTableVariable, tableVariableName, periodsTmpTable, sqlForPeriods, periodManagment._colNames);

            return payment;

        }

        /// <summary>
        /// Transactions lacking a period row or a rate row for their currency fall out through the
        /// inner joins.
        /// </summary>
        private string GetCalculatedCollumns(string atDate,
                                             string atDateForInitial,
                                             string tempTableForTrnAlias,
                                             string ratesTableAlias,
                                             string sqlTableVariable,
                                             string tableVariableName,
                                             string periodsTmpTable,
                                             string sqlForPeriods,
                                             IList<string> aditionalCollumns)
        {
            var currTableMetada = DiDataLoaderHelper.GetTableMetaData(typeof(Currency));

            // For TRN_TYPE 5, OUTSTANDING is the principal of the first schedule row maturing on
            // or after the outstanding date, once the outer row's STARTDATE has passed. For other
            // types it is 0 before the first maturity. After the last maturity with positive
            // INITIAL, it is the principal of the next row maturing on or after atDate. Otherwise
            // it is the running INITIAL sum, so with 500 at M1, 300 at M2 and a date between them
            // the result is 500. NULL becomes 0.
            return $@"
{sqlTableVariable}

{sqlForPeriods}

SELECT [ID]
    ,[NUMBER]
    ,[CODE]
    ,[DESCRIPTION]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.Company)}[COMPANY]
    ,[RATE_TYPE]
    ,[PERIODICITY]
    ,[STARTDATE]
    ,[ENDDATE]
    ,{"trnT"}.[CUR_ID]
    ,[DECIMAL_CURR]
    ,[TRN_AMOUNT]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.CounterParty)}[CNTRPRTY]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.Intermediary)}[INTRMDR]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.Portfolio)}[PORTFOLIO]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.Folder)}[FOLDER_CODE]
    ,[ISFINANCING]
    ,[TRN_TYPE]
    ,[RATE_VALUE]
    ,COALESCE(IIF([TRN_TYPE] = {5}, (SELECT TOP 1 [PRINCIPAL]
        FROM {tableVariableName}
        WHERE [MATURITYDATE] >= {atDateForInitial} AND {atDateForInitial} >= [STARTDATE]
        AND [TRN_ID] = {"trnT"}.[ID]
        ORDER BY [MATURITYDATE]) ,IIF({atDateForInitial} >= (SELECT TOP 1 [MATURITYDATE] 
        FROM {tableVariableName}
        WHERE [TRN_ID] = {"trnT"}.[ID]
        ORDER BY [MATURITYDATE]), IIF({atDateForInitial} >= (SELECT TOP 1 [MATURITYDATE] 
        FROM {tableVariableName}
        WHERE [TRN_ID] = {"trnT"}.[ID] AND [INITIAL] > 0
        ORDER BY [MATURITYDATE] DESC),(SELECT TOP 1 [PRINCIPAL] 
        FROM {tableVariableName}
        WHERE [MATURITYDATE] >= {atDate}
        AND [TRN_ID] = {"trnT"}.[ID]
        ORDER BY [MATURITYDATE]) ,COALESCE((SELECT SUM([INITIAL]) 
        FROM {tableVariableName}
        WHERE [MATURITYDATE] <= {atDateForInitial}
        AND [TRN_ID] = {"trnT"}.[ID]),0)), 0)),0) AS [OUTSTANDING]
    ,[MARGIN]
    ,IIF({"trnT"}.[ISFINANCING] = 1, {"rateT"}.[BID], {"rateT"}.[ASK]) AS [QP_KOOF]
    ,{string.Join("\n\t,", aditionalCollumns)}
FROM {tempTableForTrnAlias} AS {"trnT"}
JOIN {periodsTmpTable} AS {"perT"} ON {"trnT"}.[ID] = {"perT"}.[TRN_ID]
JOIN {ratesTableAlias} AS {"rateT"} ON {"rateT"}.[{currTableMetada.PKName}] = {"trnT"}.[CUR_ID]";
        }

        private class BSNPeriodsManagment : BalanceStepsManager
        {
            /// <summary>
            /// Null until BuildQuery runs; the caller then appends these names to the final SELECT.
            /// </summary>
            public IList<string> _colNames { get; private set; }
            private readonly string _schdName;
            private readonly string _colToAgr;
            private readonly string _dateCol;
            private readonly bool _includeEndDate;
            private readonly BalanceSheetNotesFilter _filter;

            public BSNPeriodsManagment(BalanceSheetNotesFilter filter, string schdVariableName, string columnToAgr, string dateCollumn, bool includeEndDate = false)
            {
                this._filter = filter;
                this._schdName = schdVariableName;
                this._colToAgr = columnToAgr;
                this._dateCol = dateCollumn;
                this._includeEndDate = includeEndDate;
            }

            /// <summary>
            /// The last name is overwritten with AFTER_PERIODS, so GetPeriods must yield at least
            /// one range. For three ranges the columns are PERIOD0, PERIOD1 and AFTER_PERIODS.
            /// </summary>
            public (string queryForPeriodsWithData, string tempTableAlias) BuildQuery(string mainTableAlias)
            {
                var parsedDateSteps = GetPeriods(this._filter, _includeEndDate);

                var collums = parsedDateSteps.Select((_, ind) => {

                    return "PERIOD" + ind.ToStringInvariant();
                }).ToList();

                collums[collums.Count - 1] = "AFTER_PERIODS";
                this._colNames = collums;

                var sqlForperiods = parsedDateSteps.Select((x, ind) => GetTemplateForSelect(x.Item1, x.Item2, collums[ind]));
                return ("DECLARE @TrnPeriods TABLE\r\n" +
            "(\r\n" +
            "    [TRN_ID] BIGINT NOT NULL PRIMARY KEY" + $"\r\n{string.Join("\n", collums.Select(x => $"   ,[{x}] DECIMAL(20, 4)"))}" + "\r\n" +
            ")" + $"\r\nINSERT INTO @TrnPeriods\r\nSELECT [ID] AS [TRN_ID],\r\n{string.Join(",\n", sqlForperiods)} " +
            $"\r\nFROM {mainTableAlias} AS t0", "@TrnPeriods");
            }

            /// <summary>
            /// Each period is a correlated SUM over the same transaction's schedule rows whose date
            /// lies BETWEEN both bounds inclusive. No matching rows yields NULL, not 0.
            /// </summary>
            private string GetTemplateForSelect(DateTime from, DateTime to, string name)
            {
                var fromDate = SlidingDateCalculator.ConvertdateToSQLDateTimeStr(from);
                var toDate = SlidingDateCalculator.ConvertdateToSQLDateTimeStr(to);

                return $"(SELECT SUM([{_colToAgr}])\r\n" +
                       $"FROM {this._schdName} AS t1\r\n" +
                       "WHERE t1.[TRN_ID] = t0.ID \r\n" +
                       $"    AND [{_dateCol}] BETWEEN {fromDate} AND {toDate})\r\n" +
                       $"AS [{name}]";
            }
        }
    }
}
