/*
 * Builds an outstanding-position report for transactions as of a filter date and runs it as one
 * SQL batch inside a single transaction. ReadData first loads every matching transaction type into
 * the #CombinedDiTrns temp table, then builds a rates table and gathers the payment schedules of
 * those transactions into a table variable. A final SELECT then derives, per transaction, the
 * outstanding principal, the current rate, interest totals and a bid/ask multiplier. GetResults
 * reads those columns by position into value objects, and a tree builder groups them by the
 * filter's dimensions. The nested TrnFieldsManagment decides which optional dimension columns
 * appear in each generated statement.
 */
using FastEnumUtility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
	using FilterOutstandingParams = ValueTuple<string, bool>;
	
	/// <summary>
	/// Fills the generic outstanding-loader pipeline for the DI report by supplying ReadData and
	/// the SQL generation behind it.
	/// </summary>
	public class DiOutstandingLoader : DiOutstandingLoaderBase<DiOutstandingFilter, DiOutstandingDto, DiOutstandingStructure, DiOutstandingValueObject, DiOutstandingRights>
	{
		#region Constructors

		public DiOutstandingLoader(ISessionHelper ses)
			: base(ses)
		{
		}

		#endregion Constructors

		#region Methods

		protected override IReadOnlyCollection<DiOutstandingDto> ReadData(
			DiOutstandingFilter filter,
			DiOutstandingStructure structure,
			IReadOnlyCollection<Expression<Func<DiOutstandingDto, object>>> requiredFields,
			int page,
			int pageSize,
			out long count)
		{
			if (filter == null)
			{
				throw new ArgumentNullException(nameof(filter));
			}
			// Both helpers are rebuilt on every call because the SQL builders below read them, so
			// settings from an earlier filter never carry over.
			_dbNames = new DiOutstandingDbFieldsManagment();
			_dimensionManagment = new TrnFieldsManagment(filter, requiredFields, _dbNames);

			using (var tran = _ses.BeginTransaction())
			{
				// If the insert into the temp table reports zero affected rows, nothing further is
				// queried. The transaction is still committed and an empty page is returned.
				var (tempTableAlias, tableHasData) = GetAliasFromTempTable(filter);
				if (!tableHasData)
				{
					tran.Commit();
					count = 0;
					return Enumerable.Empty<DiOutstandingDto>().ToArray();
				}
				// The returned rates table is joined in the final query by currency to pick the
				// BID or ASK multiplier.
				var ratesAlias = CreateRateTempTable(filter, tempTableAlias);
				var sqlQuery = CreateQueryForScheduls(filter, tempTableAlias, ratesAlias);

				// The dictionary maps the integer party ids stored in the temp table to their
				// codes. GetResults looks up company, counterparty and intermediary through it.
				var ptrbParser = GetUsedPtrBIdsWithCode(tempTableAlias);
				var dtos = GetResults(sqlQuery, ptrbParser);
				tran.Commit();
				// The count is the number of flat transaction rows read, taken before BuildTree
				// groups them into nodes.
				count = dtos.Count;

				return new DiOutstandingTreeBuilder().BuildTree(dtos,
						filter.Dimension.ToList(),
						filter.ReportCcy,
						filter.SwitchToChart);
			}
		}

		/// <summary>
		/// Reads the final SELECT strictly by ordinal, so the indexes 0 to 21 must follow the
		/// column order in GetCalculatedCollumns.
		/// </summary>
		private IReadOnlyCollection<DiOutstandingValueObject> GetResults(string sql, Dictionary<int, string> ptrbParser)
		{
			var command = _ses.CreateCommand(sql);
			List<DiOutstandingValueObject> result = new List<DiOutstandingValueObject>();

			using (var redr = command.ExecuteReader())
			{
				while (redr.Read())
				{
					// Column 21 is QP_KOOF. It is read first because InterestToPay, Interest,
					// OutstandingAt and TrnAmount are all multiplied by it, while RatePerc and
					// AverageRate are not. For example, a TRN_AMOUNT of 1000 with QP_KOOF 1.1
					// yields 1100.
					decimal qpCoof = redr.GetDecimal(21);
					var valueObject = new DiOutstandingValueObject()
					{
						Id = redr.GetInt64(0),
						CompanyCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => ptrbParser[x.GetInt32(i)], 1),
						ConterPartyCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => ptrbParser[x.GetInt32(i)], 2),
						IntermediaryCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => ptrbParser[x.GetInt32(i)], 3),
						PortfolioCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => x.GetString(i), 4),
						FolderCode = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => x.GetString(i), 5),
						Category = FastEnum.Parse<DITransactionCategory>((redr.GetBoolean(6) ? 1 : 0).ToStringInvariant()),
						SubCategory = FastEnum.Parse<DITransactionSubCategory>(redr.GetByte(7).ToStringInvariant()),
						Code = redr.GetString(8),
						TrxNumber = redr.GetString(9),
						StartDate = redr.GetDateTime(10).FromUTCToUserDateTime().ToString(
								LocalizationHelper.CurrentUserCultureInfo.DateTimeFormat.
									ShortDatePattern, CultureInfo.InvariantCulture),
						FinalDate = redr.GetDateTime(11).FromUTCToUserDateTime().ToString(
								LocalizationHelper.CurrentUserCultureInfo.DateTimeFormat.
									ShortDatePattern, CultureInfo.InvariantCulture),
						RatePerc = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => x.GetDecimal(i), 12),
						InterestToPay = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => x.GetDecimal(i) * qpCoof, 13),
						Interest = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => x.GetDecimal(i) * qpCoof, 14),
						OutstandingAt = redr.GetDecimal(15) * qpCoof,
						TrxCurrency = new Currency
						{
							Id = redr.GetString(16),
							DecimalsNumber = redr.GetByte(17)
						},
						TrnAmount = redr.GetDecimal(18) * qpCoof,
						RateType = DiDataLoaderHelper.GetDbNullOrSpecificValue(redr, (x, i) => FastEnum.Parse<RateType>(x.GetByte(i).ToStringInvariant()), 19),
						AverageRate = redr.GetDecimal(20),
					};
					// A party id missing from ptrbParser makes the Dictionary indexer throw
					// KeyNotFoundException and abort the whole read.
					result.Add(valueObject);
				}
			}
			return result;
		}

		/// <summary>
		/// Recreates #CombinedDiTrns, dropping any copy left in the session. It adds one extra
		/// column per active dimension after the fixed columns, then appends the INSERT so creation
		/// and filling run as one command.
		/// </summary>
		private FilterOutstandingParams GetAliasFromTempTable(DiOutstandingFilter filter)
		{
			string additionalParamsForTable = _dimensionManagment.FillQuery(x => $",{x.TempTableColumnName} {x.SqlColumnType}", "\n    ");

			string sql = $@"IF(OBJECT_ID('tempdb..#CombinedDiTrns') IS NOT NULL) DROP TABLE #CombinedDiTrns
CREATE TABLE #CombinedDiTrns (
    [ID] [BIGINT] NOT NULL PRIMARY KEY
    ,[FOLDER_CODE] [NVARCHAR](255)
    ,[CODE] [NVARCHAR](255)
    ,[NUMBER] [CHAR](18)
    ,[STARTDATE] [DATETIME]
    ,[ENDDATE] [DATETIME]
    ,[RATE] [NUMERIC](20,6)
    ,[CUR_ID] [nvarchar](3)
    ,[ISFINANCING] [BIT]
    ,[TRN_TYPE] [TINYINT]
    ,[DECIMAL_CURR] [TINYINT]
    ,[TRN_AMOUNT] [DECIMAL](25,10)
    ,[PERIODICITY] [TINYINT]
    ,[RATE_TYPE] [TINYINT]
    {additionalParamsForTable}
)
";
			sql += InstertValuesInTtSQl("#CombinedDiTrns", filter);
			// Data presence is judged only by whether ExecuteNonQuery returns a nonzero
			// affected-row count.
			bool tableHasData = _ses.CreateCommand(sql).ExecuteNonQuery() != 0;
			return new FilterOutstandingParams("#CombinedDiTrns", tableHasData);
		}

		/// <summary>
		/// The INSERT column list is positional. Its order must match the SELECT list in
		/// InsertIntoStmnt, including the dimension columns, which both sides add in the same
		/// FillQuery order.
		/// </summary>
		private string InstertValuesInTtSQl(string tTalias, DiOutstandingFilter filter)
		{
			var tableTypes = ParseDimensionForTrnTypes(filter.SubCategories.AsReadOnlyCollection(),
								filter.Categories.AsReadOnlyCollection());

			var additionalParamsSubtable = _dimensionManagment.FillQuery(x => $",{x.TempTableColumnName}", string.Empty);
						
			string intoStmnt = $@"INSERT INTO {tTalias} ([Id],[FOLDER_CODE],[CODE],[NUMBER],[STARTDATE],[ENDDATE],[CUR_ID],[ISFINANCING],[TRN_TYPE],[DECIMAL_CURR],[TRN_AMOUNT],[PERIODICITY],[RATE_TYPE],[RATE]
{additionalParamsSubtable})

";
			List<string> selectStrings = new List<string>();
			// Emits one SELECT per transaction type from ParseDimensionForTrnTypes. UNION merges
			// them and drops identical rows, but two types yielding the same ID with different
			// values would break the table's primary key.
			foreach (var (trnType, subTrnType) in tableTypes)
			{
				selectStrings.Add(InsertIntoStmnt(trnType, filter));
			}

			return intoStmnt + string.Join("UNION\n\n", selectStrings);
		}

		/// <summary>
		/// Builds the SELECT that copies one transaction type into the temp table. It joins the
		/// sub-class table, the transaction-type table for CODE and the currency table for decimal
		/// places.
		/// </summary>
		private string InsertIntoStmnt(Type trnType, DiOutstandingFilter filter)
		{
			// Must run before any _dbNames column is read, because the physical column names
			// depend on trnType. The dimension column names used by FillQuery come from delegates
			// that read _dbNames lazily, so they also pick up this type's names.
			_dbNames.InitColumnsNamesByType(trnType);
			var metadataOfTrnTable = DiDataLoaderHelper.GetTableMetaData(trnType);
			var metadataOfTrnTypeTable = DiDataLoaderHelper.GetTableMetaData(typeof(DITransactionType));

			const string trnTyp = "trnTp";
			string additionalParams1 = _dimensionManagment.FillQuery(x => $",[{x.DbCollName()}] AS {x.TempTableColumnName}", "\n\t");

			var currencyMetaData = DiDataLoaderHelper.GetTableMetaData(typeof(Currency));
			const string currency = "curr";

			// ISFINANCING and TRN_TYPE are written as literal constants, so every row from this
			// type carries the same pair.
			var (fin, trnTp) = GetDistributionForFinancingByTrnType(trnType);
			string sql = $@"SELECT [{metadataOfTrnTable.PKName}] AS ID
        ,[{_dbNames.FOLDER}] AS [FOLDER_CODE]
        ,[{trnTyp}].[{_dbNames.CODE}] AS [CODE]
        ,[{_dbNames.TRNNUMBER}] AS [NUMBER]
        ,[{_dbNames.STARTDATE}] AS [STARTDATE]
        ,[{_dbNames.ENDDATE}] AS [ENDDATE]
        ,[{_dbNames.TRNCURRECY}] AS [CUR_ID]
        ,{fin.ToStringInvariant()} AS [ISFINANCING]
        ,{trnTp.ToStringInvariant()} AS [TRN_TYPE]
        ,[{currency}].[{_dbNames.DECIMALSNUMBER}] AS [DECIMAL_CURR]
        ,[{_dbNames.TRNAMOUNT}] AS [TRN_AMOUNT]
        ,[{_dbNames.PERIODICITY}] AS [PERIODICITY]
        ,[{_dbNames.RATETYPE}] AS [RATE_TYPE]
        ,[{_dbNames.RATE}] AS [RATE]
        {additionalParams1}
FROM {metadataOfTrnTable.TableName}
JOIN {_dbNames._subClassMapData.TableName} AS subTable ON {_dbNames._subClassMapData.PKName} = {metadataOfTrnTable.PKName}
JOIN {metadataOfTrnTypeTable.TableName} AS {trnTyp} ON [{trnTyp}].[{metadataOfTrnTypeTable.PKName}] = [{_dbNames.GNRLTYPE}]
JOIN {currencyMetaData.TableName} AS {currency} ON [{currency}].[{currencyMetaData.PKName}] = [{_dbNames.TRNCURRECY}]
WHERE {GetWhereStatementForTrn(filter, metadataOfTrnTable.PKName, trnTp == 5, false)}
";
			return sql;
		}

		private string CreateQueryForScheduls(DiOutstandingFilter filter, string schdlAlias, string ratesAlias)
		{
			var sb = PooledStringBuilder.Get(512);
			var metadataSchd = DiDataLoaderHelper.GetTableMetaData(typeof(PaymentScheduleBase));

			const string schdl = "schd";
			var tableTypes = ParseDimensionForTrnTypes(filter.SubCategories.AsReadOnlyCollection(),
								filter.Categories.AsReadOnlyCollection());

			string atDateStr = DiDataLoaderHelper.ParsePlainDateFromFilterToSql(filter.ATDate);
			
			for (int i = 0; i < tableTypes.Count; i++)
			{
				var (type, subType) = tableTypes.ElementAt(i);
				var metadataRootData = DiDataLoaderHelper.GetTableMetaData(type);
				var metadataTrnData = DiDataLoaderHelper.GetTableMetaData(subType);

				// Each branch maps a schedule key to its root transaction id (TRN_ID) and keeps
				// only transactions already copied into the temp table.
				sb.Append("SELECT ").Append(metadataSchd.PKName)
					.Append(" AS ").Append(metadataSchd.PKName)
					.Append(", ").Append(metadataRootData.PKName).Append(" AS TRN_ID\r\n")
					.Append("FROM ").Append(metadataTrnData.TableName).Append("\r\n")
					.Append("WHERE ").Append(metadataRootData.PKName).Append(" IN (SELECT ID FROM ")
					.Append(schdlAlias).AppendLine(")");
				// UNION is placed only between branches, so the last SELECT is followed directly
				// by the closing parenthesis of the derived table.
				if (tableTypes.Count - 1 != i)
				{
					sb.AppendLine(" UNION ");
				}
			}
			// GetStringAndRelease hands the builder back to the pool, so sb must not be touched
			// after this interpolation.
			var sqlTableVariable = $@"DECLARE @TrnUnionSchedule TABLE
(
    [TRN_ID] BIGINT
    ,[MATURITYDATE] DATETIME
    ,[ISINTEREST] BIT
    ,[INTERESTRATE] DECIMAL(21, 6)
    ,[INTEREST] DECIMAL(20, 4)
    ,[PRINCIPAL] DECIMAL(20, 4)
)
INSERT INTO @TrnUnionSchedule
SELECT [TRN_ID]
    ,[MATURITYDATE]
    ,[ISINTEREST]
    ,[INTERESTRATE]
    ,[INTEREST]
    ,[PRINCIPAL]
FROM
    (
    {PooledStringBuilder.GetStringAndRelease(sb)}    ) AS schdUnTrn
JOIN {metadataSchd.TableName} AS {schdl} ON {schdl}.{metadataSchd.PKName} = schdUnTrn.{metadataSchd.PKName}
";
			return GetCalculatedCollumns(atDateStr, schdlAlias, ratesAlias, sqlTableVariable, "@TrnUnionSchedule");
		}

		/// <summary>
		/// Produces the final result columns. Because the joins to rates, whole_sch and calcInfo
		/// are inner joins, a transaction with no rate for its currency, or no schedule row
		/// maturing after the at-date, is left out of the result.
		/// </summary>
		private string GetCalculatedCollumns(string atDate, string tempTableForTrnAlias, string ratesTableAlias, string sqlTableVariable, string tableVariableName)
		{
			var metadataCurrency = DiDataLoaderHelper.GetTableMetaData(typeof(Currency));
			
			// INTERESTRATE takes the transaction's own RATE when RATE_TYPE is 0, otherwise the
			// rate found for the next schedule row.
			var sql = $@"
{sqlTableVariable}

SELECT [ID]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.Company)}[COMPANY]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.CounterParty)}[CNTRPRTY]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.Intermediary)}[INTRMDR]
    ,{_dimensionManagment.GetParameterForSelect(DiOutstandingDimension.Portfolio)}[PORTFOLIO]
    ,[FOLDER_CODE]
    ,[ISFINANCING]
    ,[TRN_TYPE]
    ,[CODE]
    ,[NUMBER]
    ,[STARTDATE]
    ,[ENDDATE]
    ,IIF([RATE_TYPE] = 0, [RATE], calcInfo.[INTERESTRATE]) AS [INTERESTRATE]
    ,{_dimensionManagment.GetParameterForSelect($@"(
        SELECT SUM(INTEREST)
        FROM {tableVariableName}
        WHERE [MaturityDate] > {atDate}
            AND [TRN_ID] = trnT.[ID]
        )", x => x.InterestToPay)} AS [INTERREST_TO_PAY]
    ,whole_sch.interest AS [INTERREST]
    ,[OUTSTANDING]
    ,trnT.[CUR_ID]
    ,[DECIMAL_CURR]
    ,[TRN_AMOUNT]
    ,[RATE_TYPE]
    ,IIF(whole_sch.inter_count != 0, whole_sch.interest_rate / whole_sch.inter_count, 0) AS [AVAREGE_RATE]
    ,IIF(trnT.[ISFINANCING] = 1, rateT.[BID], rateT.[ASK]) AS [QP_KOOF]
FROM {tempTableForTrnAlias} AS trnT
JOIN {ratesTableAlias} AS rateT
    ON rateT.{metadataCurrency.PKName} = trnT.{metadataCurrency.PKName}
JOIN (
	SELECT TRN_ID,
		SUM([INTERESTRATE]) AS interest_rate, 
		SUM(CAST([ISINTEREST] AS INT)) AS inter_count, 
		SUM([INTEREST]) AS interest
	FROM {tableVariableName}
	GROUP BY [TRN_ID]) AS whole_sch
		ON whole_sch.[TRN_ID] = trnT.[ID]
JOIN (
    SELECT schd.[PRINCIPAL] AS [OUTSTANDING]
        ,schd.[INTERESTRATE] AS [INTERESTRATE]
        ,schd_lwr.[TRN_ID]
    FROM (
        SELECT MIN(schd_b.[MaturityDate]) AS [MaturityDate]
            ,[TRN_ID]
        FROM {tableVariableName} AS schd_b
        WHERE schd_b.[MaturityDate] > {atDate}
        GROUP BY schd_b.[TRN_ID]
        ) AS schd_lwr
    JOIN (
        SELECT schd_b.[TRN_ID]
            ,schd_b.[PRINCIPAL]
            ,schd_b.[MATURITYDATE]
            ,IIF([ISINTEREST] = 1, schd_b.[INTERESTRATE], (
                    SELECT TOP (1)  ISNULL(schdl_subq.[INTERESTRATE], 0)
                    FROM {tableVariableName} AS schdl_subq
                    WHERE schdl_subq.MATURITYDATE > schd_b.MATURITYDATE
                        AND schdl_subq.ISINTEREST = 1
                        AND schdl_subq.TRN_ID = schd_b.TRN_ID
                    ORDER BY schdl_subq.MATURITYDATE
                    )) AS [INTERESTRATE]
        FROM {tableVariableName} AS schd_b
        ) AS schd ON schd.TRN_ID = schd_lwr.TRN_ID
    WHERE schd.[MATURITYDATE] = schd_lwr.[MaturityDate]
    ) AS calcInfo ON [calcInfo].[TRN_ID] = [trnT].[ID]";
						
			return sql;
		}

		#endregion Methods

		#region Nested Types

		/// <summary>
		/// Describes the four optional dimension columns, each with its temp-table name, a delegate
		/// for its source column and its SQL type. It also narrows them to those the filter and the
		/// requested fields need.
		/// </summary>
		private class TrnFieldsManagment : DiTrnFieldManagmentBase<DiOutstandingFilter, DiOutstandingDto, DiOutstandingValueObject, DiOutstandingRights>
		{
			public TrnFieldsManagment(
				DiOutstandingFilter filter,
				IEnumerable<Expression<Func<DiOutstandingDto, object>>> requiredFields, DiOutstandingDbFieldsManagment dbFields)
			{
				// The source column names are delegates rather than strings because _dbNames
				// changes them per transaction type in InsertIntoStmnt.
				_trnFieldByDimension = new Dictionary<DiOutstandingDimension, FieldInformation>
				{
					{ DiOutstandingDimension.Company, new FieldInformation("[COMPANY]", () => dbFields.COMPANY, "[INT]") },
					{ DiOutstandingDimension.CounterParty, new FieldInformation("[CNTRPRTY]", () => dbFields.CONTERPARTY, "[INT]") },
					{ DiOutstandingDimension.Intermediary, new FieldInformation("[INTRMDR]", () => dbFields.INTERMIDIARY, "[INT]") },
					{ DiOutstandingDimension.Portfolio, new FieldInformation("[PORTFOLIO]", () => dbFields.PORTFOLIO, "[NVARCHAR](255)") },
				};
				// The dimension map is filled before this call, and the required-field map is set
				// before FilterTrnFieldsByRequiredFields, so each filter call finds its data.
				FilterTrnFieldsByOutstandingFilter(filter, null);
				Dictionary<Expression<Func<DiOutstandingDto, object>>, Expression<Func<DiOutstandingValueObject, object>>> dictionary = new Dictionary<Expression<Func<DiOutstandingDto, object>>, Expression<Func<DiOutstandingValueObject, object>>>();
				dictionary.Add(x => x.InterestToPay, x => x.InterestToPay);
				// A requested AverageRate is mapped to the value object's Interest field, as
				// written here.
				dictionary.Add(x => x.AverageRate, x => x.Interest);
				_requiredRowsParser = dictionary;

				FilterTrnFieldsByRequiredFields(requiredFields);
			}
		}

		#endregion Nested Types
	}
}
